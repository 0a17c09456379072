// Stand-in for UnityEngine's native object registry and script messages (the engine can't be had here):
// adding components, Awake/OnEnable/OnDisable/OnDestroy by reflection, destruction, Find, SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Register(GameObject go)
        {
            s_GameObjects.Add(go);
        }

        internal static List<GameObject> LiveGameObjects()
        {
            List<GameObject> list = new List<GameObject>(s_GameObjects.Count);
            foreach (GameObject go in s_GameObjects)
                if (!go.m_Destroyed) list.Add(go);
            return list;
        }

        internal static void Clear()
        {
            s_GameObjects.Clear();
            s_Behaviours.Clear();
        }

        internal static List<Object> FindObjects(Type type, bool includeInactive)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in LiveGameObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { result.Add(go); continue; }
                foreach (Component c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
            }
            return result;
        }

        internal static bool TypeNameMatches(Type t, string name)
        {
            return t.Name == name || t.FullName == name;
        }

        // ---- roots order ----

        internal static int RootIndex(GameObject go)
        {
            int handle = go.scene.handle;
            int i = 0;
            foreach (GameObject g in s_GameObjects)
            {
                if (g.m_Destroyed || (object)g.m_Transform.m_Parent != null || g.m_SceneHandle != handle) continue;
                if (ReferenceEquals(g, go)) return i;
                i++;
            }
            return 0;
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            int handle = go.scene.handle;
            s_GameObjects.Remove(go);
            int i = 0;
            for (int k = 0; k < s_GameObjects.Count; k++)
            {
                GameObject g = s_GameObjects[k];
                if (g.m_Destroyed || (object)g.m_Transform.m_Parent != null || g.m_SceneHandle != handle) continue;
                if (i == index) { s_GameObjects.Insert(k, go); return; }
                i++;
            }
            s_GameObjects.Add(go);
        }

        // ---- components ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null) throw new ArgumentNullException("componentType");
            if (go.m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type '" + type.Name + "'");
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(go.m_Transform)) return go.m_Transform;
                return ReplaceTransform(go, type);
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                Component existing = go.GetComponent(type);
                if ((object)existing != null)
                {
                    Debug.LogWarning("The component " + type.Name + " can't be added because " + go.name + " already contains the same component.");
                    return null;
                }
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type r in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (r != null && (object)go.GetComponent(r) == null && !r.IsAbstract) AddComponent(go, r);
            }
            Component c = CreateComponent(go, type);
            if (c is MonoBehaviour mb && go.activeInHierarchy) Activate(mb);
            return c;
        }

        /// <summary>Creates and attaches a component without running its messages.</summary>
        internal static Component CreateComponent(GameObject go, Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            return c;
        }

        /// <summary>A GameObject that gets a RectTransform uses it as its transform.</summary>
        internal static Transform ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.m_Transform;
            Transform t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = go;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            t.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null)
            {
                int i = old.m_Parent.m_Children.IndexOf(old);
                old.m_Parent.m_Children[i] = t;
            }
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = t;
                t.m_Children.Add(child);
            }
            old.m_Children.Clear();
            old.m_Parent = null;
            old.m_Destroyed = true;
            go.m_Components[go.m_Components.IndexOf(old)] = t;
            go.m_Transform = t;
            return t;
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue(key, out MethodInfo cached)) return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    if (m.GetParameters().Length != argCount) continue;
                    found = m;
                    break;
                }
                if (found != null) break;
            }
            lock (s_Methods) s_Methods[key] = found;
            return found;
        }

        /// <summary>Calls a script message (Awake, Start, Update...) if the script has it; an exception is logged and swallowed.</summary>
        internal static bool Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            if (m == null) return false;
            Invoke(mb, m, null);
            return true;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            object result = null;
            try
            {
                result = m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, mb);
                return null;
            }
            catch (Exception e)
            {
                Debug.LogException(e, mb);
                return null;
            }
            // Any message method that returns an IEnumerator is started as a coroutine here, Awake
            // included, whereas Unity does not run Awake as a coroutine.
            if (result is IEnumerator routine && Object.IsAlive(mb) && mb.gameObject.activeInHierarchy)
                EngineLoop.StartCoroutine(mb, routine, m.Name);
            return result;
        }

        internal static bool SendMessageTo(GameObject go, string methodName, object value)
        {
            if (go.m_Destroyed || !go.activeInHierarchy) return false;
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.m_Destroyed) continue;
                MethodInfo m = null;
                object[] args = null;
                if (value != null)
                {
                    m = FindMethod(mb.GetType(), methodName, 1);
                    if (m != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)) m = null;
                    if (m != null) args = new[] { value };
                    else m = FindMethod(mb.GetType(), methodName, 0);
                }
                else
                {
                    m = FindMethod(mb.GetType(), methodName, 0);
                    if (m == null)
                    {
                        m = FindMethod(mb.GetType(), methodName, 1);
                        if (m != null)
                        {
                            Type p = m.GetParameters()[0].ParameterType;
                            args = new[] { p.IsValueType ? Activator.CreateInstance(p) : null };
                        }
                    }
                }
                if (m == null) continue;
                received = true;
                Invoke(mb, m, args);
            }
            return received;
        }

        // ---- activation ----

        /// <summary>Awake (once) then OnEnable (when enabled), as a script becomes active.</summary>
        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                Call(mb, "Awake");
                if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
            }
            if (mb.m_Enabled && !mb.m_EnableCalled)
            {
                mb.m_EnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (mb.m_EnableCalled)
            {
                mb.m_EnableCalled = false;
                Call(mb, "OnDisable");
            }
        }

        internal static void HierarchyActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !(c is MonoBehaviour mb)) continue;
                if (active)
                {
                    if (!go.activeInHierarchy) return;
                    Activate(mb);
                }
                else
                {
                    Deactivate(mb);
                    EngineLoop.StopCoroutines(mb, x => true);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                GameObject cg = child.gameObject;
                if (cg.m_ActiveSelf && !cg.m_Destroyed) HierarchyActivationChanged(cg, active);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if ((object)mb == null || mb.m_Destroyed || (object)mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
            if (b.m_Enabled) Activate(mb);
            else Deactivate(mb);
        }

        // ---- destruction ----

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) DisableTree(go);
                if ((object)go.m_Transform.m_Parent != null)
                {
                    go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                    go.m_SceneHandle = go.scene.handle;
                    go.m_Transform.m_Parent = null;
                }
                DestroyTree(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (obj is Component c)
            {
                if (c is MonoBehaviour mb) DestroyBehaviour(mb);
                else c.m_Destroyed = true;
                if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void DisableTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) Deactivate(mb);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) DisableTree(child.gameObject);
        }

        static void DestroyTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb) DestroyBehaviour(mb);
                else c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
            s_GameObjects.Remove(go);
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            Deactivate(mb);
            EngineLoop.StopCoroutines(mb, x => true);
            EngineLoop.CancelInvoke(mb);
            if (mb.m_Awoken) Call(mb, "OnDestroy");
            mb.m_Destroyed = true;
            s_Behaviours.Remove(mb);
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException() { }
        public MissingReferenceException(string message) : base(message) { }
    }
}
