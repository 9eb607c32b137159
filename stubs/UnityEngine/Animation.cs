// Stand-in for UnityEngine's Animator and legacy Animation: nothing moves; triggers, bools and
// state changes print one line each, and a played clip lasts its length in game time.
using System.Collections.Generic;

namespace UnityEngine {

    public class Animator : Behaviour {
        // The state last cross-faded to, or the name of the last trigger set.
        string state = "";

        public void SetTrigger(string name) {
            state = name;
            Engine.Print(this.name + " Animator trigger " + name);
        }

        public void SetBool(string name, bool value) {
            Engine.Print(this.name + " Animator bool " + name + " = " + (value ? "true" : "false"));
        }

        public void CrossFade(string stateName, float transitionDuration) {
            state = stateName;
            Engine.Print(name + " Animator CrossFade " + stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            return new AnimatorStateInfo(state);
        }
    }

    public struct AnimatorStateInfo {
        string state;

        internal AnimatorStateInfo(string state) {
            this.state = state;
        }

        public bool IsName(string name) {
            return state == name;
        }
    }

    public class AnimationState {
        // Seconds of game time that the clip plays; the host may set it.
        public float length = 1f;
    }

    public class Animation : Behaviour {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string current;
        float start;

        public AnimationState this[string name] {
            get {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) {
                    s = new AnimationState();
                    states[name] = s;
                }
                return s;
            }
        }

        // Plays the clip from its start, in place of the one that played; no name, no clip.
        public bool Play(string animation) {
            if (animation == null) return false;
            current = animation;
            start = Time.time;
            Engine.Print(name + " Animation plays " + animation);
            return true;
        }

        public bool IsPlaying(string name) {
            return name != null && name == current && Time.time < start + this[name].length;
        }
    }
}
