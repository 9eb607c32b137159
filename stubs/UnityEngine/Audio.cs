// Stand-in for UnityEngine's AudioClip, AudioSource and AudioListener: nothing is heard; a source
// prints one line when it starts playing a clip and one when it stops, the listener its volume.
using System.Globalization;

namespace UnityEngine {

    // A clip is a name only; the host makes one with new AudioClip("name").
    public class AudioClip : Object {
        public AudioClip(string name) {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        // The clip that plays; no clip length is known, so it plays from Play until Stop.
        string playing;

        public bool isPlaying { get { return playing != null; } }

        public void Play() {
            if (clip == null) return;
            playing = clip.name;
            Engine.Print(name + " plays " + playing);
        }

        public void Stop() {
            if (playing == null) return;
            Engine.Print(name + " stops " + playing);
            playing = null;
        }
    }

    public class AudioListener : Behaviour {
        static float listenerVolume = 1f;

        public static float volume {
            get { return listenerVolume; }
            set {
                listenerVolume = value;
                Engine.Print("AudioListener.volume = " + value.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
