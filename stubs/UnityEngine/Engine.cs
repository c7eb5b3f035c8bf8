// The engine's part of a Unity player, as a plain stand-in: scenes registered by build index, the
// frame loop (Awake, Start, Update, Invoke and coroutines), the mouse, and a console line for each
// thing that a player would see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by this fixed 0.02 s, unlike Unity, where frame length varies.
        /// Since 0.02f is slightly below 0.02, due times of coroutines are compared with a 1e-6
        /// slack.
        /// </summary>
        public const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int activeScene;
        internal static int pendingScene = -1;
        internal static bool fire;
        internal static Vector3 mouse;
        static double now;
        static bool building;
        static GameObject hovered;

        public static void Register(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        public static void Log(string line)
        {
            if (!building)
            {
                Console.WriteLine(line);
            }
        }

        /// <summary>
        /// A fresh player: every object goes, those kept across loads too, then scene buildIndex loads.
        /// </summary>
        public static void Start(int buildIndex)
        {
            foreach (GameObject obj in objects)
            {
                obj.persistent = false;
            }
            now = 0;
            pendingScene = -1;
            Screen.Reset();
            Load(buildIndex);
        }

        public static void Load(int buildIndex)
        {
            foreach (GameObject obj in objects.Where(o => !o.persistent).ToList())
            {
                obj.destroyed = true;
                obj.components.ForEach(c => c.destroyed = true);
                objects.Remove(obj);
            }
            routines.RemoveAll(r => !r.owner);
            hovered = null;
            int first = objects.Count;
            activeScene = buildIndex;
            building = true;
            scenes[buildIndex]();
            building = false;
            Log("Scene " + buildIndex + " loaded");
            foreach (GameObject obj in objects.Skip(first).Where(o => o.activeSelf).ToList())
            {
                obj.components.OfType<MonoBehaviour>().ToList().ForEach(Awake);
            }
        }

        /// <summary>
        /// Keeps a built object out of the scene, as an asset that Instantiate copies.
        /// </summary>
        public static void Prefab(GameObject obj)
        {
            objects.Remove(obj);
        }

        public static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        public static void Frame()
        {
            Run(null);
        }

        /// <summary>
        /// The mouse is pressed over point: Fire1 is down for one frame, and the object there gets
        /// OnMouseDown and OnPointerDown.
        /// </summary>
        public static void Press(Vector3 point)
        {
            Run(point);
        }

        static void Run(Vector3? press)
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in fresh.Where(b => b.gameObject.activeSelf))
                {
                    Awake(behaviour);
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            if (press.HasValue)
            {
                mouse = press.Value;
                fire = true;
                foreach (Component component in At(mouse)?.components.ToList() ?? new List<Component>())
                {
                    Send(component, "OnMouseDown");
                    Guard(() => (component as IPointerDownHandler)?.OnPointerDown(new PointerEventData()));
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.gameObject.activeSelf)
                {
                    Send(behaviour, "Update");
                }
            }
            now += Step;
            foreach (var due in routines.Where(r => r.due <= now + 1e-6).ToList())
            {
                routines.Remove(due);
                Resume(due.owner, due.routine);
            }
            fire = false;
            Screen.Apply();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        /// <summary>
        /// The pointer moves onto point, or off everything when point is null.
        /// </summary>
        public static void Point(Vector3? point)
        {
            GameObject target = point.HasValue ? At(point.Value) : null;
            if (target != hovered)
            {
                foreach (IPointerExitHandler handler in hovered?.components.OfType<IPointerExitHandler>() ?? new IPointerExitHandler[0])
                {
                    Guard(() => handler.OnPointerExit(new PointerEventData()));
                }
                hovered = target;
                foreach (IPointerEnterHandler handler in target?.components.OfType<IPointerEnterHandler>() ?? new IPointerEnterHandler[0])
                {
                    Guard(() => handler.OnPointerEnter(new PointerEventData()));
                }
            }
        }

        static GameObject At(Vector3 point) => Physics2D.GetRayIntersection(new Ray(point), 0, ~0).collider?.gameObject;

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        // Messages are found by name, private ones too, as Unity does.
        internal static void Send(Component target, string message)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null)
            {
                Guard(() => method.Invoke(target, null));
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            bool more = false;
            Guard(() => more = routine.MoveNext());
            if (more)
            {
                // Only WaitForSeconds delays a routine here. Any other yielded value, whether
                // null, another wait type or a nested routine, resumes it on the next frame,
                // whereas Unity honours each wait type.
                routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = (e as TargetInvocationException)?.InnerException ?? e;
                Log(cause.GetType().Name + ": " + cause.Message);
            }
        }
    }
}
