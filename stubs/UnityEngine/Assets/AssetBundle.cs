// Stand-in for the Unity engine's AssetBundle and AssetBundleManifest (no engine runs here): a bundle is a
// folder, and each asset is the file at its path inside that folder.
using System;
using System.Collections.Generic;
using System.IO;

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

        // name is the path inside the bundle; the asset is made when the file's own type fits the asked one.
        // The same asset asked for twice gives the same object until the bundle is unloaded.
        private Object Load(string name, Type type)
        {
            if (this == null || string.IsNullOrEmpty(name)) return null;
            string file;
            if (!Files.TryGetValue(name.Replace('\\', '/').ToLowerInvariant(), out file)) return null;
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

        // A prefab: a blank object outside the scene roots, inactive until Instantiate copies it. Each
        // line of the file names a component type that the object carries ("UnityEngine.AudioSource").
        private static GameObject Template(string file)
        {
            GameObject go = new GameObject(Path.GetFileNameWithoutExtension(file));
            go.m_activeH = false;
            Transform.s_roots.Remove(go.transform);
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0) continue;
                foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type t = a.GetType(line.Trim());
                    if (t != null) { go.AddComponent(t); break; }
                }
            }
            return go;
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
