// Stand-in for the Unity engine's 2D physics, not the engine: gravity and velocity move bodies,
// colliders on the layer "Ground" are flat floors whose friction slows resting bodies, rays look
// down at colliders as flat lines.
// Other contacts come from the host (Engine.Touch).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        internal GameObject floor;

        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        /// <summary>Impulse adds force/mass to the velocity, Force that times the fixed step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1f : Engine.FixedStep) / mass);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
    }

    public class PhysicsMaterial2D : Object
    {
        public PhysicsMaterial2D(string name) { this.name = name; }
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AreaEffector2D : Component
    {
        public int colliderMask;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };

        /// <summary>Built-in layers keep their numbers; any other name gets the next free one from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer))
                layers[layerName] = layer = layers.Count + 3;
            return layer;
        }
    }

    public static class Physics2D
    {
        public const float Gravity = -9.81f;
        /// <summary>The engine's default friction of a body resting on a floor.</summary>
        internal const float Friction = 0.4f;

        /// <summary>The first active collider on a masked layer within distance along a downward ray.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float best = float.MinValue;
            foreach (Collider2D collider in Colliders())
            {
                float y = collider.transform.position.y;
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && y <= origin.y + 1e-4f && y >= origin.y - distance && y > best)
                {
                    best = y;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        private static List<Collider2D> Colliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject gameObject in Engine.Active())
                found.AddRange(gameObject.GetComponents<Collider2D>());
            return found;
        }

        /// <summary>One fixed step: gravity, motion, landing on or rising off a floor, and friction on it.</summary>
        internal static void Step()
        {
            int ground = LayerMask.NameToLayer("Ground");
            List<GameObject> floors = new List<GameObject>();
            List<Rigidbody2D> bodies = new List<Rigidbody2D>();
            foreach (GameObject gameObject in Engine.Active())
            {
                bodies.AddRange(gameObject.GetComponents<Rigidbody2D>());
                foreach (Collider2D collider in gameObject.GetComponents<Collider2D>())
                    if (!collider.isTrigger && gameObject.layer == ground && gameObject.GetComponent<Rigidbody2D>() == null)
                        floors.Add(gameObject);
            }
            foreach (Rigidbody2D body in bodies)
            {
                Vector3 at = body.transform.position;
                body.velocity.y += Gravity * body.gravityScale * Engine.FixedStep;
                float x = at.x + body.velocity.x * Engine.FixedStep;
                float y = at.y + body.velocity.y * Engine.FixedStep;
                GameObject below = null;
                foreach (GameObject floor in floors)
                    if (floor.transform.position.y <= at.y + 1e-4f && (below == null || floor.transform.position.y > below.transform.position.y))
                        below = floor;
                if (below != null && body.velocity.y <= 0 && y <= below.transform.position.y)
                {
                    y = below.transform.position.y;
                    body.velocity.y = 0;
                    body.velocity.x -= Math.Sign(body.velocity.x) * Math.Min(Math.Abs(body.velocity.x), Friction * -Gravity * Engine.FixedStep);
                    if (body.floor == null)
                    {
                        body.floor = below;
                        Engine.Send(body.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = below });
                        Engine.Send(below, "OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject });
                    }
                }
                else if (body.floor != null && y > body.floor.transform.position.y)
                {
                    GameObject left = body.floor;
                    body.floor = null;
                    Engine.Send(body.gameObject, "OnCollisionExit2D", new Collision2D { gameObject = left });
                    Engine.Send(left, "OnCollisionExit2D", new Collision2D { gameObject = body.gameObject });
                }
                body.transform.position = new Vector3(x, y, at.z);
            }
        }
    }
}
