// The stand-in engine's reader of the scene table: what Unity's scene and prefab files held, without art.
// Each entry is a scene (the first is scene 0), a Resources path or an asset-bundle path; its lines name
// the objects by path and the classes on each. The serialized fields that are still null are then filled as
// Unity fills them from a scene with blank art (see Fill).
//
//   # a comment
//   scene <name> | resource <path> | bundle <path>
//   [!]<object path>[: <Class>[(<field>=<value>,...)] ...]      ! = the object is stored inactive
// A value is an array's or list's length, a number or true/false for such a field, a text for a text field, a list of
// texts written a|b|c, three numbers "x y z" for a vector field (Euler angles for a rotation: a collider's size, a
// transform's scale or rotation), or the path of an object of the entry that an object field refers to (as the editor
// wired it), or none for an object field that the editor left empty (it stays null). A bundle's object whose class
// is art (AnimationClip, AudioClip, Texture) is that asset, blank.
// GameObject(layer=<name>) puts the object on that layer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal class SceneTable
    {
        private class Line
        {
            public string Path;
            public bool Inactive;
            public List<KeyValuePair<string, Dictionary<string, string>>> Classes = new List<KeyValuePair<string, Dictionary<string, string>>>();
        }

        private class Entry
        {
            public string Kind;
            public string Key;
            public List<Line> Lines = new List<Line>();
        }

        private readonly List<Entry> entries = new List<Entry>();
        private readonly Dictionary<string, List<GameObject>> assets = new Dictionary<string, List<GameObject>>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static SceneTable Load(string path)
        {
            SceneTable table = new SceneTable();
            Entry entry = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string text = raw.Split('#')[0].Trim();
                if (text.Length == 0)
                {
                    continue;
                }
                Match head = Regex.Match(text, @"^(scene|resource|bundle)\s+(\S+)$");
                if (head.Success)
                {
                    entry = new Entry { Kind = head.Groups[1].Value, Key = head.Groups[2].Value };
                    table.entries.Add(entry);
                    continue;
                }
                string[] parts = text.Split(new[] { ':' }, 2);
                Line line = new Line { Path = parts[0].Trim().TrimStart('!'), Inactive = parts[0].Trim().StartsWith("!") };
                if (parts.Length > 1)
                {
                    foreach (Match m in Regex.Matches(parts[1], @"([\w.]+)(?:\(([^)]*)\))?"))
                    {
                        Dictionary<string, string> lengths = m.Groups[2].Value.Split(',').Where(s => s.Contains("="))
                            .ToDictionary(s => s.Split('=')[0].Trim(), s => s.Split('=')[1].Trim());
                        line.Classes.Add(new KeyValuePair<string, Dictionary<string, string>>(m.Groups[1].Value, lengths));
                    }
                }
                entry.Lines.Add(line);
            }
            return table;
        }

        public string SceneName(int index)
        {
            return entries.Where(e => e.Kind == "scene").ElementAt(index).Key;
        }

        /// <summary>Builds a scene's objects; the caller wakes them.</summary>
        public List<GameObject> BuildScene(string name)
        {
            Entry entry = entries.FirstOrDefault(e => e.Kind == "scene" && e.Key == name);
            if (entry == null)
            {
                Debug.LogError("Scene '" + name + "' is not in the scene table");
                return new List<GameObject>();
            }
            return Build(entry);
        }

        /// <summary>The prefab a Resources path holds; a path the table does not name gives a blank one.</summary>
        public GameObject Resource(string path)
        {
            return Asset("resource", path, e => e.Key == path, path.Split('/').Last())[0];
        }

        /// <summary>The assets of a bundle, the main one first: the table's bundle whose path ends the url; else a blank one.</summary>
        public GameObject[] Bundle(string url)
        {
            url = url.Replace('\\', '/');
            string name = System.IO.Path.GetFileNameWithoutExtension(url);
            return Asset("bundle", url, e => url.EndsWith(e.Key), name).ToArray();
        }

        private List<GameObject> Asset(string kind, string key, Func<Entry, bool> matches, string blankName)
        {
            Entry entry = entries.Where(e => e.Kind == kind && matches(e)).OrderByDescending(e => e.Key.Length).FirstOrDefault();
            string cacheKey = kind + ":" + (entry == null ? key : entry.Key);
            List<GameObject> asset;
            if (!assets.TryGetValue(cacheKey, out asset))
            {
                bool wasBuildingAsset = Engine.buildingAsset;
                Engine.buildingAsset = true;
                try
                {
                    asset = entry == null ? new List<GameObject> { new GameObject(blankName) } : Build(entry);
                }
                finally
                {
                    Engine.buildingAsset = wasBuildingAsset;
                }
                assets[cacheKey] = asset;
            }
            return asset;
        }

        private List<GameObject> Build(Entry entry)
        {
            List<GameObject> roots = new List<GameObject>();
            Engine.Assemble(() =>
            {
                Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
                List<KeyValuePair<Component, Dictionary<string, string>>> built = new List<KeyValuePair<Component, Dictionary<string, string>>>();
                foreach (Line line in entry.Lines)
                {
                    GameObject go = Ensure(line.Path, byPath, roots);
                    if (line.Inactive)
                    {
                        go.SetActive(false);
                    }
                    foreach (KeyValuePair<string, Dictionary<string, string>> cls in line.Classes)
                    {
                        if (cls.Key == "GameObject")
                        {
                            go.layer = LayerMask.NameToLayer(cls.Value["layer"]);
                            continue;
                        }
                        Type type = ResolveType(cls.Key);
                        if (!typeof(Component).IsAssignableFrom(type))
                        {
                            go.artType = type;
                            continue;
                        }
                        Component component = type == typeof(Transform) ? go.transform : go.GetComponent(type) ?? go.AddComponent(type);
                        built.Add(new KeyValuePair<Component, Dictionary<string, string>>(component, cls.Value));
                    }
                }
                HashSet<Component> filled = new HashSet<Component>();
                for (int i = 0; i < built.Count; i++)
                {
                    if (filled.Add(built[i].Key))
                    {
                        Fill(built[i].Key, built[i].Value, byPath, roots, built);
                    }
                }
            });
            return roots;
        }

        private static GameObject Ensure(string path, Dictionary<string, GameObject> byPath, List<GameObject> roots)
        {
            GameObject go;
            if (byPath.TryGetValue(path, out go))
            {
                return go;
            }
            int slash = path.LastIndexOf('/');
            go = new GameObject(path.Substring(slash + 1));
            if (slash < 0)
            {
                roots.Add(go);
            }
            else
            {
                go.transform.SetParent(Ensure(path.Substring(0, slash), byPath, roots).transform, false);
            }
            byPath[path] = go;
            return go;
        }

        internal static Type ResolveType(string name)
        {
            lock (types)
            {
                Type type;
                if (!types.TryGetValue(name, out type))
                {
                    AssemblyLoadContext context = AssemblyLoadContext.GetLoadContext(typeof(Engine).Assembly);
                    IEnumerable<Type> all = new[] { typeof(Engine).Assembly, context.LoadFromAssemblyName(new AssemblyName("Assembly-CSharp")) }
                        .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
                        .Where(t => typeof(Component).IsAssignableFrom(t) || (t.Assembly == typeof(Engine).Assembly && typeof(Object).IsAssignableFrom(t) && t != typeof(GameObject)));
                    type = all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name);
                    if (type == null)
                    {
                        throw new InvalidDataException("Scene table: no component or art class " + name);
                    }
                    types[name] = type;
                }
                return type;
            }
        }

        /// <summary>The fields Unity serializes: public and not [NonSerialized], or [SerializeField]; an engine component's public fields.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (field.IsPublic && !field.IsNotSerialized) || field.IsDefined(typeof(SerializeField), true);
                    if (serialized && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        yield return field;
                    }
                }
            }
            if (type.Assembly == typeof(Object).Assembly)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    yield return field;
                }
            }
        }

        /// <summary>
        /// Fills what a scene with blank art leaves in a component's serialized fields. First the table's values:
        /// an array's length, a number or flag, a text, or a referred object by path. An object field that is still null then
        /// gets, in this order: a descendant named after the field; the component's own object or an ancestor
        /// that carries the class; the one object of a manager class (a class with a static Instance); else a
        /// blank child named after the field, carrying that component (a blank asset for art types). The
        /// elements of an object array or list are named field_0, field_1, ... Strings, arrays and lists are never
        /// null, as in Unity. A [HideInInspector] field was never wired in the editor: it is left as it is, but for an
        /// array of objects, which Unity still serializes, empty.
        /// </summary>
        private static void Fill(Component component, Dictionary<string, string> values, Dictionary<string, GameObject> byPath, List<GameObject> roots, List<KeyValuePair<Component, Dictionary<string, string>>> built)
        {
            foreach (FieldInfo field in SerializedFields(component.GetType()).Where(f => f.IsDefined(typeof(HideInInspector), true) && f.FieldType.IsArray
                && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()) && f.GetValue(component) == null))
            {
                field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
            }
            foreach (FieldInfo field in SerializedFields(component.GetType()).Where(f => !f.IsDefined(typeof(HideInInspector), true)))
            {
                Type type = field.FieldType;
                object value = field.GetValue(component);
                string given;
                values.TryGetValue(field.Name, out given);
                if (given == "none")
                {
                    continue;
                }
                if (given != null && (type.IsPrimitive || type.IsEnum))
                {
                    field.SetValue(component, type.IsEnum ? Enum.Parse(type, given) : Convert.ChangeType(given, type, System.Globalization.CultureInfo.InvariantCulture));
                }
                else if (given != null && type == typeof(string))
                {
                    field.SetValue(component, given);
                }
                else if (given != null && type == typeof(List<string>))
                {
                    field.SetValue(component, given.Split('|').ToList());
                }
                else if (given != null && (type == typeof(Vector3) || type == typeof(Quaternion)))
                {
                    float[] v = given.Split(' ').Where(n => n.Length > 0).Select(n => float.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                    Vector3 vector = new Vector3(v[0], v[1], v[2]);
                    field.SetValue(component, type == typeof(Vector3) ? (object)vector : Quaternion.Euler(vector));
                }
                else if (given != null && !type.IsArray && !IsList(type))
                {
                    GameObject referred = byPath[given];
                    field.SetValue(component, type == typeof(GameObject) ? (object)referred : type == typeof(Transform) ? referred.transform : referred.GetComponent(type));
                }
                else if (type == typeof(string) && value == null)
                {
                    field.SetValue(component, string.Empty);
                }
                else if (type.IsArray)
                {
                    Array array = (Array)value;
                    if (given != null || array == null)
                    {
                        Array resized = Array.CreateInstance(type.GetElementType(), given != null ? int.Parse(given) : 0);
                        if (array != null)
                        {
                            Array.Copy(array, resized, Math.Min(array.Length, resized.Length));
                        }
                        array = resized;
                        field.SetValue(component, array);
                    }
                    if (typeof(Object).IsAssignableFrom(type.GetElementType()))
                    {
                        for (int i = 0; i < array.Length; i++)
                        {
                            if ((array.GetValue(i) as Object) == null)
                            {
                                array.SetValue(Resolve(component, field.Name + "_" + i, type.GetElementType(), roots, built), i);
                            }
                        }
                    }
                }
                else if (IsList(type) && (value == null || given != null))
                {
                    IList list = (IList)Activator.CreateInstance(type);
                    Type element = type.GetGenericArguments()[0];
                    for (int i = 0; given != null && i < int.Parse(given); i++)
                    {
                        list.Add(typeof(Object).IsAssignableFrom(element) ? Resolve(component, field.Name + "_" + i, element, roots, built) : null);
                    }
                    field.SetValue(component, list);
                }
                else if (typeof(Object).IsAssignableFrom(type) && (value as Object) == null)
                {
                    field.SetValue(component, Resolve(component, field.Name, type, roots, built));
                }
            }
        }

        private static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static Object Resolve(Component owner, string name, Type type, List<GameObject> roots, List<KeyValuePair<Component, Dictionary<string, string>>> built)
        {
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
            {
                if (type.IsAbstract)
                {
                    return null;
                }
                Object art = (Object)Activator.CreateInstance(type, true);
                art.name = name;
                return art;
            }
            GameObject named = Descendants(owner.transform).FirstOrDefault(t => t.gameObject.name == name)?.gameObject;
            if (named == null && typeof(Component).IsAssignableFrom(type) && type != typeof(Transform))
            {
                for (Transform t = owner.transform; t != null; t = t.parent)
                {
                    Component carried = t.GetComponent(type);
                    if (carried != null)
                    {
                        return carried;
                    }
                }
                if (type.GetMember("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Length > 0)
                {
                    Component manager = built.Select(b => b.Key).FirstOrDefault(type.IsInstanceOfType)
                        ?? Engine.SceneObjects().Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
                    if (manager != null)
                    {
                        return manager;
                    }
                }
            }
            if (type.IsAbstract)
            {
                return null;
            }
            if (named == null)
            {
                named = new GameObject(name);
                named.transform.SetParent(owner.transform, false);
            }
            if (type == typeof(GameObject))
            {
                return named;
            }
            if (type == typeof(Transform))
            {
                return named.transform;
            }
            Component component = named.GetComponent(type);
            if (component == null)
            {
                component = named.AddComponent(type);
                built.Add(new KeyValuePair<Component, Dictionary<string, string>>(component, new Dictionary<string, string>()));
            }
            return component;
        }

        private static IEnumerable<Transform> Descendants(Transform root)
        {
            Queue<Transform> queue = new Queue<Transform>(root.children);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                yield return t;
                foreach (Transform child in t.children)
                {
                    queue.Enqueue(child);
                }
            }
        }
    }
}
