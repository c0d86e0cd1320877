// Stand-in for Unity's player loop: Time, coroutines (WaitForSeconds, AsyncOperation, nested routines),
// the message calls (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), end-of-frame
// destroys, and Player, the host's handle on the loop (scenes, frames, reset).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public const float FrameTime = 1f / 60f;
        static float s_TimeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal bool m_Done;
        internal int m_LastStep = -1;
        internal float m_ResumeAt;
        internal AsyncOperation m_WaitOp;
        internal Coroutine m_WaitRoutine;
    }

    /// <summary>The host's handle on the player loop: it registers scenes, starts the first one and runs frames.</summary>
    public static class Player
    {
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<int, Action>> s_Later = new List<KeyValuePair<int, Action>>();

        /// <summary>Exceptions thrown by messages and coroutines: logged and swallowed, as the player does.</summary>
        public static int ExceptionCount;

        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        public static void LoadFirstScene(string name)
        {
            s_Scenes[name]();
        }

        public static void Later(Action action)
        {
            s_Later.Add(new KeyValuePair<int, Action>(Time.frameCount + 1, action));
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            // Every frame counts as exactly 1/60 s here, so deltaTime is FrameTime times timeScale
            // (1/60 at scale 1, 0 at scale 0), whereas in Unity it is the measured time of the
            // previous frame.
            Time.deltaTime = Time.FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();

            foreach (KeyValuePair<int, Action> later in s_Later.ToArray())
            {
                if (later.Key <= Time.frameCount)
                {
                    s_Later.Remove(later);
                    Engine.Guard(later.Value);
                }
            }

            foreach (MonoBehaviour mb in Engine.Behaviours())
            {
                if (!mb.m_Started && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    Engine.Call(mb, "Start", null, false);
                }
            }
            Engine.Message("Update");
            Engine.StepCoroutines();
            Engine.Message("LateUpdate");
            // Physics steps once per frame, after LateUpdate, whereas Unity runs physics and
            // FixedUpdate on a fixed timestep before Update, possibly several times or not at all
            // in one frame.
            Physics2D.Step();
            GUI.BeginFrame();
            // OnGUI runs once per frame with a single event here, whereas Unity calls it at least
            // twice per frame (a layout and a repaint pass) and again for each input event.
            Engine.Message("OnGUI");
            GUI.EndFrame();
            Engine.ProcessDestroys();
            Input.EndFrame();
        }

        public static void Reset()
        {
            Engine.Clear();
            s_Scenes.Clear();
            s_Later.Clear();
            Resources.ClearCache();
            Physics2D.Clear();
            Time.frameCount = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            ExceptionCount = 0;
            Input.ResetState();
            GUI.ResetState();
            UnityEngine.Purchasing.UnityPurchasing.ResetState();
            Random.ResetState();
            Application.ResetState();
            UnityEngine.EventSystems.EventSystem.ResetState();
        }
    }

    /// <summary>The scene's bookkeeping: live objects, behaviours, coroutines and pending destroys.</summary>
    internal static class Engine
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static GameObject[] Objects()
        {
            return s_Objects.ToArray();
        }

        internal static int RootIndex(Transform t)
        {
            int i = 0;
            foreach (GameObject go in s_Objects)
            {
                if (go.transform.m_Parent == null)
                {
                    if (go.transform == t)
                    {
                        return i;
                    }
                    i++;
                }
            }
            return -1;
        }

        internal static List<Component> LiveComponents()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed)
                    {
                        list.Add(c);
                    }
                }
            }
            return list;
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb && !c.m_Destroyed)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        internal static void Message(string name)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.m_Started && mb.isActiveAndEnabled)
                {
                    Call(mb, name, null, false);
                }
            }
        }

        static MethodInfo Find(Type type, string name, bool anyArity)
        {
            string key = type.FullName + ":" + name + ":" + anyArity;
            MethodInfo found;
            if (s_Methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name == name && !m.IsAbstract && !m.ContainsGenericParameters && (n == 0 || (anyArity && n == 1)))
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a message by reflection, public or private, most-derived first.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            MethodInfo m = Find(mb.GetType(), name, withArg);
            if (m == null)
            {
                return;
            }
            object[] args = m.GetParameters().Length == 1 ? new object[] { arg } : null;
            Guard(() => m.Invoke(mb, args));
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Player.ExceptionCount++;
                Debug.LogException(e);
            }
        }

        /// <summary>A component was added: it wakes at once when its object is active in the scene.</summary>
        internal static void Added(Component c)
        {
            if (c is Behaviour b && c.gameObject.activeInHierarchy)
            {
                Wake(b);
            }
        }

        static void Wake(Behaviour b)
        {
            if (b.m_Destroyed || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                if (b is MonoBehaviour mb)
                {
                    Call(mb, "Awake", null, false);
                }
            }
            if (b.enabled && !b.m_EnabledCalled && b.gameObject.activeInHierarchy)
            {
                b.m_EnabledCalled = true;
                if (b is MonoBehaviour mb)
                {
                    Call(mb, "OnEnable", null, false);
                }
            }
        }

        static void Sleep(Behaviour b)
        {
            if (b.m_EnabledCalled)
            {
                b.m_EnabledCalled = false;
                if (b is MonoBehaviour mb)
                {
                    Call(mb, "OnDisable", null, false);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.enabled)
            {
                Wake(b);
            }
            else
            {
                Sleep(b);
            }
        }

        /// <summary>Wakes what became active under go, or disables what went inactive (stopping its coroutines).</summary>
        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive)
            {
                return;
            }
            foreach (Transform t in go.transform.Walk())
            {
                foreach (Component c in t.gameObject.m_Components.ToArray())
                {
                    if (!(c is Behaviour b))
                    {
                        continue;
                    }
                    if (now)
                    {
                        Wake(b);
                    }
                    else if (!t.gameObject.activeInHierarchy)
                    {
                        Sleep(b);
                        if (b is MonoBehaviour mb)
                        {
                            StopCoroutines(mb, null);
                        }
                    }
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine };
            if (!owner.isActiveAndEnabled)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.m_Done = true;
                return co;
            }
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == (object)owner && (methodName == null || co.m_Routine.GetType().Name.StartsWith("<" + methodName + ">")))
                {
                    co.m_Done = true;
                }
            }
        }

        static void Step(Coroutine co)
        {
            co.m_LastStep = Time.frameCount;
            co.m_WaitOp = null;
            co.m_WaitRoutine = null;
            bool more = false;
            Guard(() => more = co.m_Routine.MoveNext());
            if (!more || co.m_Done)
            {
                co.m_Done = true;
                return;
            }
            object yielded = co.m_Routine.Current;
            if (yielded is WaitForSeconds w)
            {
                co.m_ResumeAt = Time.time + w.m_Seconds;
            }
            else if (yielded is AsyncOperation op)
            {
                co.m_WaitOp = op;
            }
            else if (yielded is Coroutine c)
            {
                co.m_WaitRoutine = c;
            }
            else if (yielded is IEnumerator inner)
            {
                co.m_WaitRoutine = StartCoroutine(co.m_Owner, inner);
            }
        }

        internal static void StepCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_Owner.m_Destroyed)
                {
                    co.m_Done = true;
                    continue;
                }
                if (co.m_LastStep == Time.frameCount || co.m_ResumeAt > Time.time)
                {
                    continue;
                }
                if ((co.m_WaitOp != null && !co.m_WaitOp.isDone) || (co.m_WaitRoutine != null && !co.m_WaitRoutine.m_Done))
                {
                    continue;
                }
                Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void ProcessDestroys()
        {
            foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
            {
                if (d.Value <= Time.time + 0.0001f)
                {
                    s_Destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                Transform[] all = new List<Transform>(go.transform.Walk()).ToArray();
                for (int i = all.Length - 1; i >= 0; i--)
                {
                    foreach (Component c in all[i].gameObject.m_Components.ToArray())
                    {
                        Retire(c);
                    }
                }
                if (go.transform.m_Parent != null)
                {
                    go.transform.m_Parent.m_Children.Remove(go.transform);
                    go.transform.m_Parent = null;
                }
                foreach (Transform t in all)
                {
                    t.gameObject.m_Destroyed = true;
                    foreach (Component c in t.gameObject.m_Components)
                    {
                        c.m_Destroyed = true;
                    }
                    s_Objects.Remove(t.gameObject);
                }
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // to destroy a Transform on its own and logs an error instead.
                if (comp is Transform)
                {
                    DestroyNow(comp.gameObject);
                    return;
                }
                Retire(comp);
                comp.m_Destroyed = true;
                comp.gameObject.m_Components.Remove(comp);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void Retire(Component c)
        {
            if (c is Behaviour b)
            {
                Sleep(b);
                if (b is MonoBehaviour mb)
                {
                    StopCoroutines(mb, null);
                    if (b.m_Awoken)
                    {
                        Call(mb, "OnDestroy", null, false);
                    }
                }
            }
        }

        /// <summary>Drops every object without messages, so a new run starts from nothing.</summary>
        internal static void Clear()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Destroys.Clear();
        }
    }
}
