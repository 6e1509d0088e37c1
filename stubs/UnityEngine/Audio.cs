// Stands in for Unity's audio (AudioClip, AudioSource): no sound; each play is written as one output line.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        float playedFor;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            EngineHost.Log("Audio: play " + (clip ? clip.name : gameObject.name));
            isPlaying = clip;
            playedFor = 0;
        }

        public void PlayOneShot(AudioClip clip) => EngineHost.Log("Audio: " + clip.name);
        public void PlayOneShot(AudioClip clip, float volumeScale) => PlayOneShot(clip);

        public void Stop() => isPlaying = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => EngineHost.Log("Audio: " + clip.name);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => PlayClipAtPoint(clip, position);

        void Update()
        {
            if (isPlaying && !loop && (!clip || (playedFor += Time.deltaTime) >= clip.length)) isPlaying = false;
        }
    }
}
