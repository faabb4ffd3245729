// Stand-in for Unity's Transform (UnityEngine): a parent chain of local position, rotation and scale,
// with world values worked out along it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        Vector3 m_local_position;
        Quaternion m_local_rotation = Quaternion.identity;
        Vector3 m_local_scale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return m_parent; }
            set { Set_Parent(value, true); }
        }

        internal void Set_Parent(Transform new_parent, bool keep_world)
        {
            Vector3 world_position = position;
            Quaternion world_rotation = rotation;
            Vector3 world_scale = lossyScale;
            m_parent?.m_children.Remove(this);
            m_parent = new_parent;
            m_parent?.m_children.Add(this);
            if (!keep_world) return;
            position = world_position;
            rotation = world_rotation;
            m_local_scale = m_parent is null ? world_scale : Vector3.Divide(world_scale, m_parent.lossyScale);
        }

        public Vector3 localPosition { get { return m_local_position; } set { m_local_position = value; } }
        public Vector3 localScale { get { return m_local_scale; } set { m_local_scale = value; } }
        public Quaternion localRotation { get { return m_local_rotation; } set { m_local_rotation = value; } }

        public Vector3 lossyScale
        {
            get { return m_parent is null ? m_local_scale : Vector3.Scale(m_parent.lossyScale, m_local_scale); }
        }

        public Vector3 position
        {
            get { return m_parent is null ? m_local_position : m_parent.position + m_parent.rotation * Vector3.Scale(m_parent.lossyScale, m_local_position); }
            set { m_local_position = m_parent is null ? value : Vector3.Divide(Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position), m_parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return m_parent is null ? m_local_rotation : m_parent.rotation * m_local_rotation; }
            set { m_local_rotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return m_local_rotation.eulerAngles; } set { m_local_rotation = Quaternion.Euler(value); } }

        public void Rotate(float x_angle, float y_angle, float z_angle)
        {
            m_local_rotation = m_local_rotation * Quaternion.Euler(x_angle, y_angle, z_angle);
        }

        public void LookAt(Vector3 world_position, Vector3 world_up)
        {
            rotation = Quaternion.LookRotation(world_position - position, world_up);
        }

        /// <summary>
        /// Only direct children with exactly this name match here; Unity's Find also takes a
        /// slash-separated path to a deeper child.
        /// </summary>
        public Transform Find(string child_name)
        {
            return m_children.FirstOrDefault(child => child.name == child_name);
        }

        internal override Component Clone()
        {
            var clone = (Transform)base.Clone();
            clone.m_parent = null;
            clone.m_children = new List<Transform>();
            return clone;
        }

        internal override void Remap(Dictionary<Object, Object> copies) { }
    }
}
