// Stand-in for the Unity engine: the host's frame loop and the life cycle of the scripts (not a Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class FrameLoop
    {
        /// <summary>
        /// Every frame advances the clock by exactly this step, unlike Unity, whose deltaTime is
        /// measured from real frame times.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> _destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> _coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        static string _clicked;

        /// <summary>
        /// Destroys everything, clears the clock and points persistentDataPath (and so PlayerPrefs) at dataPath.
        /// </summary>
        public static void Reset(string dataPath = null)
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            _destroys.Clear();
            _coroutines.Clear();
            Time.Reset();
            Random.Reset();
            Resources.Reset();
            Application.persistentDataPath = dataPath ?? Application.defaultDataPath;
            PlayerPrefs.Reset();
            AudioListener.volume = 1f;
            StandIns.Reset();
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            var running = _coroutines.ToArray();
            StartPending();
            foreach (var b in Live())
            {
                Call(b, "Update");
            }
            foreach (var c in running)
            {
                Step(c.Key, c.Value);
            }
            foreach (var b in Live())
            {
                Call(b, "LateUpdate");
            }
            foreach (var b in Live())
            {
                Call(b, "OnGUI");
            }
            foreach (var d in _destroys.ToArray())
            {
                if (d.Value <= Time.time)
                {
                    _destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            }
        }

        public static void Pause(bool pause)
        {
            foreach (var b in Live())
            {
                Call(b, "OnApplicationPause", pause);
            }
        }

        /// <summary>
        /// Runs one IMGUI pass in which GUI.Button with this label reports a click; true if one did.
        /// </summary>
        public static bool ClickButton(string label)
        {
            _clicked = label;
            foreach (var b in Live())
            {
                Call(b, "OnGUI");
            }
            bool clicked = _clicked == null;
            _clicked = null;
            return clicked;
        }

        internal static bool ConsumeClick(string label)
        {
            if (_clicked != null && _clicked == label)
            {
                _clicked = null;
                return true;
            }
            return false;
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            var all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
            return all.Where(b => b && b.enabled && b.gameObject.activeInHierarchy);
        }

        static void StartPending()
        {
            MonoBehaviour[] pending;
            while ((pending = Live().Where(b => !b.started).ToArray()).Length > 0)
            {
                foreach (var b in pending)
                {
                    if (!b || !b.enabled || !b.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine)
                    {
                        _coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(b, routine));
                        Step(b, routine);
                    }
                }
            }
        }

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            var entry = new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine);
            if (!owner || !owner.gameObject.activeInHierarchy)
            {
                _coroutines.Remove(entry);
                return;
            }
            // Only a yielded WWW is waited for. Any other value, including WaitForSeconds or a
            // nested IEnumerator, resumes the routine on the next frame, unlike Unity, which waits
            // out the time or runs the nested routine first.
            if (routine.Current is WWW www)
            {
                www.Wait();
            }
            if (!routine.MoveNext())
            {
                _coroutines.Remove(entry);
            }
        }

        internal static Type FindType(string name)
        {
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            return assemblies.Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null)
                ?? assemblies.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name && typeof(Object).IsAssignableFrom(t));
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!_methods.TryGetValue(key, out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                _methods[key] = method;
            }
            return method;
        }

        internal static object Call(Component c, string name, object arg = null)
        {
            var method = Method(c.GetType(), name);
            if (method == null)
            {
                return null;
            }
            var parameters = method.GetParameters();
            if (parameters.Length == 1 && arg is string text && parameters[0].ParameterType != typeof(string))
            {
                arg = Convert.ChangeType(text, parameters[0].ParameterType, CultureInfo.InvariantCulture);
            }
            try
            {
                return method.Invoke(c, parameters.Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                // Exceptions thrown by a script escape the frame here, unlike Unity, which logs
                // them and goes on calling the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Sends a message to every component of the object, as SendMessage does; the count of receivers.
        /// </summary>
        public static int SendMessage(GameObject go, string name, object arg = null)
        {
            int received = 0;
            foreach (var c in go.components.ToArray())
            {
                if (c && Method(c.GetType(), name) != null)
                {
                    Call(c, name, arg);
                    received++;
                }
            }
            // A message that no component receives simply gives 0, unlike Unity's default
            // SendMessage, which logs an error when nothing receives it.
            return received;
        }

        /// <summary>
        /// Every live object, in the order they were created.
        /// </summary>
        public static GameObject[] AllObjects()
        {
            return objects.Where(g => g).ToArray();
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToArray())
            {
                foreach (var g in Hierarchy(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        internal static void Added(Component c)
        {
            if (c.gameObject.activeInHierarchy)
            {
                Wake(c);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (now == was)
            {
                return;
            }
            foreach (var g in Hierarchy(go).ToArray())
            {
                if (now && !g.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in g.components.ToArray())
                {
                    if (now)
                    {
                        Wake(c);
                    }
                    else
                    {
                        Refresh(c as Behaviour);
                    }
                }
            }
        }

        static void Wake(Component c)
        {
            if (!c.awoken && c.gameObject.activeInHierarchy)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            Refresh(c as Behaviour);
        }

        internal static void Refresh(Behaviour b)
        {
            if (b == null || !b.awoken || b.destroyed)
            {
                return;
            }
            bool on = b.enabled && b.gameObject.activeInHierarchy;
            if (on != b.enabledCalled)
            {
                b.enabledCalled = on;
                Call(b, on ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float seconds)
        {
            _destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds));
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                var all = Hierarchy(go).ToArray();
                var components = all.SelectMany(g => g.components).ToArray();
                foreach (var b in components.OfType<Behaviour>().Where(b => b.enabledCalled))
                {
                    b.enabledCalled = false;
                    Call(b, "OnDisable");
                }
                foreach (var c in components.Where(c => c.awoken))
                {
                    Call(c, "OnDestroy");
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                foreach (var g in all)
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    objects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.enabledCalled)
                {
                    Call(b, "OnDisable");
                }
                if (c.awoken)
                {
                    Call(c, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        internal static Object Clone(Object original)
        {
            if (original is GameObject go)
            {
                var map = new Dictionary<Object, Object>();
                var root = CloneTree(go, map);
                foreach (var pair in map)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
                // The copy is always made active, unlike Unity's Instantiate, which keeps the
                // active state of the original.
                root.SetActive(true);
                return root;
            }
            var c = (Component)original;
            var clone = (GameObject)Clone(c.gameObject);
            return clone.components[c.gameObject.components.IndexOf(c)];
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, Transform parent = null)
        {
            // The root copy keeps the original's name, where Unity appends (Clone) to it.
            var clone = new GameObject(original.name);
            clone.tag = original.tag;
            clone.activeSelfValue = parent != null && original.activeSelfValue;
            if (parent != null)
            {
                clone.transform.parent = parent;
            }
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = clone;
                clone.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
            {
                CloneTree(child.gameObject, map, clone.transform);
            }
            return clone;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is GameObject)
            {
                return;
            }
            for (var t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly;
                    if (serialized && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            // Lists and other objects that are not arrays or engine objects stay shared between
            // original and copy, unlike Unity, which copies serialized lists and classes.
            return value;
        }
    }
}
