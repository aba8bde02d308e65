// Stand-in for the game engine (Unity): the object lifecycle, coroutines and the frame loop that
// the engine runs. EngineHost is its public face for the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static int s_frame;

        private static int s_buildDepth;
        private static readonly List<GameObject> s_built = new List<GameObject>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_destroyQueue = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(GameObject go)
        {
            s_roots.Add(go);
            if (s_buildDepth > 0)
            {
                // Unlike Unity, where AddComponent runs Awake at once, an object made inside Build
                // stays pending, and so reports inactive, until the outermost Build returns.
                go.m_pending = true;
                s_built.Add(go);
            }
        }

        /// <summary>
        /// Runs p_build with every object it makes held asleep, then wakes them together, so Awake
        /// sees the fields the builder set.
        /// </summary>
        internal static void Build(Action build)
        {
            s_buildDepth++;
            try
            {
                build();
            }
            finally
            {
                s_buildDepth--;
            }
            if (s_buildDepth == 0)
            {
                List<GameObject> built = new List<GameObject>(s_built);
                s_built.Clear();
                foreach (GameObject go in built)
                {
                    go.m_pending = false;
                }
                foreach (GameObject go in built)
                {
                    Transform parent = go.transform.parent;
                    bool parentBuiltToo = parent != null && built.Contains(parent.gameObject);
                    if (!parentBuiltToo && go.activeInHierarchy)
                    {
                        HierarchyChanged(go, true);
                    }
                }
            }
        }

        internal static GameObject MakePrefab(string name, Action<GameObject> build, Type[] rootTypes)
        {
            GameObject prefab = null;
            Build(() =>
            {
                prefab = new GameObject(name, rootTypes);
                prefab.m_isPrefab = true;
                prefab.m_builder = build;
                s_roots.Remove(prefab);
                build(prefab);
            });
            return prefab;
        }

        /// <summary>
        /// Runs the original's builder again under a new root, which wakes once complete.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation, bool worldSpace) where T : Object
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            GameObject sourceRoot = source;
            List<int> path = new List<int>();
            // Unlike Unity, which copies an object's current state, the copy is rebuilt by running
            // the prefab root's builder again. Changes made to the original after its build are
            // not carried over, and only objects made through EngineHost.Prefab can be copied.
            while (sourceRoot.m_builder == null && sourceRoot.transform.parent != null)
            {
                path.Insert(0, sourceRoot.transform.parent.m_children.IndexOf(sourceRoot.transform));
                sourceRoot = sourceRoot.transform.parent.gameObject;
            }
            if (sourceRoot.m_builder == null)
            {
                throw new InvalidOperationException("Only objects made by EngineHost.Prefab can be instantiated: " + source.name);
            }

            GameObject copy = null;
            Build(() =>
            {
                copy = new GameObject(sourceRoot.name, sourceRoot.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
                copy.m_builder = sourceRoot.m_builder;
                copy.m_builder(copy);
                copy.name = sourceRoot.name + "(Clone)";
                if (parent != null)
                {
                    copy.transform.SetParent(parent, worldSpace);
                }
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation.Value;
                }
            });

            // For a child of a prefab, the whole root is rebuilt, renamed with (Clone) and placed,
            // and the matching child is returned; Unity copies only that child's own subtree.
            GameObject target = copy;
            foreach (int index in path)
            {
                target = target.transform.m_children[index].gameObject;
            }
            if (original is Component component)
            {
                int rank = Array.IndexOf(source.GetComponents<Component>(), component);
                return (T)(Object)target.GetComponents<Component>()[rank];
            }
            return (T)(Object)target;
        }

        internal static void ComponentAdded(Component component)
        {
            if (component is MonoBehaviour behaviour && component.gameObject.activeInHierarchy)
            {
                Activate(behaviour);
            }
        }

        internal static void HierarchyChanged(GameObject go, bool active)
        {
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_destroyed)
                {
                    if (active && go.activeInHierarchy)
                    {
                        Activate(behaviour);
                    }
                    else if (!active)
                    {
                        Deactivate(behaviour);
                    }
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (child.gameObject.activeSelf && (!active || go.activeInHierarchy))
                {
                    HierarchyChanged(child.gameObject, active);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour behaviour)
        {
            if (!behaviour.gameObject.activeInHierarchy || !behaviour.m_awoken)
            {
                return;
            }
            if (behaviour.enabled && !behaviour.m_onEnableCalled)
            {
                behaviour.m_onEnableCalled = true;
                Send(behaviour, "OnEnable");
            }
            else if (!behaviour.enabled && behaviour.m_onEnableCalled)
            {
                behaviour.m_onEnableCalled = false;
                Send(behaviour, "OnDisable");
            }
        }

        private static void Activate(MonoBehaviour behaviour)
        {
            if (!behaviour.m_awoken)
            {
                behaviour.m_awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.m_onEnableCalled && !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.m_onEnableCalled = true;
                Send(behaviour, "OnEnable");
            }
        }

        private static void Deactivate(MonoBehaviour behaviour)
        {
            if (behaviour.m_onEnableCalled)
            {
                behaviour.m_onEnableCalled = false;
                Send(behaviour, "OnDisable");
            }
            behaviour.StopAllCoroutines();
        }

        /// <summary>
        /// Calls the named method of the script, whatever its access; an exception is logged and
        /// the frame goes on, as in the engine.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string method, object argument = null)
        {
            Type type = behaviour.GetType();
            if (!s_methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == method && candidate.GetParameters().Length <= 1)
                        {
                            info = candidate;
                            break;
                        }
                    }
                }
                s_methods[(type, method)] = info;
            }
            if (info == null)
            {
                return;
            }
            try
            {
                info.Invoke(behaviour, info.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            owner.m_coroutines.Add(coroutine);
            s_coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            while (!coroutine.m_done)
            {
                if (coroutine.m_stack.Count == 0)
                {
                    coroutine.m_done = true;
                    coroutine.m_owner.m_coroutines.Remove(coroutine);
                    return;
                }
                IEnumerator top = coroutine.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    coroutine.m_stack.Clear();
                    continue;
                }
                if (!moved)
                {
                    coroutine.m_stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    coroutine.m_stack.Push(nested);
                    continue;
                }
                coroutine.m_waitFor = current;
                coroutine.m_frame = s_frame;
                if (current is WaitForSeconds wait)
                {
                    coroutine.m_resumeTime = Time.time + wait.m_seconds;
                }
                return;
            }
        }

        private static bool IsDue(Coroutine coroutine, bool endOfFrame)
        {
            switch (coroutine.m_waitFor)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds _:
                    return !endOfFrame && Time.time >= coroutine.m_resumeTime;
                case Coroutine other:
                    return !endOfFrame && other.m_done;
                default:
                    return !endOfFrame && s_frame > coroutine.m_frame;
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (!coroutine.m_done && IsDue(coroutine, endOfFrame))
                {
                    Step(coroutine);
                }
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        internal static List<T> FindAll<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject root in s_roots.ToArray())
            {
                found.AddRange(root.GetComponentsInChildren<T>());
            }
            return found;
        }

        /// <summary>
        /// Physics, then Start and Update, then coroutines, then the end of the frame, the destroys
        /// that are due and a scene asked for, which starts before it is shown.
        /// </summary>
        internal static void Frame(float step)
        {
            s_frame++;
            Time.Advance(step);
            Input.BeginFrame();
            Physics2D.Step(Time.deltaTime);

            List<MonoBehaviour> behaviours = StartNew();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.m_started && behaviour.isActiveAndEnabled)
                {
                    // Only Update is sent here; Unity also sends LateUpdate after Update in each
                    // frame.
                    Send(behaviour, "Update");
                }
            }
            ResumeCoroutines(false);
            ResumeCoroutines(true);

            foreach (KeyValuePair<Object, float> entry in s_destroyQueue.ToArray())
            {
                if (Time.time >= entry.Value)
                {
                    s_destroyQueue.Remove(entry);
                    DestroyNow(entry.Key);
                }
            }
            if (SceneManagement.SceneManager.LoadPendingScene())
            {
                StartNew();
            }
        }

        /// <summary>
        /// Starts every active behaviour not yet started, again and again until those that the
        /// starts made have started too; returns all behaviours.
        /// </summary>
        private static List<MonoBehaviour> StartNew()
        {
            List<MonoBehaviour> behaviours;
            bool started;
            do
            {
                started = false;
                behaviours = FindAll<MonoBehaviour>();
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (!behaviour.m_started && behaviour.isActiveAndEnabled)
                    {
                        behaviour.m_started = true;
                        started = true;
                        Send(behaviour, "Start");
                    }
                }
            }
            while (started);
            return behaviours;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj != null)
            {
                s_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    HierarchyChanged(go, false);
                }
                MarkDestroyed(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.m_children.Remove(go.transform);
                }
                s_roots.Remove(go);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour)
                {
                    Deactivate(behaviour);
                    if (behaviour.m_awoken)
                    {
                        Send(behaviour, "OnDestroy");
                    }
                }
                // A Transform is removed here like any other component; Unity refuses to destroy a
                // Transform and logs an error.
                component.gameObject.m_components.Remove(component);
                component.m_destroyed = true;
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Component component in go.m_components.ToArray())
            {
                if (component is MonoBehaviour behaviour && behaviour.m_awoken)
                {
                    Send(behaviour, "OnDestroy");
                }
                component.m_destroyed = true;
                if (component is MonoBehaviour stopped)
                {
                    stopped.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
            go.m_destroyed = true;
        }

        /// <summary>
        /// Destroys every object and forgets all state, for a new start in the same process.
        /// </summary>
        internal static void Reset()
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                MarkDestroyed(root);
            }
            s_roots.Clear();
            s_built.Clear();
            s_buildDepth = 0;
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            s_frame = 0;
        }
    }
}
