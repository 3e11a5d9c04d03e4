// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, local and world position/rotation/scale). Called members only.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; } = new Vector3(0f, 0f, 0f);
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
        Quaternion localRot = new Quaternion(0f, 0f, 0f, 1f);
        // Unity normalizes a rotation it is given: a zero quaternion becomes the identity.
        public Quaternion localRotation { get { return localRot; } set { localRot = value == new Quaternion(0f, 0f, 0f, 0f) ? Quaternion.identity : value; } }

        internal Transform() { }

        // ---- hierarchy ----
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (ReferenceEquals(value, parentTransform)) return;
                Vector3 wp = position, ws = lossyScale;
                Quaternion wr = rotation;
                bool wasAsset = go.IsAsset;
                Detach();
                if (ReferenceEquals(value, null))
                {
                    go.asset = wasAsset;
                    if (!wasAsset) Scene.roots.Add(go);
                }
                else Attach(value);
                Vector3 ps = parentTransform == null ? new Vector3(1f, 1f, 1f) : parentTransform.lossyScale;
                localPosition = parentTransform == null ? wp : parentTransform.InverseTransformPoint(wp);
                localRotation = parentTransform == null ? wr : Mul(Inverse(parentTransform.rotation), wr);
                localScale = new Vector3(Div(ws.x, ps.x, localScale.x), Div(ws.y, ps.y, localScale.y), Div(ws.z, ps.z, localScale.z));
                Scene.Refresh(go);
            }
        }

        static float Div(float a, float b, float keep) { return b == 0f ? keep : a / b; }

        internal void Detach()
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Scene.roots.Remove(go);
            parentTransform = null;
        }

        internal void Attach(Transform p)
        {
            parentTransform = p;
            p.children.Add(this);
        }

        internal Transform Root { get { var t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }

        public int childCount { get { return children.Count; } }
        public int GetChildCount() { return children.Count; }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, whereas Unity
        /// throws a UnityException saying the transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (var part in name.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.go.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.parent = null;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }

        // ---- world space: parent TRS applied to the local values ----
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : Mul(parentTransform.rotation, localRotation); }
            set { localRotation = parentTransform == null ? value : Mul(Inverse(parentTransform.rotation), value); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Scale(parentTransform.lossyScale, localScale); }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
                p = Add(t.localPosition, Rotate(t.localRotation, Scale(t.localScale, p)));
            return p;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var chain = new List<Transform>();
            for (Transform t = this; t != null; t = t.parentTransform) chain.Insert(0, t);
            foreach (var t in chain)
            {
                Vector3 d = Rotate(Inverse(t.localRotation), Sub(p, t.localPosition));
                Vector3 s = t.localScale;
                p = new Vector3(Div(d.x, s.x, 0f), Div(d.y, s.y, 0f), Div(d.z, s.z, 0f));
            }
            return p;
        }

        // ---- movement ----
        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = Add(position, relativeTo == Space.World ? translation : Rotate(rotation, translation));
        }

        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
        public void Rotate(Vector3 eulerAngles, Space relativeTo) { ApplyRotation(Quaternion.Euler(eulerAngles), relativeTo); }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo) { ApplyRotation(AngleAxis(angle, axis), relativeTo); }

        void ApplyRotation(Quaternion q, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = Mul(localRotation, q);
            else rotation = Mul(q, rotation);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = AngleAxis(angle, axis);
            position = Add(point, Rotate(q, Sub(position, point)));
            rotation = Mul(q, rotation);
        }

        public void LookAt(Transform target) { LookAt(target.position, new Vector3(0f, 1f, 0f)); }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 f = Sub(worldPosition, position);
            if (Dot(f, f) < 1e-12f) return;
            f = Norm(f);
            Vector3 r = Cross(worldUp, f);
            if (Dot(r, r) < 1e-12f) r = Cross(new Vector3(0f, 0f, 1f), f);
            r = Norm(r);
            Vector3 u = Cross(f, r);
            rotation = FromBasis(r, u, f);
        }

        // ---- small vector/quaternion helpers (kept here so only the basic Vector3/Quaternion fields are needed) ----
        static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        static Vector3 Norm(Vector3 a) { float l = (float)Math.Sqrt(Dot(a, a)); return new Vector3(a.x / l, a.y / l, a.z / l); }

        static Quaternion Unit(Quaternion q)
        {
            float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return n < 1e-6f ? new Quaternion(0f, 0f, 0f, 1f) : new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        static Quaternion Mul(Quaternion a, Quaternion b)
        {
            a = Unit(a); b = Unit(b);
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        static Quaternion Inverse(Quaternion q) { q = Unit(q); return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            q = Unit(q);
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Cross(u, v);
            t = new Vector3(2f * t.x, 2f * t.y, 2f * t.z);
            Vector3 c = Cross(u, t);
            return new Vector3(v.x + q.w * t.x + c.x, v.y + q.w * t.y + c.y, v.z + q.w * t.z + c.z);
        }

        static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            if (Dot(axis, axis) < 1e-12f) return new Quaternion(0f, 0f, 0f, 1f);
            axis = Norm(axis);
            double h = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }

        static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
            float tr = m00 + m11 + m22;
            if (tr > 0f)
            {
                float s = (float)Math.Sqrt(tr + 1f) * 2f;
                return new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            if (m00 > m11 && m00 > m22)
            {
                float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
                return new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            if (m11 > m22)
            {
                float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
                return new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            float s2 = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
            return new Quaternion((m02 + m20) / s2, (m12 + m21) / s2, 0.25f * s2, (m10 - m01) / s2);
        }
    }
}
