// Stands in for Unity's audio (AudioClip, AudioSource): no sound; each play is written as one output line.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;

        public void Play() => EngineHost.Log("Audio: play " + (clip ? clip.name : gameObject.name));

        public void PlayOneShot(AudioClip clip) => EngineHost.Log("Audio: " + clip.name);

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => EngineHost.Log("Audio: " + clip.name);
    }
}
