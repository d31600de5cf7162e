// Stand-in for the Unity engine (Animator, Animation): they keep bool parameters, states and clips; nothing is played or blended.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public struct AnimatorStateInfo
    {
        internal float m_Length;

        public float length
        {
            get { return m_Length; }
        }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// Nothing calls this in the stub, because no state is ever entered. Unity calls it when
        /// the state machine enters a state.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        private static readonly uint[] s_Crc = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++)
            {
                c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            }
            return c;
        }).ToArray();

        [SerializeField] private RuntimeAnimatorController m_Controller;
        private readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();

        public float speed { get; set; } = 1f;

        // The CRC-32 of the name's UTF-8 bytes: stable across runs.
        public static int StringToHash(string name)
        {
            uint c = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                c = s_Crc[(c ^ b) & 0xFF] ^ (c >> 8);
            }
            return (int)~c;
        }

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => m_Bools[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => m_Bools.TryGetValue(id, out var v) && v;
        /// <summary>
        /// The float is dropped here. Unity keeps it as a controller parameter for GetFloat and for
        /// transitions.
        /// </summary>
        public void SetFloat(int id, float value) { }

        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        /// <summary>
        /// The integer is dropped here. Unity keeps it as a controller parameter for GetInteger and
        /// for transitions.
        /// </summary>
        public void SetInteger(int id, int value) { }

        // No transition consumes a trigger, so it stays set (GetBool reads it).
        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => m_Bools[id] = true;

        // The state is the controller's first clip; its length is that clip's.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var clips = m_Controller != null ? m_Controller.animationClips : new AnimationClip[0];
            var clip = clips.Length > 0 ? clips[0] : null;
            return new AnimatorStateInfo
            {
                m_Length = clip != null ? clip.length : 0f
            };
        }
    }

    public class AnimationState
    {
        internal AnimationState(AnimationClip clip)
        {
            this.clip = clip;
        }

        public AnimationClip clip { get; private set; }
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField] private AnimationClip m_Clip;
        private readonly List<AnimationState> m_States = new List<AnimationState>();

        // Plays the default clip: its state is made, and nothing advances.
        public bool Play()
        {
            if (m_Clip == null)
            {
                return false;
            }
            if (!m_States.Any(s => s.clip == m_Clip))
            {
                m_States.Add(new AnimationState(m_Clip));
            }
            return true;
        }

        /// <summary>
        /// This does nothing here, since nothing plays. In Unity, Stop halts every animation
        /// started by this component and rewinds it to the start.
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// Only states made by Play are listed here. Unity lists a state for every clip the
        /// component holds, whether played or not.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_States.ToList().GetEnumerator();
        }
    }
}
