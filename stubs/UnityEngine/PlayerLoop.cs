// A plain stand-in for the Unity engine: the player loop that the start and the tests drive one
// frame at a time. Awake, Start, Update and OnDestroy are found by name, as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frame;
        private static readonly List<(GameObject go, double at)> doomed = new List<(GameObject, double)>();
        private static readonly List<Routine> routines = new List<Routine>();

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
        }

        /// <summary>
        /// One frame of the given real length: every Awake due, then every Start due, then Update,
        /// then the coroutines whose wait is over, then the objects whose destroy time has come.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            Input.BeginFrame();
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += (double)seconds * Time.timeScale;

            foreach (var b in Behaviours().Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            foreach (var b in Behaviours().Where(b => b.awoken && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started)) Send(b, "Update");

            foreach (var routine in routines.ToArray())
            {
                if (!routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (Time.now >= routine.at) Resume(routine);
            }
            foreach (var item in doomed.ToArray())
            {
                if (Time.now < item.at) continue;
                doomed.Remove(item);
                Remove(item.go);
            }
            Input.EndFrame();
        }

        /// <summary>
        /// What Application.Quit does: every live object is destroyed, with its OnDestroy.
        /// </summary>
        internal static void DestroyAll()
        {
            foreach (var go in objects.ToArray().Where(go => go.transform.parent == null)) Remove(go);
            doomed.Clear();
            routines.Clear();
        }

        internal static void Destroy(GameObject go, float t)
        {
            doomed.Add((go, Time.now + t));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        private static void Resume(Routine routine)
        {
            bool more;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            // WaitForSeconds is the only yield src/ uses; anything else waits for the next frame.
            routine.at = Time.now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 1e-9);
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToArray().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        private static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.destroyed = true;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Send(b, "OnDestroy");
            go.transform.parent = null;
            objects.Remove(go);
        }

        /// <summary>
        /// Calls the message if the script has it; an exception is logged and the loop goes on, as
        /// in Unity.
        /// </summary>
        private static void Send(MonoBehaviour b, string message)
        {
            var method = b.GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null) return;
            try
            {
                method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }
    }
}
