/*
 * Part of the Unity engine stand-in: reads the plain-text prefabs that stand in for Unity's. One line
 * per node: its path under the prefab root ("." for the root), a colon, then the components on it by
 * class name, each followed by its serialized fields as field=value. A value is a number, a word,
 * x,y for a Vector2, or a path under the root for a Transform, GameObject or Component reference.
 * Every node has a RectTransform; naming RectTransform sets fields on it. '#' starts a comment line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class PrefabReader
    {
        private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        internal static GameObject Read(string file)
        {
            var root = new GameObject(Path.GetFileNameWithoutExtension(file), false, typeof(RectTransform));
            var lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToArray();
            foreach (var line in lines)
            {
                Node(root, line.Substring(0, line.IndexOf(':')).Trim());
            }
            foreach (var line in lines)
            {
                var node = Node(root, line.Substring(0, line.IndexOf(':')).Trim());
                Component component = null;
                foreach (var token in line.Substring(line.IndexOf(':') + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    int equals = token.IndexOf('=');
                    if (equals < 0)
                    {
                        var type = ComponentType(token);
                        component = typeof(Transform).IsAssignableFrom(type) ? node.transform : node.Attach((Component)Activator.CreateInstance(type));
                    }
                    else
                    {
                        Set(component, token.Substring(0, equals), token.Substring(equals + 1), root);
                    }
                }
            }
            return root;
        }

        private static GameObject Node(GameObject root, string path)
        {
            Transform node = root.transform;
            if (path == ".")
            {
                return root;
            }
            foreach (var name in path.Split('/'))
            {
                var child = node.Find(name);
                if (child == null)
                {
                    child = new GameObject(name, false, typeof(RectTransform)).transform;
                    child.SetParent(node);
                }
                node = child;
            }
            return node.gameObject;
        }

        private static Type ComponentType(string name)
        {
            Type type;
            if (!componentTypes.TryGetValue(name, out type))
            {
                string engine = typeof(Component).Assembly.GetName().Name;
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.GetName().Name == engine || a.GetReferencedAssemblies().Any(r => r.Name == engine))
                    .SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (type == null)
                {
                    throw new Exception("no component class " + name);
                }
                componentTypes[name] = type;
            }
            return type;
        }

        private static void Set(Component component, string name, string text, GameObject root)
        {
            for (var type = component.GetType(); type != null; type = type.BaseType)
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var field = type.GetField(name, flags);
                var property = type.GetProperty(name, flags);
                if (field != null || property != null)
                {
                    var value = Value(field != null ? field.FieldType : property.PropertyType, text, root);
                    if (field != null)
                    {
                        field.SetValue(component, value);
                    }
                    else
                    {
                        property.SetValue(component, value);
                    }
                    return;
                }
            }
            throw new Exception(component.GetType().Name + " has no field " + name);
        }

        private static object Value(Type type, string text, GameObject root)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(Vector2))
            {
                var xy = text.Split(',');
                return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                var target = root.transform.Find(text);
                // With two components of that type on the node the first is taken; Unity's
                // reference names one of them.
                return type == typeof(GameObject) ? (object)target.gameObject : target.gameObject.components.FirstOrDefault(type.IsInstanceOfType);
            }
            // Only strings, enums, Vector2, references by path and IConvertible values such as
            // numbers and bools are read; a Vector3, Color, array or list field throws here,
            // though Unity serializes all of them.
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
