// Stand-in for Unity's assets: Resources.Load (prefabs from the plain JSON files under Resources/, text
// assets from .json/.txt files, fonts from .ttf placeholders), TextAsset, and Instantiate's copy of a whole hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object asset;
            if (!s_Cache.TryGetValue(path, out asset))
            {
                // Only these four extensions are tried, in this order, so a .prefab wins over a
                // .json of the same name. Unity loads any imported asset under Resources, whatever
                // its extension.
                if (File.Exists(file + ".prefab"))
                {
                    asset = PrefabLoader.Load(File.ReadAllText(file + ".prefab"), Path.GetFileName(path));
                }
                else if (File.Exists(file + ".json"))
                {
                    asset = new TextAsset(File.ReadAllText(file + ".json"));
                }
                else if (File.Exists(file + ".txt"))
                {
                    asset = new TextAsset(File.ReadAllText(file + ".txt"));
                }
                else if (File.Exists(file + ".ttf"))
                {
                    // The .ttf contents are never read: the Font is made without them, unlike
                    // Unity, which loads the imported font data.
                    asset = new Font();
                }
                if (asset != null)
                {
                    asset.name = Path.GetFileName(path);
                    s_Cache[path] = asset;
                }
            }
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    /// <summary>Builds a prefab asset from its JSON description (see DESIGN.md, "Prefab files").</summary>
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static GameObject Load(string json, string defaultName)
        {
            JObject root = JObject.Parse(json);
            List<KeyValuePair<Component, JObject>> pending = new List<KeyValuePair<Component, JObject>>();
            GameObject go = Build(root, null, defaultName, pending);
            foreach (KeyValuePair<Component, JObject> p in pending)
            {
                foreach (JProperty prop in p.Value.Properties())
                {
                    if (prop.Name != "type")
                    {
                        SetMember(p.Key, prop.Name, prop.Value, go);
                    }
                }
            }
            return go;
        }

        static GameObject Build(JObject node, Transform parent, string defaultName, List<KeyValuePair<Component, JObject>> pending)
        {
            GameObject go = new GameObject((string)node["name"] ?? defaultName, (bool?)node["ui"] ?? false, true);
            go.m_Active = (bool?)node["active"] ?? true;
            Transform t = go.transform;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            if (node["position"] != null)
            {
                t.localPosition = (Vector3)Convert(node["position"], typeof(Vector3), go);
            }
            if (node["size"] != null && t is RectTransform rt)
            {
                rt.sizeDelta = (Vector2)Convert(node["size"], typeof(Vector2), go);
            }
            if (node["components"] is JArray comps)
            {
                foreach (JObject c in comps)
                {
                    pending.Add(new KeyValuePair<Component, JObject>(go.Attach(FindType((string)c["type"])), c));
                }
            }
            if (node["children"] is JArray children)
            {
                foreach (JObject c in children)
                {
                    Build(c, t, "GameObject", pending);
                }
            }
            return go;
        }

        static Type FindType(string name)
        {
            Type found;
            if (!s_Types.TryGetValue(name, out found))
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try
                    {
                        types = a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = Array.FindAll(e.Types, x => x != null);
                    }
                    foreach (Type t in types)
                    {
                        if (t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                        {
                            found = t;
                        }
                    }
                }
                if (found == null)
                {
                    throw new Exception("Prefab component type not found: " + name);
                }
                s_Types[name] = found;
            }
            return found;
        }

        static void SetMember(object target, string name, JToken value, GameObject root)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(name, flags);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    return;
                }
                PropertyInfo p = t.GetProperty(name, flags);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, root));
                    return;
                }
            }
            throw new Exception("Prefab member not found: " + target.GetType().Name + "." + name);
        }

        static GameObject Resolve(string path, GameObject root)
        {
            if (string.IsNullOrEmpty(path) || path == ".")
            {
                return root;
            }
            Transform t = root.transform.Find(path);
            if (t == null)
            {
                throw new Exception("Prefab path not found: " + path + " in " + root.name);
            }
            return t.gameObject;
        }

        static object Convert(JToken value, Type type, GameObject root)
        {
            if (value.Type == JTokenType.Null)
            {
                return null;
            }
            if (type == typeof(GameObject))
            {
                return Resolve((string)value, root);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return Resolve((string)value, root).GetComponent(type);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                float[] v = value.ToObject<float[]>();
                float Get(int i, float d) => i < v.Length ? v[i] : d;
                if (type == typeof(Vector2))
                {
                    return new Vector2(Get(0, 0f), Get(1, 0f));
                }
                return new Vector3(Get(0, 0f), Get(1, 0f), Get(2, 0f));
            }
            if (type == typeof(AnimationCurve))
            {
                List<Keyframe> keys = new List<Keyframe>();
                foreach (JToken k in (JArray)value)
                {
                    keys.Add(new Keyframe((float)k[0], (float)k[1]));
                }
                return new AnimationCurve(keys.ToArray());
            }
            if (type.IsArray)
            {
                JArray arr = (JArray)value;
                Array result = Array.CreateInstance(type.GetElementType(), arr.Count);
                for (int i = 0; i < arr.Count; i++)
                {
                    result.SetValue(Convert(arr[i], type.GetElementType(), root), i);
                }
                return result;
            }
            if (value is JObject obj && type.IsClass && type != typeof(string))
            {
                object instance = Cloner.New(type);
                foreach (JProperty prop in obj.Properties())
                {
                    SetMember(instance, prop.Name, prop.Value, root);
                }
                return instance;
            }
            return value.ToObject(type);
        }
    }

    /// <summary>Instantiate: copies a hierarchy, its components' serialized fields, and remaps inner references.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original is Component comp)
            {
                GameObject copy = (GameObject)Clone(comp.gameObject, parent);
                return copy.m_Components[comp.gameObject.m_Components.IndexOf(comp)];
            }
            if (!(original is GameObject src))
            {
                // Assets that are neither GameObjects nor components get a shallow copy, so their
                // reference-type fields stay shared with the original. Unity's Instantiate copies
                // serialized fields deeply.
                Object o = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                o.m_InstanceId = new Object().m_InstanceId;
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }
            Transform rt = root.transform;
            if (parent != null)
            {
                rt.m_Parent = parent;
                parent.m_Children.Add(rt);
            }
            Engine.ActivityChanged(root, false);
            return root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform, false);
            go.m_Active = src.m_Active;
            go.layer = src.layer;
            go.tag = src.tag;
            go.transform.CopyLocalFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null)
            {
                go.transform.m_Parent = parent;
                parent.m_Children.Add(go.transform);
            }
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = go.Attach(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.m_Children)
            {
                CopyTree(child.gameObject, go.transform, map, pairs);
            }
            return go;
        }

        internal static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        static bool IsEngine(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    // In game classes only public fields are copied. A private field marked
                    // [SerializeField] keeps the new component's own value, whereas Unity's
                    // Instantiate copies it.
                    if (!IsEngine(t) && !f.IsPublic)
                    {
                        continue;
                    }
                    bool skip;
                    object v = CopyValue(f.GetValue(from), map, out skip);
                    if (!skip)
                    {
                        f.SetValue(to, v);
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, out bool skip)
        {
            skip = false;
            // A null list, array or [Serializable] class field is copied as null. Unity's
            // serializer has no null for these and gives the copy an empty collection or a new
            // instance.
            if (value == null)
            {
                return null;
            }
            Type type = value.GetType();
            if (value is Object o)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (type.IsValueType || value is string)
            {
                return value;
            }
            if (value is Delegate)
            {
                skip = true;
                return null;
            }
            if (value is Array arr)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), map, out _), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, out _));
                }
                return copy;
            }
            if (type.IsSerializable || IsEngine(type))
            {
                // The copy keeps the value's runtime type. Unity, without [SerializeReference],
                // serializes by the field's declared type, so a subclass instance would come back
                // as the base class.
                object copy = New(type);
                CopyFields(value, copy, map);
                return copy;
            }
            skip = true;
            return null;
        }
    }
}
