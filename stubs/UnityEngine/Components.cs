// Stand-in for Unity's built-in components (UnityEngine): plain state only. Nothing is simulated,
// drawn or heard; a sound played is printed as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag;
        public bool useConeFriction;

        /// <summary>
        /// Sets the position at once here, whereas Unity moves a body given to MovePosition during
        /// the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public sealed class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f;
    }

    // A box of its object's world scale around its world position, turned as the object is.
    public sealed class Collider : Component
    {
        public bool enabled = true;
        public PhysicMaterial material = new PhysicMaterial();

        internal override Component Clone()
        {
            var clone = (Collider)base.Clone();
            clone.material = new PhysicMaterial { dynamicFriction = material.dynamicFriction };
            return clone;
        }

        internal override void Remap(Dictionary<Object, Object> copies) { }
    }

    public sealed class Material : Object
    {
        public Color color = Color.white;
        public int renderQueue = 2000;
        public Texture mainTexture;
    }

    public sealed class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();

        internal override Component Clone()
        {
            var clone = (Renderer)base.Clone();
            clone.material = new Material { name = material.name, color = material.color, renderQueue = material.renderQueue, mainTexture = material.mainTexture };
            return clone;
        }

        internal override void Remap(Dictionary<Object, Object> copies) { }
    }

    public class Texture : Object { }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
    }

    public sealed class TextMesh : Component
    {
        public string text = "";
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit, useWorldSpace;
        public float minEmission, maxEmission;
    }

    // An orthographic camera: a screen pixel maps to a ray from the camera's plane along its forward.
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Returns the Camera of the first scene object that has one, whatever its tag or enabled
        /// state; Unity returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject game_object in Engine.scene_objects)
                    if (game_object.GetComponent<Camera>() is Camera camera) return camera;
                return null;
            }
        }

        float half_width { get { return orthographicSize * Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 point)
        {
            var offset = new Vector3((point.x / Screen.width - 0.5f) * 2 * half_width, (point.y / Screen.height - 0.5f) * 2 * orthographicSize, 0);
            return new Ray(transform.position + transform.rotation * offset, transform.rotation * new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((offset.x / (2 * half_width) + 0.5f) * Screen.width, (offset.y / (2 * orthographicSize) + 0.5f) * Screen.height, offset.z);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        // The nearest enabled collider of an active scene object whose box the ray enters within the distance.
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            hit = new RaycastHit();
            float nearest = distance;
            foreach (GameObject game_object in Engine.scene_objects)
            {
                Collider collider = game_object.collider;
                if (!game_object.active || collider == null || !collider.enabled) continue;
                Quaternion inverse = Quaternion.Inverse(game_object.transform.rotation);
                Vector3 local_origin = inverse * (ray.origin - game_object.transform.position), local_direction = inverse * ray.direction;
                Vector3 half = game_object.transform.lossyScale * 0.5f;
                float enter = 0, leave = float.MaxValue;
                float[] origin = { local_origin.x, local_origin.y, local_origin.z }, direction = { local_direction.x, local_direction.y, local_direction.z };
                float[] high = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
                for (int axis = 0; axis < 3 && enter <= leave; axis++)
                {
                    if (Math.Abs(direction[axis]) < 1e-9f)
                    {
                        if (Math.Abs(origin[axis]) > high[axis]) enter = float.MaxValue;
                        continue;
                    }
                    float t1 = (-high[axis] - origin[axis]) / direction[axis], t2 = (high[axis] - origin[axis]) / direction[axis];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                if (enter > leave || enter > nearest || enter <= 0) continue;
                nearest = enter;
                hit.collider = collider;
                hit.distance = enter;
                hit.point = ray.origin + ray.direction * enter;
            }
            return hit.collider != null;
        }
    }
}
