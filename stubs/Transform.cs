// Stand-in of the engine's Transform: written from what src/ calls, not the engine itself. A world
// position is the parent's world position plus the local one; parent rotation and scale are not
// applied, and a rotation is a plain set of Euler angles.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            position = world;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation.x += xAngle;
            localRotation.y += yAngle;
            localRotation.z += zAngle;
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers.x, eulers.y, eulers.z);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Rotate(eulers);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += translation;
        }

        /// <summary>Over a copy of the children, so that one may be detached inside the loop.</summary>
        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
