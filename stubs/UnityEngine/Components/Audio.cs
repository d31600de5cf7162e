// Stand-in for the Unity engine (AudioClip): a named clip that holds no samples; nothing is played.

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }

        // There is nothing to play, so the samples are not kept.
        public bool SetData(float[] data, int offsetSamples)
        {
            return data != null;
        }
    }
}
