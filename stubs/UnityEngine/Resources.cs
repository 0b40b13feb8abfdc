// Stands in for the Unity engine's Resources.Load. A prefab is a text file: a line "path: Component
// ..." for each object, the root first; an indented line "Type.field value" sets a field of the
// object above ("GameObject.tag Item"). Any other file is an AudioClip.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Resources
{
    public static T Load<T>(string path) where T : Object
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
        string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
        if (file == null)
            return null;
        // An AudioClip here carries only its name; no sound data is read from the file.
        if (typeof(T) == typeof(AudioClip))
            return new AudioClip { name = Path.GetFileName(path) } as T;
        // Each call builds new GameObjects from the text, where Unity returns the same prefab
        // asset every time.
        return Parse(File.ReadAllLines(file)) as T;
    }

    static GameObject Parse(string[] lines)
    {
        Engine.loadingAsset = true;
        GameObject root = null, current = null;
        foreach (string line in lines.Where(l => l.Trim().Length > 0))
        {
            if (line[0] == ' ')
            {
                string[] words = line.Trim().Split(' ', 2), member = words[0].Split('.');
                object target = member[0] == "GameObject" ? current : current.components.First(FindType(member[0]).IsInstanceOfType);
                var field = target.GetType().GetField(member[1], Engine.Members);
                field.SetValue(target, Value(field.FieldType, words[1]));
                continue;
            }
            string[] parts = line.Split(':');
            string path = parts[0];
            current = new GameObject(path.Split('/').Last(), parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(FindType).ToArray());
            if (root == null)
                root = current;
            else
                current.transform.SetParent(path.Contains('/') ? root.transform.Find(path.Substring(0, path.LastIndexOf('/'))) : root.transform);
        }
        Engine.loadingAsset = false;
        return root;
    }

    static Type FindType(string name) => AppDomain.CurrentDomain.GetAssemblies()
        .Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
        .SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Object).IsAssignableFrom(t));

    static object Value(Type type, string text)
    {
        if (type.IsEnum)
            return Enum.Parse(type, text);
        if (type != typeof(Vector2) && type != typeof(Vector3))
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        float[] n = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).Append(0).ToArray();
        return type == typeof(Vector2) ? new Vector2(n[0], n[1]) : (object)new Vector3(n[0], n[1], n[2]);
    }
}
