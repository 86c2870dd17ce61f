// Stand-in for the Unity engine's AssetBundle and AssetBundleManifest (no engine runs here): a bundle is a
// folder, and each asset is the file at its path inside that folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly string m_root;
        private Dictionary<string, string> m_files;
        private readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

        private AssetBundle(string root)
        {
            m_root = root;
            name = Path.GetFileName(root);
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle(Path.GetFullPath(path));
        }

        // Lower-case paths relative to the bundle folder ("assets/res/a.prefab") mapped to the files.
        private Dictionary<string, string> Files
        {
            get
            {
                if (m_files == null)
                {
                    m_files = new Dictionary<string, string>();
                    foreach (string f in Directory.GetFiles(m_root, "*", SearchOption.AllDirectories))
                    {
                        m_files[Path.GetRelativePath(m_root, f).Replace('\\', '/').ToLowerInvariant()] = f;
                    }
                }
                return m_files;
            }
        }

        public bool isStreamedSceneAssetBundle
        {
            get
            {
                foreach (string key in Files.Keys)
                {
                    if (key.EndsWith(".unity")) return true;
                }
                return false;
            }
        }

        public string[] GetAllAssetNames()
        {
            List<string> names = new List<string>();
            foreach (string key in Files.Keys)
            {
                if (!key.EndsWith(".unity")) names.Add(key);
            }
            names.Sort(StringComparer.Ordinal);
            return names.ToArray();
        }

        public Object LoadAsset(string name) { return Load(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }

        // name is the path inside the bundle, or ends in the asset's bare name (its file name without the
        // extension), as the engine finds it; the asset is made when the file's own type fits the asked one.
        // The same asset asked for twice gives the same object until the bundle is unloaded.
        private Object Load(string name, Type type)
        {
            if (this == null || string.IsNullOrEmpty(name)) return null;
            string key = name.Replace('\\', '/').ToLowerInvariant(), file;
            if (!Files.TryGetValue(key, out file))
            {
                string bare = key.Substring(key.LastIndexOf('/') + 1);
                file = Array.Find(GetAllAssetNames(), k => Path.GetFileNameWithoutExtension(k) == bare);
                if (file == null) return null;
                file = Files[file];
            }
            Type t = NaturalType(file);
            if (t == null || !type.IsAssignableFrom(t)) return null;
            Object obj;
            if (m_loaded.TryGetValue(file, out obj) && obj != null) return obj;
            obj = CreateAsset(file, t);
            m_loaded[file] = obj;
            return obj;
        }

        // The type a file has: images under an "atlas" folder are sprites; null for a scene.
        private static Type NaturalType(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (Path.GetFileNameWithoutExtension(file).ToLowerInvariant() == "assetbundlemanifest") return typeof(AssetBundleManifest);
            switch (ext)
            {
                case ".prefab": return typeof(GameObject);
                case ".png": case ".jpg":
                    return file.Replace('\\', '/').ToLowerInvariant().Contains("/atlas/") ? typeof(Sprite) : typeof(Texture2D);
                case ".mat": return typeof(Material);
                case ".shader": return typeof(Shader);
                case ".wav": case ".mp3": case ".ogg": return typeof(AudioClip);
                case ".unity": return null;
                default: return typeof(TextAsset);
            }
        }

        // A prefab: a blank object outside the scene roots, inactive until Instantiate copies it. Each line of
        // the file names a component type that the object carries, then values for its fields or properties
        // ("UnityEngine.BoxCollider size=3,4,0.1 center=0,-2,0"); a line "/a/b" starts the child b of the child
        // a, and the lines after it go to that child. A number given to an AudioClip is a blank clip of that
        // length in seconds. "#" starts a comment.
        private static GameObject Template(string file)
        {
            GameObject go = new GameObject(Path.GetFileNameWithoutExtension(file));
            go.m_activeH = false;
            GameObject target = go;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("/"))
                {
                    target = Child(go, line);
                    continue;
                }
                string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = a.GetType(parts[0]);
                    if (t == null) continue;
                    Component c = target.AddComponent(t);
                    for (int i = 1; i < parts.Length; i++) SetValue(c, parts[i]);
                    break;
                }
            }
            // Taken out of the roots last: a UI component swaps the transform for a RectTransform in place.
            Transform.s_roots.Remove(go.transform);
            return go;
        }

        private static GameObject Child(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string name in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                Transform c = t.m_children.Find(x => x.gameObject.m_name == name);
                if ((object)c == null)
                {
                    c = new GameObject(name).transform;
                    c.SetParent(t, false);
                }
                t = c;
            }
            return t.gameObject;
        }

        // "name=value" on the component's own or inherited field or property.
        private static void SetValue(Component c, string pair)
        {
            int eq = pair.IndexOf('=');
            string name = pair.Substring(0, eq), text = pair.Substring(eq + 1);
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all);
                if (f != null) { f.SetValue(c, Parse(text, f.FieldType)); return; }
                PropertyInfo p = t.GetProperty(name, all);
                if (p != null) { p.SetValue(c, Parse(text, p.PropertyType)); return; }
            }
            throw new ArgumentException(c.GetType() + " has no " + name);
        }

        private static object Parse(string text, Type type)
        {
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(Vector3))
            {
                float[] n = Array.ConvertAll(text.Split(','), x => float.Parse(x, inv));
                return new Vector3(n[0], n[1], n[2]);
            }
            if (type == typeof(AudioClip)) return new AudioClip { length = float.Parse(text, inv) };
            return Convert.ChangeType(text, type, inv);
        }

        private static Object CreateAsset(string file, Type t)
        {
            Object obj;
            if (t == typeof(GameObject)) obj = Template(file);
            else if (t == typeof(TextAsset)) obj = new TextAsset(File.ReadAllBytes(file));
            else if (t == typeof(AssetBundleManifest)) obj = new AssetBundleManifest(File.ReadAllLines(file));
            else if (t == typeof(Texture2D)) obj = Texture2D.Blank();
            else if (t == typeof(Sprite))
            {
                Texture2D tex = Texture2D.Blank();
                tex.name = Path.GetFileNameWithoutExtension(file);
                obj = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else obj = (Object)Activator.CreateInstance(t, true);
            obj.name = Path.GetFileNameWithoutExtension(file);
            return obj;
        }

        // true also destroys every asset loaded from the bundle; either way the bundle itself is closed.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object obj in m_loaded.Values)
                {
                    if (obj != null) DestroyImmediate(obj);
                }
            }
            m_loaded.Clear();
            DestroyImmediate(this);
        }
    }

    // Read from a text file with one line per bundle: "name: dep1 dep2".
    public class AssetBundleManifest : Object
    {
        private readonly Dictionary<string, string[]> m_deps = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        internal AssetBundleManifest(string[] lines)
        {
            foreach (string line in lines)
            {
                int colon = line.IndexOf(':');
                string bundle = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                if (bundle.Length == 0 || bundle.StartsWith("#")) continue;
                m_deps[bundle] = colon < 0 ? new string[0] : line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            }
        }

        // Direct and indirect dependencies, each once.
        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> all = new List<string>();
            Collect(assetBundleName, all);
            all.RemoveAll(d => string.Equals(d, assetBundleName, StringComparison.OrdinalIgnoreCase));
            return all.ToArray();
        }

        private void Collect(string bundle, List<string> all)
        {
            string[] deps;
            if (!m_deps.TryGetValue(bundle, out deps)) return;
            foreach (string d in deps)
            {
                if (all.Exists(x => string.Equals(x, d, StringComparison.OrdinalIgnoreCase))) continue;
                all.Add(d);
                Collect(d, all);
            }
        }
    }
}
