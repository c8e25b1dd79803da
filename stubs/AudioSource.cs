// Stand-in for Unity's AudioSource: prints the sound it would play.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            System.Console.WriteLine("PlayOneShot " + clip.name + " volume " + AudioListener.volume);
        }
    }
}
