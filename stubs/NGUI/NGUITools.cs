// Stands in for the NGUI kit's NGUITools: PlaySound, which plays a clip on one audio source kept
// on its own object across scene loads.
using UnityEngine;

public static class NGUITools {
    static AudioSource source;

    public static AudioSource PlaySound(AudioClip clip) {
        return PlaySound(clip, 1f, 1f);
    }

    public static AudioSource PlaySound(AudioClip clip, float volume) {
        return PlaySound(clip, volume, 1f);
    }

    // Nothing plays, and null comes back, without a clip or when it would not be heard (the
    // listener's volume is 0).
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch) {
        if (clip == null || volume * AudioListener.volume <= 0.01f) return null;
        if (source == null) {
            GameObject go = new GameObject("NGUI Sound");
            Object.DontDestroyOnLoad(go);
            source = go.AddComponent<AudioSource>();
        }
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.Play();
        return source;
    }
}
