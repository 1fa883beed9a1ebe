// Stand-in for the Unity engine's animation components: Animator (keeps its parameters and the state
// it was told to play), Animation (legacy clips: marks itself playing for the clip's length) and
// ParticleSystem (marks itself playing for its duration). Nothing is animated or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>What GetCurrentAnimatorStateInfo gives: the state last played and how far into it, in loops.</summary>
    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float normalizedTime;
        public float length;
        public bool IsName(string name) { return m_Name == name; }
    }

    /// <summary>Keeps its parameters and the state it was told to play; plays nothing.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        readonly HashSet<string> m_Triggers = new HashSet<string>();
        string m_State = "";
        float m_StateStart;

        public float speed = 1f;
        public bool applyRootMotion;
        /// <summary>The state last played (Play / CrossFade); "" before any.</summary>
        public string currentState { get { return m_State; } }

        T Get<T>(string name) { return m_Parameters.TryGetValue(name, out object v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetTrigger(string name) { m_Triggers.Add(name); }
        public void ResetTrigger(string name) { m_Triggers.Remove(name); }
        /// <summary>Whether a trigger is set and not yet reset (nothing consumes triggers here).</summary>
        public bool IsTriggerSet(string name) { return m_Triggers.Contains(name); }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = stateName ?? "";
            m_StateStart = Time.time - normalizedTime;
        }
        /// <summary>
        /// Switches to the new state at once and ignores transitionDuration, whereas Unity blends
        /// the two states over that time.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // length is fixed at 1, and normalizedTime is the seconds since Play multiplied by
            // speed, whereas Unity divides by the state's clip length; layerIndex is ignored.
            // Example: with speed 2, 0.75 s after Play, normalizedTime is 1.5.
            return new AnimatorStateInfo { m_Name = m_State, normalizedTime = (Time.time - m_StateStart) * speed, length = 1f };
        }
        /// <summary>Forgets the parameters and the state.</summary>
        public void Rebind() { m_Parameters.Clear(); m_Triggers.Clear(); m_State = ""; }
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public bool legacy = true;
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    /// <summary>Legacy clips by name: Play marks the clip playing for its length (for ever when it loops).</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> m_Clips = new Dictionary<string, AnimationClip>();
        string m_Playing;
        float m_StartedAt = -1f;

        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode = WrapMode.Default;

        public void AddClip(AnimationClip c, string newName) { if (c != null) m_Clips[newName] = c; }
        public void RemoveClip(string name) { m_Clips.Remove(name); }
        public AnimationClip GetClip(string name) { return m_Clips.TryGetValue(name, out AnimationClip c) ? c : null; }
        public int GetClipCount() { return m_Clips.Count; }

        AnimationClip Clip(string name) { return name == null ? clip : GetClip(name) ?? (clip != null && clip.name == name ? clip : null); }
        public bool Play() { return Play(null); }
        public bool Play(string animation)
        {
            AnimationClip c = Clip(animation);
            if (c == null) return false;
            m_Playing = animation ?? c.name;
            m_StartedAt = Time.time;
            return true;
        }
        /// <summary>
        /// Starts the clip at once with no fade, whereas Unity fades it in over 0.3 seconds by
        /// default.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void Stop() { m_StartedAt = -1f; m_Playing = null; }
        public void Stop(string name) { if (m_Playing == name) Stop(); }
        public bool isPlaying
        {
            get
            {
                if (m_StartedAt < 0f || !enabled) return false;
                AnimationClip c = Clip(m_Playing) ?? clip;
                if (c == null) return false;
                return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || Time.time - m_StartedAt < c.length;
            }
        }
        public bool IsPlaying(string name) { return isPlaying && m_Playing == name; }
    }

    /// <summary>Emits nothing: Play marks it playing for its duration (for ever when it loops).</summary>
    public class ParticleSystem : Component
    {
        float m_StartedAt = -1f;
        float m_PausedAt = -1f;

        public float duration = 5f;
        public bool loop = true;
        public bool playOnAwake = true;
        public float startDelay;
        public float playbackSpeed = 1f;
        /// <summary>
        /// Always 0, whereas Unity gives the number of live particles.
        /// </summary>
        public int particleCount { get { return 0; } }
        public float time { get { return m_StartedAt < 0f ? 0f : ((m_PausedAt >= 0f ? m_PausedAt : Time.time) - m_StartedAt) * playbackSpeed; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren)
        {
            if (m_PausedAt >= 0f) { m_StartedAt += Time.time - m_PausedAt; m_PausedAt = -1f; }
            else if (!isPlaying) m_StartedAt = Time.time;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren)
        {
            m_StartedAt = -1f;
            m_PausedAt = -1f;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false);
        }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren)
        {
            if (isPlaying) m_PausedAt = Time.time;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Pause(false);
        }
        public void Clear() { Clear(true); }
        /// <summary>
        /// Clear and Simulate change nothing here, whereas Unity removes the live particles or
        /// advances the system by t seconds.
        /// </summary>
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }

        public bool isPlaying { get { return m_StartedAt >= 0f && m_PausedAt < 0f && (loop || time < startDelay + duration); } }
        public bool isPaused { get { return m_PausedAt >= 0f; } }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        public bool IsAlive() { return IsAlive(true); }
        /// <summary>
        /// withChildren is ignored and only the play or pause state counts, whereas Unity also
        /// checks whether particles are still alive and, given true, checks the children too.
        /// </summary>
        public bool IsAlive(bool withChildren) { return isPlaying || isPaused; }

        IEnumerable<ParticleSystem> Children()
        {
            if (gameObject == null) yield break;
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                if (!ReferenceEquals(p, this)) yield return p;
        }
    }
}
