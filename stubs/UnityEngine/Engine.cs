// Stand-in for the Unity engine's player loop and MonoBehaviour: frames of fixed game time, the
// lifecycle (Awake once, OnEnable on each activation, Start before the first Update, Update each
// frame, OnDisable), Invoke, coroutines with WaitForSeconds, Destroy at the end of the frame and scene
// loads through the loader that the host part registers. An exception in a script is printed as an
// error and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Time moves only when the host part calls Run or Frame, and only in whole frames of
    /// frameTime, unlike Unity, where frame length varies. Every delay is rounded to a frame count:
    /// 0.07 s gives 1 frame, and 0.02 s gives 0 frames, so it fires on the next frame.
    /// </summary>
    public static class Engine
    {
        public const float frameTime = 0.05f;
        static int frame;
        public static Action<string> sceneLoader;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Timer> routines = new List<Timer>();
        static readonly List<Object> doomed = new List<Object>();
        static string sceneToLoad;
        static int building;

        class Timer
        {
            public int at;
            public MonoBehaviour owner;
            public Action action;
            public IEnumerator routine;
        }

        public static IReadOnlyList<GameObject> sceneObjects
        {
            get { return objects; }
        }

        // A prefab: an asset outside the scene, only ever copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        // Builds a scene or screen as the engine loads one: its scripts wake once all of it is there.
        public static void Build(Action build)
        {
            building++;
            try
            {
                build();
            }
            finally
            {
                building--;
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    Refresh(gameObject);
                }
            }
        }

        public static void Run(float seconds)
        {
            for (int i = Ticks(seconds); i > 0; i--)
            {
                Frame();
            }
        }

        // Returns whether the frame ended with a scene load, whose scripts start in the next frame.
        public static bool Frame()
        {
            frame++;
            foreach (Timer timer in timers.ToArray())
            {
                if (timer.at <= frame)
                {
                    timers.Remove(timer);
                    if (ReferenceEquals(timer.owner, null) || !timer.owner.destroyed)
                    {
                        Guard(timer.action, timer.owner, "Invoke");
                    }
                }
            }
            foreach (Timer routine in routines.ToArray())
            {
                if (routine.at <= frame && routines.Contains(routine))
                {
                    Step(routine);
                }
            }
            // A script that a Start enables starts in the same frame.
            List<MonoBehaviour> fresh;
            while ((fresh = Live().FindAll(b => !b.started)).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh)
                {
                    if (behaviour.on && !behaviour.started)
                    {
                        behaviour.started = true;
                        Call(behaviour, "Start");
                    }
                }
            }
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.on && behaviour.started)
                {
                    Call(behaviour, "Update");
                }
            }
            return EndFrame();
        }

        static bool EndFrame()
        {
            // An OnDisable may destroy more, in the same frame.
            while (doomed.Count > 0)
            {
                Object obj = doomed[0];
                doomed.RemoveAt(0);
                Kill(obj);
            }
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject gameObject in objects.ToArray())
                {
                    Kill(gameObject);
                }
                timers.Clear();
                routines.Clear();
                Build(() => sceneLoader(scene));
                return true;
            }
            return false;
        }

        internal static void LoadScene(string scene)
        {
            sceneToLoad = scene;
        }

        internal static void Destroy(Object obj)
        {
            doomed.Add(obj);
        }

        static void Kill(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (obj.destroyed || gameObject == null)
            {
                obj.destroyed = true;
                return;
            }
            gameObject.destroyed = true;
            Refresh(gameObject);
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
            }
            gameObject.transform.SetParent(null, true);
            objects.Remove(gameObject);
        }

        static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour behaviour && behaviour.on)
                    {
                        live.Add(behaviour);
                    }
                }
            }
            return live;
        }

        // Runs Awake, OnEnable and OnDisable as the object's place in the scene now asks.
        internal static void Refresh(GameObject gameObject)
        {
            if (building > 0 || !gameObject.inScene)
            {
                return;
            }
            bool active = gameObject.activeInHierarchy;
            foreach (Component component in gameObject.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (ReferenceEquals(behaviour, null))
                {
                    continue;
                }
                if (active && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
                bool on = gameObject.activeInHierarchy && behaviour.enabled;
                if (on != behaviour.on)
                {
                    behaviour.on = on;
                    if (!gameObject.activeInHierarchy)
                    {
                        routines.RemoveAll(r => r.owner == behaviour);
                    }
                    Call(behaviour, on ? "OnEnable" : "OnDisable");
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void After(float seconds, MonoBehaviour owner, Action action)
        {
            timers.Add(new Timer { at = frame + Ticks(seconds), owner = owner, action = action });
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Timer timer = new Timer { owner = owner, routine = routine };
            routines.Add(timer);
            Step(timer);
        }

        static void Step(Timer routine)
        {
            bool more = false;
            Guard(() => more = routine.routine.MoveNext(), routine.owner, "coroutine");
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds waits one frame. That includes a nested
            // IEnumerator, which Unity runs to its end before resuming.
            routine.at = frame + (wait != null ? Ticks(wait.seconds) : 1);
        }

        static int Ticks(float seconds)
        {
            return (int)Math.Round(seconds / frameTime);
        }

        // Calls the parameterless method of that name, as the engine calls its messages.
        internal static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (info != null)
            {
                Guard(() => info.Invoke(behaviour, null), behaviour, method);
            }
        }

        internal static void Guard(Action action, object where, string what)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Console.WriteLine("Error in " + (where == null ? "" : where.GetType().Name + ".") + what + ": " + e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public class Behaviour : Component
    {
        bool enabledR = true;

        public bool enabled
        {
            get { return enabledR; }
            set
            {
                enabledR = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.After(time, this, () => Engine.Call(this, methodName));
        }

        /// <summary>
        /// The coroutine starts even on an inactive object, where Unity logs an error and does not
        /// start it. It also returns nothing, where Unity returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
