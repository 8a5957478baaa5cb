// Stand-in for a scene's wiring: where the engine would load objects and art assigned in the
// editor, this fills a component's unassigned object fields with blank placeholders.
using System;
using System.Reflection;

namespace UnityEngine
{
    public static class BlankScene
    {
        /// <summary>
        /// Gives every null inspector field of an object type a blank placeholder named after the
        /// field; returns the component.
        /// </summary>
        public static T Fill<T>(T component) where T : Component
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = field.GetValue(component);
                if ((value == null || value is Object o && o == null) && typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(component, Blank(field.FieldType, field.Name));
                }
            }
            return component;
        }

        static GameObject assets;

        /// <summary>
        /// A prefab: an object kept in the project's assets (an inactive root that outlives scene
        /// loads), so it never runs itself and Instantiate gives an active copy.
        /// </summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            if (assets == null)
            {
                assets = new GameObject("Assets");
                assets.SetActive(false);
                Object.DontDestroyOnLoad(assets);
            }
            var prefab = new GameObject(name);
            prefab.transform.SetParent(assets.transform);
            foreach (Type type in components)
            {
                prefab.AddComponent(type);
            }
            return prefab;
        }

        /// <summary>A blank object of the given type: a GameObject, a component on a new GameObject, or an empty asset.</summary>
        public static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject))
            {
                return new GameObject(name);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, type);
                return go.GetComponent(type);
            }
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }
}
