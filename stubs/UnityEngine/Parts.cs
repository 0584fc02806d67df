/* Stand-in for Unity's engine, not the engine itself: bodies, colliders, particles, sound,
 * animation and cameras as plain state. Nothing is simulated, rendered or heard. */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /* Keeps the velocity that code gives it; it does not move by itself. */
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1.0f;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void MoveRotation(float angle)
        {
            // The rotation is set at once, unlike Unity, which applies MoveRotation during the
            // next physics step.
            transform.rotation = Quaternion.Euler(0, 0, angle);
        }

        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class FixedJoint2D : Behaviour
    {
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; private set; }
        public ContactPoint2D[] contacts { get; private set; }

        internal Collision2D(Collider2D collider, Vector2 point)
        {
            this.collider = collider;
            contacts = new ContactPoint2D[] { new ContactPoint2D { point = point } };
        }
    }

    public static class Physics2D
    {
        /* A collider on an active object in the mask whose position lies within the radius. */
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                // Only the collider's transform position is tested against the radius, unlike
                // Unity, which tests the collider's shape for overlap with the circle.
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Vector2.Distance(c.transform.position, point) <= radius)
                {
                    return c;
                }
            }
            return null;
        }
    }

    public class ParticleSystem : Component
    {
        private bool emitting = true;
        public float startSpeed = 5.0f;
        public float startSize = 1.0f;

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public bool enabled
            {
                get { return system.emitting; }
                set { system.emitting = value; }
            }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule { system = this }; }
        }

        public void Stop()
        {
            emitting = false;
        }
    }

    /* No sound device: a source plays from Play on. */
    public class AudioSource : Behaviour
    {
        public float volume = 1.0f;
        public float pitch = 1.0f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, unlike Unity, where it turns false once a clip that
            // does not loop ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /* Holds its parameters; GetFloat and Parameters let the host read them. */
    public class Animator : Behaviour
    {
        [NonSerialized]
        private Dictionary<string, object> parameters = new Dictionary<string, object>();

        public IReadOnlyDictionary<string, object> Parameters
        {
            get { return parameters; }
        }

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }

        public float GetFloat(string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? (float)value : 0.0f;
        }
    }

    public class TrailRenderer : Component
    {
        public float time = 1.0f;
    }

    public class Camera : Behaviour
    {
        /* The first active camera. */
        public static Camera main
        {
            // The camera's tag is ignored, unlike Unity, which returns only a camera tagged
            // MainCamera.
            get { return Object.FindObjectOfType<Camera>(); }
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    /* A blank placeholder for art. */
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
