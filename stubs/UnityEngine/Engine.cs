// Stand-in for Unity's player loop (UnityEngine): the scene, prefabs, the frame loop and coroutines,
// driven one frame at a time by the host example instead of by the Unity player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> build_scene;
        public static bool quit;
        internal static string m_level_to_load;
        static List<GameObject> m_objects = new List<GameObject>();
        static List<Coroutine> m_coroutines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> m_messages = new Dictionary<(Type, string), MethodInfo>();
        static bool m_building;
        static int m_frame;

        public static List<GameObject> scene_objects { get { return m_objects.ToList(); } }

        public static void Reset()
        {
            m_objects.Clear();
            m_coroutines.Clear();
            m_level_to_load = null;
            quit = false;
            Time.Reset();
            Input.touches = new Touch[0];
            Input.keys_held = new KeyCode[0];
            PlayerPrefs.file = null;
            Random.seed = 1;
            Physics.gravity = new Vector3(0, -9.81f, 0);
        }

        // Builds the scene of that name through the host, then wakes it, as a scene load does.
        public static void Load_Scene(string scene_name)
        {
            foreach (GameObject game_object in m_objects.ToList()) Destroy_Object(game_object);
            m_building = true;
            build_scene(scene_name);
            m_building = false;
            foreach (GameObject game_object in m_objects.ToList()) Wake(game_object);
        }

        // Takes an object and its children out of the scene: a prefab to be instantiated.
        public static void Make_Prefab(GameObject game_object)
        {
            game_object.m_in_scene = false;
            m_objects.Remove(game_object);
            foreach (Transform child in game_object.transform.m_children) Make_Prefab(child.gameObject);
        }

        public static void Run_Frame(float seconds)
        {
            m_frame++;
            Time.Advance(seconds);
            List<Behaviour> behaviours = m_objects.SelectMany(game_object => game_object.m_components.OfType<Behaviour>()).ToList();
            foreach (Behaviour behaviour in behaviours)
                if (Runs(behaviour) && !behaviour.m_started)
                {
                    behaviour.m_started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine) Start_Coroutine((MonoBehaviour)behaviour, routine);
                }
            behaviours = behaviours.Where(Runs).ToList();
            // FixedUpdate runs exactly once per frame here, whatever fixedDeltaTime and the
            // frame's seconds are; Unity calls it zero or more times a frame to keep a fixed step.
            Call_All(behaviours, "FixedUpdate");
            Call_All(behaviours, "Update");
            foreach (Coroutine coroutine in m_coroutines.ToList())
                if (coroutine.m_frame < m_frame && Time.m_time >= coroutine.m_resume_time && m_coroutines.Contains(coroutine) && !Step(coroutine))
                    m_coroutines.Remove(coroutine);
            Call_All(behaviours, "LateUpdate");
            if (m_level_to_load != null)
            {
                string level = m_level_to_load;
                m_level_to_load = null;
                Load_Scene(level);
            }
        }

        static bool Runs(Behaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.m_awoken && behaviour.gameObject.active && behaviour.gameObject.m_in_scene;
        }

        // Only behaviours enabled when the frame began, and still enabled: one enabled during a frame runs from the next.
        static void Call_All(List<Behaviour> behaviours, string message)
        {
            foreach (Behaviour behaviour in behaviours)
                if (Runs(behaviour) && behaviour.m_started) Call(behaviour, message);
        }

        static object Call(Behaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!m_messages.TryGetValue(key, out MethodInfo method))
                m_messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { return method?.Invoke(behaviour, null); }
            catch (TargetInvocationException error) { Log_Exception(error.InnerException); return null; }
        }

        static void Log_Exception(Exception error)
        {
            Debug.LogError(error.GetType().Name + ": " + error.Message + " " + error.StackTrace?.Split('\n')[0].Trim());
        }

        internal static void Join_Scene(GameObject game_object)
        {
            game_object.m_in_scene = true;
            m_objects.Add(game_object);
            foreach (Transform child in game_object.transform.m_children.ToList()) Join_Scene(child.gameObject);
            Wake(game_object);
        }

        // Awake runs once for each behaviour of an active scene object, when it joins or is activated.
        internal static void Wake(GameObject game_object)
        {
            if (m_building || !game_object.m_in_scene || !game_object.active) return;
            foreach (Behaviour behaviour in game_object.m_components.OfType<Behaviour>().ToList())
                if (!behaviour.m_awoken)
                {
                    behaviour.m_awoken = true;
                    // Only Awake is sent here; OnEnable, which Unity calls right after Awake for
                    // an enabled behaviour, never runs in this stub.
                    Call(behaviour, "Awake");
                }
        }

        /// <summary>
        /// No OnDisable or OnDestroy message reaches the object's behaviours here, unlike Unity,
        /// which calls them when an object is destroyed.
        /// </summary>
        internal static void Destroy_Object(GameObject game_object)
        {
            game_object.m_destroyed = true;
            game_object.m_in_scene = false;
            m_objects.Remove(game_object);
            foreach (Component component in game_object.m_components)
            {
                component.m_destroyed = true;
                Stop_Coroutines(component);
            }
            foreach (Transform child in game_object.transform.m_children.ToList()) Destroy_Object(child.gameObject);
            game_object.transform.m_parent?.m_children.Remove(game_object.transform);
        }

        internal static Coroutine Start_Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { m_owner = owner, m_routine = routine };
            if (Step(coroutine)) m_coroutines.Add(coroutine);
            return coroutine;
        }

        internal static void Stop_Coroutines(Component owner)
        {
            m_coroutines.RemoveAll(coroutine => coroutine.m_owner == (object)owner);
        }

        // Runs a coroutine to its next yield; false once it has finished.
        static bool Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.m_routine.MoveNext()) return false;
            }
            catch (Exception error)
            {
                Log_Exception(error);
                return false;
            }
            coroutine.m_frame = m_frame;
            // Any yielded value other than WaitForSeconds resumes on the next frame, so a yielded
            // Coroutine is not waited on the way Unity waits for it to finish.
            coroutine.m_resume_time = Time.m_time + (coroutine.m_routine.Current is WaitForSeconds wait ? wait.m_seconds : 0);
            return true;
        }
    }
}
