// Stand-in for Unity's engine (UnityEngine): the object model. Not Unity: no drawing, no physics;
// every value a script sets is the value it reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction takes effect at once here; Unity's Destroy delays it until after the current
        /// Update loop, so there the object still answers as alive for the rest of that frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject game_object) Engine.Destroy_Object(game_object);
            else if (obj is Component component) component.Remove();
            else obj.m_destroyed = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // An original that is neither a GameObject nor a Component fails this cast, whereas
            // Unity's Instantiate also copies other objects such as materials.
            GameObject source = original is Component component ? component.gameObject : (GameObject)original;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = source.Copy(copies);
            foreach (Object clone in copies.Values)
                if (clone is Component clone_component) clone_component.Remap(copies);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Join_Scene(copy);
            return copies[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_in_scene;
        bool m_active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Engine.Join_Scene(this);
        }

        GameObject() { }

        public Transform transform { get { return (Transform)m_components[0]; } }

        public bool active
        {
            get { return m_active; }
            // Setting active to false only flips the flag: the object's coroutines keep stepping
            // in Run_Frame and no OnDisable is sent, whereas Unity stops an object's coroutines
            // when it is deactivated.
            set { m_active = value; if (value) Engine.Wake(this); }
        }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform.m_children.ToList()) child.gameObject.SetActiveRecursively(state);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.m_game_object = this;
            m_components.Add(component);
            if (m_in_scene && m_active) Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return m_components.FirstOrDefault(component => type.IsInstanceOfType(component));
        }

        public Component GetComponent(string type_name)
        {
            return m_components.FirstOrDefault(component => component.GetType().Name == type_name);
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public void SendMessage(string method_name) { Send(method_name, new object[0]); }

        public void SendMessage(string method_name, object value) { Send(method_name, new[] { value }); }

        void Send(string method_name, object[] arguments)
        {
            bool received = false;
            foreach (Component component in m_components.ToList())
            {
                MethodInfo method = component.GetType().GetMethod(method_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null || method.GetParameters().Length != arguments.Length) continue;
                method.Invoke(component, arguments);
                received = true;
            }
            if (!received) Debug.LogError("SendMessage " + method_name + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // The whole name is compared here; Unity also reads a name containing a slash as a
            // path down the hierarchy.
            return Engine.scene_objects.FirstOrDefault(game_object => game_object.active && game_object.name == name);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            var copy = new GameObject { name = name, tag = tag, m_active = m_active };
            copies[this] = copy;
            foreach (Component component in m_components)
            {
                Component clone = component.Clone();
                clone.m_game_object = copy;
                copy.m_components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in transform.m_children)
                child.gameObject.Copy(copies).transform.Set_Parent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        internal GameObject m_game_object;

        public GameObject gameObject { get { return m_game_object; } }
        public Transform transform { get { return m_game_object.transform; } }
        public override string name { get { return m_game_object.name; } set { m_game_object.name = value; } }
        public Rigidbody rigidbody { get { return m_game_object.rigidbody; } }
        public Renderer renderer { get { return m_game_object.renderer; } }
        public Collider collider { get { return m_game_object.collider; } }
        public ParticleEmitter particleEmitter { get { return m_game_object.particleEmitter; } }
        public AudioSource audio { get { return m_game_object.audio; } }

        public Component GetComponent(Type type) { return m_game_object.GetComponent(type); }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }

        // Fields that point into the original's hierarchy point at the copy, as Unity's Instantiate does.
        internal virtual void Remap(Dictionary<Object, Object> copies)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value is Object reference && copies.TryGetValue(reference, out Object copy)) field.SetValue(this, copy);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied.GetValue(i) is Object item && copies.TryGetValue(item, out Object item_copy)) copied.SetValue(item_copy, i);
                        field.SetValue(this, copied);
                    }
                }
        }

        /// <summary>
        /// A Transform is removed like any other component here, whereas Unity refuses to destroy a
        /// Transform and logs an error.
        /// </summary>
        internal virtual void Remove()
        {
            m_destroyed = true;
            m_game_object.m_components.Remove(this);
            Engine.Stop_Coroutines(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool m_awoken, m_started;

        internal override Component Clone()
        {
            var clone = (Behaviour)base.Clone();
            clone.m_awoken = clone.m_started = false;
            return clone;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start_Coroutine(this, routine); }

        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal int m_frame;
        internal double m_resume_time;
    }

    public sealed class WaitForSeconds
    {
        internal float m_seconds;

        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
