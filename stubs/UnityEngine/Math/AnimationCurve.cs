// Stand-in for the Unity engine (UnityEngine.AnimationCurve, Keyframe): keys evaluated by cubic Hermite interpolation, clamped at the ends.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;
    }

    [Serializable]
    public class AnimationCurve
    {
        private Keyframe[] _keys;

        public float Evaluate(float time)
        {
            if (_keys.Length == 0)
            {
                return 0f;
            }
            if (time <= _keys[0].time)
            {
                return _keys[0].value;
            }
            int i = 1;
            while (i < _keys.Length && _keys[i].time < time)
            {
                i++;
            }
            if (i == _keys.Length)
            {
                return _keys[i - 1].value;
            }
            Keyframe k0 = _keys[i - 1], k1 = _keys[i];
            float dt = k1.time - k0.time;
            float s = (time - k0.time) / dt, s2 = s * s, s3 = s2 * s;
            // Unity treats an infinite tangent as a step that holds k0's value, whereas here such
            // a tangent goes straight into the Hermite terms.
            return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
                + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
        }
    }
}
