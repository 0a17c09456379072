// Stand-in for Unity's player loop (the engine can't be had here).
// The stand-in's host hook: the start (stubs/Player) and the tests drive frames with EngineLoop.Tick() / RunFrames(n)
// and end the program with Shutdown(). One frame runs: pending async operations, Start (before a script's first Update),
// Update, Invoke, coroutines (yield null, WaitForSeconds, custom instructions, AsyncOperation), LateUpdate, OnGUI (once),
// WaitForEndOfFrame coroutines, then the destructions asked for this frame. An exception in a script is logged
// (Debug.LogException) and the loop goes on.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>The simulated length of a frame when Tick() is called without one (seconds).</summary>
        public static float FrameDeltaTime = 1f / 60f;

        /// <summary>The platform Application.platform reports (default: a desktop Windows player).</summary>
        public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;

        /// <summary>The folder under which Application's paths (persistentDataPath, dataPath...) lie; default a temp folder.</summary>
        public static string DataRoot = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SunHouse");

        /// <summary>The folder Resources.Load reads (src/Assets/Resources); null: found by walking up from the current and the program's folder.</summary>
        public static string ResourcesRoot;

        /// <summary>True once Application.Quit was called; the host stops ticking and calls Shutdown().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>True once Shutdown() ran.</summary>
        public static bool HasShutDown { get; private set; }

        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> s_Destroys = new List<(Object, float)>();
        static readonly List<AsyncOperation> s_Operations = new List<AsyncOperation>();
        static readonly MainThreadContext s_Context = new MainThreadContext();
        static bool s_InEndOfFrame;

        class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
        }

        /// <summary>Runs one frame of the simulated length FrameDeltaTime.</summary>
        public static void Tick() { Tick(FrameDeltaTime); }

        /// <summary>Runs one frame of the given length (seconds).</summary>
        public static void Tick(float deltaTime)
        {
            if (HasShutDown) return;
            if (SynchronizationContext.Current == null) SynchronizationContext.SetSynchronizationContext(s_Context);
            Time.BeginFrame(deltaTime);
            s_Context.RunPending();

            foreach (AsyncOperation op in s_Operations.ToArray())
            {
                if (op.isDone) { s_Operations.Remove(op); continue; }
                if (!op.allowSceneActivation) { op.m_Progress = 0.9f; continue; }
                s_Operations.Remove(op);
                try { op.Finish(); }
                catch (Exception e) { Debug.LogException(e); }
            }

            foreach (MonoBehaviour mb in Lifecycle.s_Behaviours.ToArray())
            {
                if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                Lifecycle.Call(mb, "Start");
            }
            RunMessage("Update");
            RunInvokes();
            RunCoroutines(false);
            RunMessage("LateUpdate");
            RunMessage("OnGUI");
            s_InEndOfFrame = true;
            RunCoroutines(true);
            s_InEndOfFrame = false;
            RunDestroys();
            Input.EndFrame();
            if (QuitRequested) Shutdown();
        }

        /// <summary>Runs up to n frames, fewer when the program quits; returns the frames run.</summary>
        public static int RunFrames(int n)
        {
            int i = 0;
            for (; i < n && !QuitRequested && !HasShutDown; i++) Tick();
            return i;
        }

        /// <summary>Ends the program as the player does: OnApplicationQuit, then every object is destroyed.</summary>
        public static void Shutdown()
        {
            if (HasShutDown) return;
            foreach (MonoBehaviour mb in Lifecycle.s_Behaviours.ToArray())
                if (!mb.m_Destroyed) Lifecycle.Call(mb, "OnApplicationQuit");
            foreach (GameObject go in Lifecycle.LiveGameObjects())
                if ((object)go.m_Transform.m_Parent == null) Lifecycle.DestroyNow(go);
            PlayerPrefs.Save();
            HasShutDown = true;
        }

        /// <summary>For tests: drops every object, coroutine and timer without messages and starts time again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Lifecycle.LiveGameObjects())
            {
                // as when a scene is unloaded: the object and its components read as destroyed (== null)
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            Lifecycle.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Operations.Clear();
            QuitRequested = false;
            HasShutDown = false;
            Time.Reset();
            Input.Feed(Vector2.zero);
            Input.EndFrame();
            SceneManagement.SceneManager.Reset();
        }

        static void RunMessage(string message)
        {
            foreach (MonoBehaviour mb in Lifecycle.s_Behaviours.ToArray())
            {
                if (!mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                Lifecycle.Call(mb, message);
            }
        }

        // ---- async operations ----

        internal static void AddOperation(AsyncOperation op)
        {
            s_Operations.Add(op);
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            s_Destroys.Add((obj, Time.time + Math.Max(0f, t)));
        }

        static void RunDestroys()
        {
            if (s_Destroys.Count == 0) return;
            float now = Time.time;
            List<Object> due = new List<Object>();
            for (int i = 0; i < s_Destroys.Count; i++)
            {
                if (s_Destroys[i].time <= now)
                {
                    due.Add(s_Destroys[i].obj);
                    s_Destroys.RemoveAt(i);
                    i--;
                }
            }
            foreach (Object o in due) Lifecycle.DestroyNow(o);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Time = Time.time + Math.Max(0f, time) });
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            s_Invokes.RemoveAll(e => ReferenceEquals(e.Owner, owner));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (e.Owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
                if (Time.time < e.Time) continue;
                s_Invokes.Remove(e);
                System.Reflection.MethodInfo m = Lifecycle.FindMethod(e.Owner.GetType(), e.Method, 0);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                    continue;
                }
                Lifecycle.Invoke(e.Owner, m, null);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { Owner = owner, Routine = routine, MethodName = methodName };
            c.Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (ReferenceEquals(c.Owner, owner) && !c.Done && match(c)) Finish(c, false);
        }

        static void Finish(Coroutine c, bool resumeWaiters)
        {
            if (c.Done) return;
            c.Done = true;
            c.Stack.Clear();
            s_Coroutines.Remove(c);
            Coroutine[] waiters = c.Waiters.ToArray();
            c.Waiters.Clear();
            foreach (Coroutine w in waiters)
                if (!w.Done && ReferenceEquals(w.Waiting, c)) Step(w);
        }

        /// <summary>Runs a coroutine until it yields something to wait for, or ends.</summary>
        static void Step(Coroutine c)
        {
            c.Waiting = null;
            while (!c.Done)
            {
                IEnumerator top = c.Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.Owner);
                    Finish(c, true);
                    return;
                }
                if (c.Done) return;
                if (!more)
                {
                    c.Stack.Pop();
                    if (c.Stack.Count == 0) { Finish(c, true); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    c.Stack.Push(nested);
                    continue;
                }
                c.YieldFrame = Time.frameCount;
                if (y is Coroutine other)
                {
                    if (other.Done || ReferenceEquals(other, c)) continue;
                    c.Waiting = other;
                    other.Waiters.Add(c);
                    return;
                }
                if (y is WaitForSeconds ws) c.ResumeTime = Time.time + ws.m_Seconds;
                c.YieldedInEndOfFrame = s_InEndOfFrame;
                c.Waiting = y ?? WaitNextFrame;
                return;
            }
        }

        static readonly object WaitNextFrame = new object();

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.Done) continue;
                if (c.Owner.m_Destroyed) { Finish(c, false); continue; }
                object w = c.Waiting;
                if (w is Coroutine) continue;
                if (w is WaitForEndOfFrame)
                {
                    // yielded before this frame's end phase: resumes in it; yielded inside it: waits a frame
                    if (endOfFrame && (Time.frameCount > c.YieldFrame || !c.YieldedInEndOfFrame)) Step(c);
                    continue;
                }
                if (endOfFrame) continue;
                if (Time.frameCount <= c.YieldFrame) continue;
                if (w is WaitForSeconds && Time.time < c.ResumeTime) continue;
                if (w is AsyncOperation op && !op.isDone) continue;
                Step(c);
            }
        }

        /// <summary>Runs continuations posted from other threads (async/await) on the loop's thread, as Unity's context does.</summary>
        sealed class MainThreadContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> m_Queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state)
            {
                m_Queue.Enqueue((d, state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                d(state);
            }

            public override SynchronizationContext CreateCopy() { return this; }

            internal void RunPending()
            {
                int n = m_Queue.Count;
                while (n-- > 0 && m_Queue.TryDequeue(out var item))
                {
                    try { item.Item1(item.Item2); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            }
        }
    }
}
