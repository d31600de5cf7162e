// Stand-in for the Unity engine (AudioClip): a clip holds its samples in memory; nothing is played.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float[] m_Data;

        private AudioClip()
        {
        }

        public int samples { get; private set; }
        public int channels { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples <= 0 || channels <= 0 || frequency <= 0)
            {
                throw new ArgumentException("Length, channels and frequency of an AudioClip must be greater than zero");
            }
            return new AudioClip
            {
                name = name,
                samples = lengthSamples,
                channels = channels,
                m_Data = new float[lengthSamples * channels]
            };
        }

        // offsetSamples counts sample frames; data holds interleaved channels and wraps past the clip's end.
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null || offsetSamples < 0 || offsetSamples >= samples)
            {
                return false;
            }
            int start = offsetSamples * channels;
            for (int i = 0; i < Math.Min(data.Length, m_Data.Length); i++)
            {
                m_Data[(start + i) % m_Data.Length] = data[i];
            }
            return true;
        }
    }
}
