// Stand-in for the Unity engine's Transform: local values kept, world values derived through the parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentT;
            set
            {
                // This keeps world position and rotation but leaves localScale as it is, so world
                // scale changes under a scaled parent; Unity's parent setter keeps world scale as
                // well.
                Vector3 p = position;
                Quaternion r = rotation;
                var before = Engine.States(gameObject);
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                Engine.Apply(before);
            }
        }

        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Matrix4x4 localToWorldMatrix => (parentT == null ? Matrix4x4.identity : parentT.localToWorldMatrix) * Matrix4x4.TRS(localPosition, localRotation, localScale);
        public Matrix4x4 worldToLocalMatrix =>
            Matrix4x4.Scale(new Vector3(1 / localScale.x, 1 / localScale.y, 1 / localScale.z)) * Matrix4x4.Rotate(Quaternion.Inverse(localRotation))
            * Matrix4x4.Translate(-localPosition) * (parentT == null ? Matrix4x4.identity : parentT.worldToLocalMatrix);

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.localToWorldMatrix.MultiplyPoint3x4(localPosition);
            set => localPosition = parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint3x4(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);
        public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);

        /// <summary>Moves along this transform's own axes.</summary>
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void LookAt(Transform target)
        {
            Vector3 dir = target.position - position;
            if (dir.magnitude > 1e-5f) rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
