// Stand-in for a scene's wiring: where the engine would load objects and art assigned in the
// editor, this fills a component's unassigned object fields with blank placeholders.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public static class BlankScene
    {
        /// <summary>
        /// Gives every null inspector field of an object type (and every null slot of an assigned
        /// array or list) a blank placeholder named after the field; returns the component.
        /// </summary>
        public static T Fill<T>(T component) where T : Component
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object value = field.GetValue(component);
                if (value == null || value is Object o && o == null)
                {
                    if (typeof(Object).IsAssignableFrom(field.FieldType))
                    {
                        field.SetValue(component, Blank(field.FieldType, field.Name));
                    }
                }
                else if (value is IList list && !(value is string))
                {
                    Type element = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments()[0];
                    for (int i = 0; i < list.Count && typeof(Object).IsAssignableFrom(element); i++)
                    {
                        if (list[i] == null)
                        {
                            list[i] = Blank(element, field.Name + i);
                        }
                    }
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
            if (type == typeof(TextAsset))
            {
                return new TextAsset("") { name = name };
            }
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }
    }
}
