// Stand-in of the engine's Object, the base of scene objects and assets: written from what src/
// calls, not the engine itself.
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for null and for a destroyed object, or a component of one.</summary>
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !(obj is Component c ? c.gameObject : obj).destroyed;
        }

        /// <summary>Takes a GameObject and its children out of the scene at once.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                Remove(go);
            }
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            Engine.objects.Remove(go);
            foreach (Transform child in go.transform)
                Remove(child.gameObject);
        }

        /// <summary>A copy of the object, its components and its children, not yet started.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = Copy(original, null);
            copy.transform.position = original.transform.position;
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                Component k = c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            foreach (Transform child in source.transform)
                Copy(child.gameObject, copy.transform);
            return copy;
        }
    }
}
