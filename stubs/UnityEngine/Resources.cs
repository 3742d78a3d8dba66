// Stand-in for Unity's Resources: Load gives what the host registered for the path or its folder, or the file
// <dataPath>/Resources/<path>.txt as a TextAsset, else null; a prefab asked for by a component type gives that
// component.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Host.LoadResource(path);
            if (found is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static void UnloadUnusedAssets() { }
    }
}
