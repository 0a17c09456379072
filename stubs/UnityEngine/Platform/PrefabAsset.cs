// Stand-in for Unity's prefab assets (the project's prefabs are missing): each prefab a job loads ships in its plainest
// form as src/Assets/Resources/<path>.prefab, a small XML file that Resources reads into an asset GameObject:
//   <GameObject>                            the root, named after the file; a child is <GameObject name="..."> (active="false": hidden)
//     <RectTransform/>                      a component by its type's name (its full name where two types share one)
//     <TextInput Panel="." />               inspector fields: plain values (a vector as "x,y,z"); for a GameObject or a
//   </GameObject>                           component the path of a child from the prefab's root ("." the root) and that
//                                           child's component; for other assets (materials...) their Resources path;
//                                           for an event the listener the inspector sets: onClick="Close CCChildOrderMgr.DoClose",
//                                           the child's path, its component and the method (and the argument the
//                                           inspector gives it, if any: onClick="Two SashTypeManager.SetSashGlassCount 2")
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    internal static class PrefabAsset
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static GameObject Read(string file, string name)
        {
            List<KeyValuePair<Component, XElement>> components = new List<KeyValuePair<Component, XElement>>();
            GameObject root = Build(XElement.Load(file), name, null, components);
            foreach (KeyValuePair<Component, XElement> pair in components)
                foreach (XAttribute field in pair.Value.Attributes())
                    SetField(root, pair.Key, field.Name.LocalName, field.Value);
            return root;
        }

        static GameObject Build(XElement node, string name, Transform parent, List<KeyValuePair<Component, XElement>> components)
        {
            GameObject go = new GameObject(name, true);
            go.m_ActiveSelf = (string)node.Attribute("active") != "false";
            if ((object)parent != null) go.transform.SetParent(parent, false);
            foreach (XElement child in node.Elements())
            {
                if (child.Name.LocalName == "GameObject") Build(child, (string)child.Attribute("name"), go.transform, components);
                else components.Add(new KeyValuePair<Component, XElement>(go.AddComponent(FindType(child.Name.LocalName)), child));
            }
            return go;
        }

        /// <summary>A serialized field of that name, else a settable property (an engine component's inspector value).</summary>
        static void SetField(GameObject root, Component c, string name, string text)
        {
            foreach (FieldInfo f in SerializationRules.SerializedFields(c.GetType()))
            {
                if (f.Name != name) continue;
                f.SetValue(c, Value(root, text, f.FieldType));
                return;
            }
            PropertyInfo p = c.GetType().GetProperty(name);
            if (p != null && typeof(Events.UnityEventBase).IsAssignableFrom(p.PropertyType))
            {
                string[] call = text.Split(' ');
                int dot = call[1].LastIndexOf('.');
                Object target = (Object)Value(root, call[0], FindType(call[1].Substring(0, dot)));
                ((Events.UnityEventBase)p.GetValue(c)).persistentCalls.Add(new KeyValuePair<Object, string>(target, call[1].Substring(dot + 1) + (call.Length > 2 ? " " + call[2] : "")));
                return;
            }
            if (p == null || !p.CanWrite) throw new Exception("Prefab " + root.name + ": " + c.GetType().Name + " has no field " + name);
            p.SetValue(c, Value(root, text, p.PropertyType));
        }

        static object Value(GameObject root, string text, Type type)
        {
            if (type == typeof(Vector3))
            {
                string[] xyz = text.Split(',');
                return new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture),
                    float.Parse(xyz[2], CultureInfo.InvariantCulture));
            }
            if (!typeof(Object).IsAssignableFrom(type))
                return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return Resources.Load(text, type);
            Transform t = root.transform.Find(text);
            if ((object)t == null) throw new Exception("Prefab " + root.name + " has no child " + text);
            return type == typeof(GameObject) ? t.gameObject : t.GetComponent(type);
        }

        /// <summary>
        /// The component type of that name (or full name) among the loaded assemblies and, if none has it, the assemblies they
        /// reference (an assembly loads when its code first runs).
        /// </summary>
        static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            found = Search(name);
            for (int loaded = 0; found == null && loaded != AppDomain.CurrentDomain.GetAssemblies().Length; found = Search(name))
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                loaded = assemblies.Length;
                foreach (Assembly assembly in assemblies)
                    foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                        try { Assembly.Load(reference); }
                        catch (System.IO.FileNotFoundException) { }
            }
            if (found == null) throw new Exception("Prefab component " + name + " is no component type");
            s_Types[name] = found;
            return found;
        }

        static Type Search(string name)
        {
            Type found = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic) continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || (t.Name != name && t.FullName != name) || !typeof(Component).IsAssignableFrom(t)) continue;
                    if (found != null) throw new Exception("Prefab component " + name + " is both " + found.FullName + " and " + t.FullName);
                    found = t;
                }
            }
            return found;
        }
    }
}
