// Stand-in for Unity's Resources: prefabs from the scene table; a path it does not name gives a blank one.
using System;
using StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.table.Resource(path);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return Assets.Typed(Engine.table.Resource(path), systemTypeInstance);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Done at once here, where Unity's unload runs over later frames.
            return new AsyncOperation { done = true };
        }
    }

    public sealed class AssetBundle : Object
    {
        internal GameObject[] roots;

        public Object mainAsset
        {
            get { return Asset(roots[0]); }
        }

        /// <summary>
        /// A name not in the bundle gives the first root here, as in the typed Load below, where
        /// Unity returns null.
        /// </summary>
        public Object Load(string name)
        {
            return Asset(Array.Find(roots, r => r.name == name) ?? roots[0]);
        }

        private static Object Asset(GameObject root)
        {
            return root.artType != null ? Assets.Typed(root, root.artType) : root;
        }

        public Object Load(string name, Type type)
        {
            return Assets.Typed(Array.Find(roots, r => r.name == name) ?? roots[0], type);
        }

        /// <summary>
        /// Does nothing here, where Unity frees the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    internal static class Assets
    {
        /// <summary>A loaded asset of the asked type: the prefab itself, or blank art of that type.</summary>
        internal static Object Typed(GameObject prefab, Type type)
        {
            if (type.IsInstanceOfType(prefab))
            {
                return prefab;
            }
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = prefab.name;
            return blank;
        }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class Material : Object
    {
    }

    public class Font : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
