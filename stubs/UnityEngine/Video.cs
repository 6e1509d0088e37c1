// Stands in for Unity's UnityEngine.Video (VideoPlayer, VideoClip): no picture; the end of the clip is timed in game seconds.
namespace UnityEngine.Video
{
    public enum VideoAudioOutputMode { AudioSource = 1 }
    public enum VideoSource { VideoClip }

    public class VideoClip : Object
    {
        public double length { get; set; }

        public VideoClip(string name, double length) { this.name = name; this.length = length; }
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        public VideoClip clip;
        public VideoSource source;
        public VideoAudioOutputMode audioOutputMode;
        double playedFor;
        bool isPlaying;

        /// <summary>
        /// Empty here, so no audio is routed, unlike Unity, which plays the clip's audio through
        /// the given AudioSource.
        /// </summary>
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Play()
        {
            EngineHost.Log("Video " + gameObject.name + ": play " + (clip ? clip.name : ""));
            isPlaying = true;
        }

        void Update()
        {
            if (!isPlaying) return;
            playedFor += Time.deltaTime;
            if (clip && playedFor < clip.length) return;
            isPlaying = false;
            playedFor = 0;
            loopPointReached?.Invoke(this);
        }
    }
}
