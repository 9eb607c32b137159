// Stand-in for UnityEngine's ParticleSystem, Light and Resources: nothing is drawn; a particle
// system that starts or stops playing prints one line, a light only keeps its intensity.
namespace UnityEngine {

    public class ParticleSystem : Component {
        bool playing;

        // No duration is known: a system plays from Play until Stop.
        public bool isPlaying { get { return playing; } }

        public void Play() {
            playing = true;
            Engine.Print(name + " particles play");
        }

        public void Stop() {
            if (!playing) return;
            playing = false;
            Engine.Print(name + " particles stop");
        }
    }

    public class Light : Behaviour {
        public float intensity = 1f;
    }

    public static class Resources {
        // Nothing is loaded, so nothing is unloaded.
        public static void UnloadUnusedAssets() {
        }
    }
}
