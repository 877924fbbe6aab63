// Stand-in for Unity's UnityEngine.AudioClip / AudioSource (no Unity here): no sound; plays are printed as
// "[audio] ..." lines.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }
        public AudioClip(string name) { this.name = name; }
        public static AudioClip Create(string name) => new AudioClip(name);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Stays true until Stop or Pause, unlike Unity, where a finished clip clears it.
            isPlaying = clip != null;
            Debug.Log("[audio] Play " + (clip != null ? clip.name : "(no clip)") + (loop ? " (loop)" : ""));
        }

        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;

        public void PlayOneShot(AudioClip c) => Debug.Log("[audio] PlayOneShot " + (c != null ? c.name : "(no clip)"));
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
    }
}
