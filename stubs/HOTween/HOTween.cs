// Stand-in for the HOTween tweening library (namespace Holoville.HOTween): HOTween.To / From change
// named fields or properties of a target (float, double, int, long, Vector2/3/4, Quaternion, Color, or
// a Vector3 along a PlugVector3Path) over a duration, with TweenParms (Prop, Ease, Delay, Loops,
// OnStart / OnUpdate / OnStepComplete / OnComplete). The running tweens advance by Time.deltaTime in
// the Update of a hidden object, "HOTweenStandIn", made on first use and kept across scenes
// (DontDestroyOnLoad), so Engine.Frame drives them. A tween whose target is a destroyed engine object
// ends without callbacks. Written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseInSine, EaseOutSine, EaseInOutSine,
        EaseInQuad, EaseOutQuad, EaseInOutQuad,
        EaseInCubic, EaseOutCubic, EaseInOutCubic,
        EaseInQuart, EaseOutQuart, EaseInOutQuart,
        EaseInQuint, EaseOutQuint, EaseInOutQuint,
        EaseInExpo, EaseOutExpo, EaseInOutExpo,
        EaseInCirc, EaseOutCirc, EaseInOutCirc,
        EaseInElastic, EaseOutElastic, EaseInOutElastic,
        EaseInBack, EaseOutBack, EaseInOutBack,
        EaseInBounce, EaseOutBounce, EaseInOutBounce
    }

    /// <summary>How a path runs through its points: straight lines, or a smooth curve through every point.</summary>
    public enum PathType { Linear, Curved }

    /// <summary>What a tween of more than one loop does at each loop's end: start over, or go back.</summary>
    public enum LoopType { Restart, Yoyo }

    public enum CallbackType { OnStart, OnUpdate, OnStepComplete, OnComplete }

    /// <summary>What a callback with parameters receives.</summary>
    public class TweenEvent
    {
        public Tweener tween { get; internal set; }
        public object[] parms { get; internal set; }
        public CallbackType type { get; internal set; }
    }

    public static class TweenDelegate
    {
        public delegate void TweenCallback();
        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }

    /// <summary>The settings of a tween, chained: new TweenParms().Prop(...).Ease(...).OnComplete(...).</summary>
    public class TweenParms
    {
        internal readonly List<(string name, object value, bool relative)> props = new List<(string, object, bool)>();
        internal EaseType ease = HOTween.defEaseType;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = HOTween.defLoopType;
        internal string id = "";
        internal bool autoKill = true;
        internal bool paused;
        internal readonly Dictionary<CallbackType, List<Action<Tweener>>> callbacks = new Dictionary<CallbackType, List<Action<Tweener>>>();

        /// <summary>Tweens the field or property name to value (an end value of its type, or a plug-in such as PlugVector3Path).</summary>
        public TweenParms Prop(string p_propName, object p_endValOrPlugin) { return Prop(p_propName, p_endValOrPlugin, false); }
        /// <summary>With relative, value is added to the start value.</summary>
        public TweenParms Prop(string p_propName, object p_endValOrPlugin, bool p_isRelative)
        {
            props.Add((p_propName, p_endValOrPlugin, p_isRelative));
            return this;
        }
        public TweenParms Ease(EaseType p_easeType) { ease = p_easeType; return this; }
        public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
        /// <summary>How many times it runs; -1 for ever.</summary>
        public TweenParms Loops(int p_loops) { loops = p_loops; return this; }
        public TweenParms Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return this; }
        public TweenParms Id(string p_id) { id = p_id ?? ""; return this; }
        /// <summary>Kept for the callers: a finished tween is always dropped.</summary>
        public TweenParms AutoKill(bool p_active) { autoKill = p_active; return this; }
        /// <summary>Created paused: it waits for Play.</summary>
        public TweenParms Pause() { paused = true; return this; }
        public TweenParms Pause(bool p_pause) { paused = p_pause; return this; }

        TweenParms On(CallbackType type, Action<Tweener> call)
        {
            if (!callbacks.TryGetValue(type, out List<Action<Tweener>> list)) callbacks[type] = list = new List<Action<Tweener>>();
            list.Add(call);
            return this;
        }
        static Action<Tweener> With(TweenDelegate.TweenCallbackWParms f, object[] parms, CallbackType type)
        {
            return t => f(new TweenEvent { tween = t, parms = parms, type = type });
        }
        public TweenParms OnStart(TweenDelegate.TweenCallback p_function) { return On(CallbackType.OnStart, t => p_function()); }
        public TweenParms OnStart(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { return On(CallbackType.OnStart, With(p_function, p_funcParms, CallbackType.OnStart)); }
        public TweenParms OnUpdate(TweenDelegate.TweenCallback p_function) { return On(CallbackType.OnUpdate, t => p_function()); }
        public TweenParms OnUpdate(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { return On(CallbackType.OnUpdate, With(p_function, p_funcParms, CallbackType.OnUpdate)); }
        /// <summary>Called at the end of every loop.</summary>
        public TweenParms OnStepComplete(TweenDelegate.TweenCallback p_function) { return On(CallbackType.OnStepComplete, t => p_function()); }
        public TweenParms OnStepComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { return On(CallbackType.OnStepComplete, With(p_function, p_funcParms, CallbackType.OnStepComplete)); }
        /// <summary>Called once, when the last loop ends.</summary>
        public TweenParms OnComplete(TweenDelegate.TweenCallback p_function) { return On(CallbackType.OnComplete, t => p_function()); }
        public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms) { return On(CallbackType.OnComplete, With(p_function, p_funcParms, CallbackType.OnComplete)); }
    }

    /// <summary>A running tween of one target.</summary>
    public class Tweener
    {
        class Channel
        {
            public Func<object> Get;
            public Action<object> Set;
            public Type Type;
            public object Start;
            public object End;
            public bool Relative;
            public ABSTweenPlugin Plugin;
        }

        readonly TweenParms m_Parms;
        readonly List<Channel> m_Channels = new List<Channel>();
        readonly bool m_From;
        float m_DelayLeft;
        float m_StepElapsed;
        bool m_Started;

        public object target { get; private set; }
        public float duration { get; private set; }
        public EaseType easeType { get { return m_Parms.ease; } set { m_Parms.ease = value; } }
        public float delay { get { return m_Parms.delay; } }
        public int loops { get { return m_Parms.loops; } }
        public LoopType loopType { get { return m_Parms.loopType; } }
        public string id { get { return m_Parms.id; } }
        /// <summary>Loops run to their end so far.</summary>
        public int completedLoops { get; private set; }
        /// <summary>Seconds played, delay not counted.</summary>
        public float fullElapsed { get; private set; }
        public float elapsed { get { return m_StepElapsed; } }
        public bool isPaused { get; private set; }
        public bool isComplete { get; private set; }
        public bool destroyed { get; private set; }
        public bool isEmpty { get { return m_Channels.Count == 0; } }

        internal Tweener(object p_target, float p_duration, TweenParms p_parms, bool p_from)
        {
            if (p_target == null) throw new ArgumentNullException(nameof(p_target));
            target = p_target;
            duration = p_duration;
            m_Parms = p_parms ?? new TweenParms();
            m_From = p_from;
            m_DelayLeft = m_Parms.delay;
            isPaused = m_Parms.paused;
            foreach (var p in m_Parms.props)
            {
                Channel ch = Bind(p_target, p.name);
                if (ch == null)
                {
                    Debug.LogWarning("HOTween: " + p_target.GetType().Name + " has no field or property " + p.name);
                    continue;
                }
                ch.Relative = p.relative;
                if (p.value is ABSTweenPlugin plugin) ch.Plugin = plugin;
                else ch.End = p.value;
                m_Channels.Add(ch);
            }
        }

        static Channel Bind(object target, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo pi = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (pi != null && pi.CanRead && pi.CanWrite && pi.GetIndexParameters().Length == 0)
                    return new Channel { Get = () => pi.GetValue(target), Set = v => pi.SetValue(target, v), Type = pi.PropertyType };
                FieldInfo fi = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (fi != null && !fi.IsInitOnly)
                    return new Channel { Get = () => fi.GetValue(target), Set = v => fi.SetValue(target, v), Type = fi.FieldType };
            }
            return null;
        }

        bool TargetGone { get { return target is UnityEngine.Object o && !o; } }

        void Begin()
        {
            m_Started = true;
            foreach (Channel ch in m_Channels)
            {
                object current = ch.Get();
                if (ch.Plugin != null)
                {
                    ch.Start = current;
                    ch.Plugin.Init(current, ch.Relative);
                    continue;
                }
                object end = Convert(ch.End, ch.Type);
                if (ch.Relative) end = Add(current, end);
                if (m_From) { ch.Start = end; ch.End = current; ch.Set(end); }
                else { ch.Start = current; ch.End = end; }
            }
            Call(CallbackType.OnStart);
        }

        void Apply(float stepFactor)
        {
            float f = Easing.Evaluate(m_Parms.ease, Mathf.Clamp01(stepFactor));
            foreach (Channel ch in m_Channels)
            {
                if (ch.Plugin != null) ch.Set(Convert(ch.Plugin.Evaluate(m_From ? 1f - f : f), ch.Type));
                else ch.Set(Lerp(ch.Start, ch.End, f, ch.Type));
            }
        }

        /// <summary>The factor inside the current loop, turned round on the way back of a Yoyo loop.</summary>
        float StepFactor(float stepElapsed, int loopIndex)
        {
            float f = duration > 0f ? stepElapsed / duration : 1f;
            return m_Parms.loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? 1f - f : f;
        }

        /// <summary>Advances by dt seconds; true when it has ended (completed or killed).</summary>
        internal bool Advance(float dt)
        {
            if (destroyed || isComplete) return true;
            if (TargetGone) { destroyed = true; return true; }
            if (isPaused) return false;
            if (m_DelayLeft > 0f)
            {
                m_DelayLeft -= dt;
                if (m_DelayLeft > 0f) return false;
                dt = -m_DelayLeft;
                m_DelayLeft = 0f;
            }
            if (!m_Started) Begin();
            fullElapsed += dt;
            m_StepElapsed += dt;
            while (m_StepElapsed >= duration)
            {
                Apply(StepFactor(duration, completedLoops));
                completedLoops++;
                m_StepElapsed -= duration;
                Call(CallbackType.OnStepComplete);
                if (destroyed || TargetGone) { destroyed = true; return true; }
                if (m_Parms.loops >= 0 && completedLoops >= Math.Max(1, m_Parms.loops))
                {
                    isComplete = true;
                    Call(CallbackType.OnComplete);
                    return true;
                }
                if (duration <= 0f) { m_StepElapsed = 0f; break; }
            }
            Apply(StepFactor(m_StepElapsed, completedLoops));
            Call(CallbackType.OnUpdate);
            return destroyed;
        }

        void Call(CallbackType type)
        {
            if (!m_Parms.callbacks.TryGetValue(type, out List<Action<Tweener>> list)) return;
            foreach (Action<Tweener> a in list.ToArray()) a(this);
        }

        public void Kill() { destroyed = true; }
        public void Pause() { isPaused = true; }
        public void Play() { isPaused = false; }
        /// <summary>Jumps to its end value and completes, calling OnComplete.</summary>
        public void Complete()
        {
            if (destroyed || isComplete) return;
            if (!m_Started) Begin();
            int last = m_Parms.loops > 0 ? m_Parms.loops - 1 : completedLoops;
            Apply(StepFactor(duration, last));
            completedLoops = Math.Max(completedLoops, last + 1);
            isComplete = true;
            Call(CallbackType.OnComplete);
        }
        /// <summary>Back to its start value and plays from the beginning (with its delay).</summary>
        public void Restart()
        {
            if (m_Started) Apply(0f);
            m_DelayLeft = m_Parms.delay;
            m_StepElapsed = 0f;
            fullElapsed = 0f;
            completedLoops = 0;
            isComplete = false;
            isPaused = false;
            if (!destroyed && !HOTween.s_Tweens.Contains(this)) HOTween.Add(this);
        }
        /// <summary>Back to its start value, paused.</summary>
        public void Rewind()
        {
            Restart();
            isPaused = true;
        }

        // ---------- values ----------
        static object Convert(object v, Type type)
        {
            if (v == null || type.IsInstanceOfType(v)) return v;
            if (v is Vector3 v3 && type == typeof(Vector2)) return (Vector2)v3;
            if (v is Vector2 v2 && type == typeof(Vector3)) return (Vector3)v2;
            if (v is Vector3 e && type == typeof(Quaternion)) return Quaternion.Euler(e);
            if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
            return v;
        }
        static object Add(object a, object b)
        {
            switch (a)
            {
                case float f: return f + (float)b;
                case double d: return d + (double)b;
                case int i: return i + (int)b;
                case long l: return l + (long)b;
                case Vector2 v2: return v2 + (Vector2)b;
                case Vector3 v3: return v3 + (Vector3)b;
                case Vector4 v4: { Vector4 w = (Vector4)b; return new Vector4(v4.x + w.x, v4.y + w.y, v4.z + w.z, v4.w + w.w); }
                case Color c: { Color d = (Color)b; return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a); }
                case Quaternion q: return q * (Quaternion)b;
            }
            return b;
        }
        static float L(float a, float b, float t) { return a + (b - a) * t; }
        internal static object Lerp(object a, object b, float t, Type type)
        {
            switch (a)
            {
                case float f: return L(f, (float)b, t);
                case double d: return d + ((double)b - d) * t;
                case int i: return (int)Math.Round(i + ((int)b - i) * (double)t);
                case long l: return (long)Math.Round(l + ((long)b - l) * (double)t);
                case Vector2 v2: { Vector2 w = (Vector2)b; return new Vector2(L(v2.x, w.x, t), L(v2.y, w.y, t)); }
                case Vector3 v3: { Vector3 w = (Vector3)b; return new Vector3(L(v3.x, w.x, t), L(v3.y, w.y, t), L(v3.z, w.z, t)); }
                case Vector4 v4: { Vector4 w = (Vector4)b; return new Vector4(L(v4.x, w.x, t), L(v4.y, w.y, t), L(v4.z, w.z, t), L(v4.w, w.w, t)); }
                case Color c: { Color w = (Color)b; return new Color(L(c.r, w.r, t), L(c.g, w.g, t), L(c.b, w.b, t), L(c.a, w.a, t)); }
                case Quaternion q:
                {
                    Quaternion w = (Quaternion)b;
                    if (q.x * w.x + q.y * w.y + q.z * w.z + q.w * w.w < 0f) w = new Quaternion(-w.x, -w.y, -w.z, -w.w);
                    Quaternion r = new Quaternion(L(q.x, w.x, t), L(q.y, w.y, t), L(q.z, w.z, t), L(q.w, w.w, t));
                    float n = Mathf.Sqrt(r.x * r.x + r.y * r.y + r.z * r.z + r.w * r.w);
                    return n > 1e-6f ? new Quaternion(r.x / n, r.y / n, r.z / n, r.w / n) : w;
                }
            }
            return t >= 1f ? b : a;
        }
    }

    /// <summary>The easing curves: factor 0..1 in, eased factor out.</summary>
    internal static class Easing
    {
        const float PI = Mathf.PI;
        public static float Evaluate(EaseType type, float t)
        {
            switch (type)
            {
                case EaseType.EaseInSine: return 1f - Mathf.Cos(t * PI / 2f);
                case EaseType.EaseOutSine: return Mathf.Sin(t * PI / 2f);
                case EaseType.EaseInOutSine: return -(Mathf.Cos(PI * t) - 1f) / 2f;
                case EaseType.EaseInQuad: return t * t;
                case EaseType.EaseOutQuad: return 1f - (1f - t) * (1f - t);
                case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
                case EaseType.EaseInCubic: return t * t * t;
                case EaseType.EaseOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
                case EaseType.EaseInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
                case EaseType.EaseInQuart: return t * t * t * t;
                case EaseType.EaseOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
                case EaseType.EaseInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
                case EaseType.EaseInQuint: return t * t * t * t * t;
                case EaseType.EaseOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
                case EaseType.EaseInOutQuint: return t < 0.5f ? 16f * t * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 5f) / 2f;
                case EaseType.EaseInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
                case EaseType.EaseOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
                case EaseType.EaseInOutExpo:
                    if (t <= 0f || t >= 1f) return t;
                    return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : (2f - Mathf.Pow(2f, -20f * t + 10f)) / 2f;
                case EaseType.EaseInCirc: return 1f - Mathf.Sqrt(1f - t * t);
                case EaseType.EaseOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
                case EaseType.EaseInOutCirc:
                    return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(-2f * t + 2f, 2f)) + 1f) / 2f;
                case EaseType.EaseInElastic:
                    if (t <= 0f || t >= 1f) return t;
                    return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t * 10f - 10.75f) * (2f * PI / 3f));
                case EaseType.EaseOutElastic:
                    if (t <= 0f || t >= 1f) return t;
                    return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * PI / 3f)) + 1f;
                case EaseType.EaseInOutElastic:
                    if (t <= 0f || t >= 1f) return t;
                    return t < 0.5f
                        ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * (2f * PI / 4.5f))) / 2f
                        : Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * (2f * PI / 4.5f)) / 2f + 1f;
                case EaseType.EaseInBack: return 2.70158f * t * t * t - 1.70158f * t * t;
                case EaseType.EaseOutBack: return 1f + 2.70158f * Mathf.Pow(t - 1f, 3f) + 1.70158f * Mathf.Pow(t - 1f, 2f);
                case EaseType.EaseInOutBack:
                {
                    const float c2 = 1.70158f * 1.525f;
                    return t < 0.5f
                        ? Mathf.Pow(2f * t, 2f) * ((c2 + 1f) * 2f * t - c2) / 2f
                        : (Mathf.Pow(2f * t - 2f, 2f) * ((c2 + 1f) * (t * 2f - 2f) + c2) + 2f) / 2f;
                }
                case EaseType.EaseInBounce: return 1f - BounceOut(1f - t);
                case EaseType.EaseOutBounce: return BounceOut(t);
                case EaseType.EaseInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
                default: return t;
            }
        }
        static float BounceOut(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1f / d) return n * t * t;
            if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }

    public static class HOTween
    {
        /// <summary>
        /// The default ease is Linear here, while HOTween starts with EaseOutQuad; tweens made
        /// without Ease(...) follow a straight line in this stub.
        /// </summary>
        public static EaseType defEaseType = EaseType.Linear;
        public static LoopType defLoopType = LoopType.Restart;
        internal static readonly List<Tweener> s_Tweens = new List<Tweener>();
        static HOTweenStandIn s_Driver;

        /// <summary>The tweens running or waiting.</summary>
        public static int totTweens { get { return s_Tweens.Count; } }

        /// <summary>Kept for the callers: the stand-in needs no setting up.</summary>
        public static void Init() { }
        public static void Init(bool p_permanentInstance) { }
        /// <summary>
        /// All three arguments are ignored: no permanent manager object is renamed and there is no
        /// overwrite manager. Two tweens of the same field therefore both keep writing it, each
        /// frame, in list order, unlike HOTween with its overwrite manager on, which stops the
        /// older tween.
        /// </summary>
        public static void Init(bool p_permanentInstance, bool p_renameInstanceToCountTweens, bool p_allowOverwriteManager) { }

        /// <summary>Tweens the target's fields/properties named in p_parms from their current values to the given ones.</summary>
        public static Tweener To(object p_target, float p_duration, TweenParms p_parms) { return Add(new Tweener(p_target, p_duration, p_parms, false)); }
        public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal) { return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal)); }
        public static Tweener To(object p_target, float p_duration, string p_propName, object p_endVal, bool p_isRelative) { return To(p_target, p_duration, new TweenParms().Prop(p_propName, p_endVal, p_isRelative)); }
        /// <summary>Tweens from the given values back to the current ones.</summary>
        public static Tweener From(object p_target, float p_duration, TweenParms p_parms) { return Add(new Tweener(p_target, p_duration, p_parms, true)); }
        public static Tweener From(object p_target, float p_duration, string p_propName, object p_fromVal) { return From(p_target, p_duration, new TweenParms().Prop(p_propName, p_fromVal)); }
        public static Tweener From(object p_target, float p_duration, string p_propName, object p_fromVal, bool p_isRelative) { return From(p_target, p_duration, new TweenParms().Prop(p_propName, p_fromVal, p_isRelative)); }

        internal static Tweener Add(Tweener t)
        {
            if (s_Driver == null)
            {
                // Made again after the engine dropped every object (Engine.Reset): the old tweens go with it.
                s_Tweens.Clear();
                GameObject go = new GameObject("HOTweenStandIn");
                UnityEngine.Object.DontDestroyOnLoad(go);
                s_Driver = go.AddComponent<HOTweenStandIn>();
            }
            s_Tweens.Add(t);
            return t;
        }

        /// <summary>Advances every tween by dt seconds; called each frame by the hidden object.</summary>
        internal static void Update(float dt)
        {
            foreach (Tweener t in s_Tweens.ToArray())
                if (t.Advance(dt)) s_Tweens.Remove(t);
        }

        static int Each(Func<Tweener, bool> which, Action<Tweener> act)
        {
            Tweener[] hit = s_Tweens.Where(t => !t.destroyed && which(t)).ToArray();
            foreach (Tweener t in hit) act(t);
            return hit.Length;
        }
        static bool Of(Tweener t, object target) { return ReferenceEquals(t.target, target) || (target is string id && t.id == id); }

        /// <summary>Ends every tween (no callbacks); the number ended.</summary>
        public static int Kill() { int n = Each(t => true, t => t.Kill()); s_Tweens.Clear(); return n; }
        /// <summary>Ends the tweens of a target (or with that id).</summary>
        public static int Kill(object p_target) { int n = Each(t => Of(t, p_target), t => t.Kill()); s_Tweens.RemoveAll(t => t.destroyed); return n; }
        public static int Kill(Tweener p_tweener) { if (p_tweener == null) return 0; p_tweener.Kill(); s_Tweens.Remove(p_tweener); return 1; }
        /// <summary>Jumps the tweens of a target to their end, calling OnComplete.</summary>
        public static int Complete(object p_target) { int n = Each(t => Of(t, p_target), t => t.Complete()); s_Tweens.RemoveAll(t => t.isComplete); return n; }
        public static int Complete() { int n = Each(t => true, t => t.Complete()); s_Tweens.RemoveAll(t => t.isComplete); return n; }
        public static int Pause(object p_target) { return Each(t => Of(t, p_target), t => t.Pause()); }
        public static int Pause() { return Each(t => true, t => t.Pause()); }
        public static int Play(object p_target) { return Each(t => Of(t, p_target), t => t.Play()); }
        public static int Play() { return Each(t => true, t => t.Play()); }
        public static int Restart(object p_target) { return Each(t => Of(t, p_target), t => t.Restart()); }
        public static bool IsTweening(object p_target) { return s_Tweens.Any(t => !t.destroyed && !t.isComplete && !t.isPaused && Of(t, p_target)); }
        /// <summary>
        /// p_includeNestedTweens is ignored. With no Sequences in this stub, only the tweens made
        /// directly by To and From are returned, the same as HOTween gives when nothing is nested.
        /// </summary>
        public static List<Tweener> GetTweenersByTarget(object p_target, bool p_includeNestedTweens) { return s_Tweens.Where(t => !t.destroyed && Of(t, p_target)).ToList(); }
    }

    /// <summary>The hidden object's component that advances the tweens each frame.</summary>
    internal sealed class HOTweenStandIn : MonoBehaviour
    {
        void Update() { HOTween.Update(Time.deltaTime); }
    }
}

namespace Holoville.HOTween.Plugins
{
    /// <summary>A value that a plug-in computes along the tween instead of a straight line from start to end.</summary>
    public abstract class ABSTweenPlugin
    {
        internal abstract void Init(object startValue, bool relative);
        internal abstract object Evaluate(float factor);
    }

    /// <summary>A Vector3 moved along a path through the given points (relative: offsets from the start value).</summary>
    public class PlugVector3Path : ABSTweenPlugin
    {
        readonly Vector3[] m_Given;
        readonly PathType m_Type;
        readonly bool m_Relative;
        bool m_Closed;
        Vector3[] m_Points;
        float[] m_Lengths;

        public PlugVector3Path(Vector3[] p_path) : this(p_path, false, PathType.Curved) { }
        public PlugVector3Path(Vector3[] p_path, PathType p_type) : this(p_path, false, p_type) { }
        public PlugVector3Path(Vector3[] p_path, bool p_isRelative) : this(p_path, p_isRelative, PathType.Curved) { }
        public PlugVector3Path(Vector3[] p_path, bool p_isRelative, PathType p_type)
        {
            m_Given = p_path != null ? (Vector3[])p_path.Clone() : new Vector3[0];
            m_Relative = p_isRelative;
            m_Type = p_type;
        }
        /// <summary>The path comes back to its first point.</summary>
        public PlugVector3Path ClosePath() { m_Closed = true; return this; }
        public PlugVector3Path ClosePath(bool p_close) { m_Closed = p_close; return this; }

        internal override void Init(object startValue, bool relative)
        {
            Vector3 start = startValue is Vector3 v ? v : startValue is Vector2 v2 ? (Vector3)v2 : Vector3.zero;
            List<Vector3> pts = m_Given.Select(p => m_Relative || relative ? start + p : p).ToList();
            // The tween starts where the value is: a path that does not begin there gets the start in front.
            if (pts.Count == 0 || pts[0] != start) pts.Insert(0, start);
            if (m_Closed && pts[pts.Count - 1] != pts[0]) pts.Add(pts[0]);
            m_Points = pts.ToArray();
            // Lengths along the path, measured on small steps, so the point moves at an even speed.
            int segments = Math.Max(1, m_Points.Length - 1);
            const int perSegment = 20;
            m_Lengths = new float[segments * perSegment + 1];
            Vector3 prev = Raw(0f);
            for (int i = 1; i < m_Lengths.Length; i++)
            {
                Vector3 p = Raw((float)i / (m_Lengths.Length - 1));
                m_Lengths[i] = m_Lengths[i - 1] + (p - prev).magnitude;
                prev = p;
            }
        }

        /// <summary>The point at t, t spread evenly over the segments between points.</summary>
        Vector3 Raw(float t)
        {
            int n = m_Points.Length;
            if (n == 1) return m_Points[0];
            float s = Mathf.Clamp01(t) * (n - 1);
            int i = Mathf.Min((int)s, n - 2);
            float u = s - i;
            Vector3 p1 = m_Points[i], p2 = m_Points[i + 1];
            if (m_Type == PathType.Linear) return p1 + (p2 - p1) * u;
            // Catmull-Rom: a smooth curve that passes through every point.
            Vector3 p0 = i > 0 ? m_Points[i - 1] : p1 + (p1 - p2);
            Vector3 p3 = i + 2 < n ? m_Points[i + 2] : p2 + (p2 - p1);
            float u2 = u * u, u3 = u2 * u;
            return 0.5f * ((2f * p1) + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
        }

        internal override object Evaluate(float factor)
        {
            if (m_Points == null) return Vector3.zero;
            float total = m_Lengths[m_Lengths.Length - 1];
            if (total <= 1e-6f) return Raw(factor);
            float want = Mathf.Clamp01(factor) * total;
            int hi = Array.BinarySearch(m_Lengths, want);
            if (hi >= 0) return Raw((float)hi / (m_Lengths.Length - 1));
            hi = ~hi;
            if (hi <= 0) return Raw(0f);
            if (hi >= m_Lengths.Length) return Raw(1f);
            float a = m_Lengths[hi - 1], b = m_Lengths[hi];
            float t = (hi - 1 + (b > a ? (want - a) / (b - a) : 0f)) / (m_Lengths.Length - 1);
            return Raw(t);
        }
    }
}
