// Stand-in for Unity's engine, not Unity itself: plain physics with no physics engine. Bodies move
// by their velocity each fixed step, with no gravity and no collision response; contacts come from
// the host through SendMessage("OnTriggerEnter") or SendMessage("OnCollisionEnter").
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>
        /// Force acts over one fixed step: velocity grows by force / mass * fixedDeltaTime. Impulse
        /// acts at once: velocity grows by force / mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity = velocity + force * ((mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime) / mass);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual bool Reaches(Vector3 point, float radius)
        {
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Reaches(Vector3 point, float radius)
        {
            Vector3 middle = transform.position + center;
            float dx = Math.Max(Math.Abs(point.x - middle.x) - size.x / 2f, 0f);
            float dy = Math.Max(Math.Abs(point.y - middle.y) - size.y / 2f, 0f);
            float dz = Math.Max(Math.Abs(point.z - middle.z) - size.z / 2f, 0f);
            return dx * dx + dy * dy + dz * dz <= radius * radius;
        }
    }

    public class Collision
    {
        private readonly Collider m_collider;

        public Collision(Collider collider)
        {
            m_collider = collider;
        }

        public GameObject gameObject
        {
            get { return m_collider.gameObject; }
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Active colliders on the mask's layers whose box reaches the sphere.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> hits = new List<Collider>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.Reaches(position, radius))
                {
                    hits.Add(collider);
                }
            }
            return hits.ToArray();
        }
    }
}
