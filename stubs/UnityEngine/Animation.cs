// Stand-in for the Unity engine (UnityEngine): Animation plays a clip for its length of frame
// time; Animator keeps parameters and the state that the host plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Animation : Component
    {
        private Dictionary<string, AnimationClip> m_clips = new Dictionary<string, AnimationClip>();
        private float m_endTime;

        public AnimationClip clip { get; set; }

        public bool isPlaying
        {
            get { return Time.time < m_endTime; }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_clips[newName] = clip;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationClip found;
            return m_clips.TryGetValue(name, out found) ? found : null;
        }

        public bool Play()
        {
            if (clip == null)
                return false;
            m_endTime = Time.time + clip.length;
            return true;
        }
    }

    public class Animator : Component
    {
        private Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        private string m_firstState;
        private string m_state;

        public bool GetBool(string name)
        {
            bool value;
            return m_bools.TryGetValue(name, out value) && value;
        }

        public void SetBool(string name, bool value)
        {
            m_bools[name] = value;
        }

        /// <summary>The host plays the controller's transitions: this sets the current state.</summary>
        public void Play(string stateName)
        {
            if (m_firstState == null)
                m_firstState = stateName;
            m_state = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(m_state);
        }

        /// <summary>Clears the parameters and goes back to the first state played.</summary>
        public void Rebind()
        {
            m_bools.Clear();
            m_state = m_firstState;
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string m_name;

        public AnimatorStateInfo(string name)
        {
            m_name = name;
        }

        public bool IsName(string name)
        {
            return name == m_name;
        }
    }
}
