// Stand-in for Unity's UnityEngine.AudioSource. Nothing is heard. Clips are blank (no length), so a
// one-shot play ends at once; a looping source with a clip plays from Play() until Stop() or Pause().
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }

        public bool isPlaying { get { return playing && loop && clip != null; } }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }
}
