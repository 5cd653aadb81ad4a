// A stand-in for the game engine, not the engine: 2D bodies step by velocity and gravity; there is
// no collision detection, so the host reports contacts (Host.Hit, Host.Enter).
using System;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;
        Vector2? moveTo;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints2D.FreezeRotation) != 0;
            set => constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation;
        }

        public void MovePosition(Vector2 target) => moveTo = target;

        // Mass 1: a force acts for one step, an impulse at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
            => velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;

        internal void Step()
        {
            if (moveTo is Vector2 target) position = target;
            moveTo = null;
            velocity.y -= 9.81f * gravityScale * Time.deltaTime;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) velocity.y = 0;
            if (freezeRotation) angularVelocity = 0;
            position += velocity * Time.deltaTime;
            transform.rotation = Quaternion.AngleAxis(angularVelocity * Time.deltaTime, Vector3.forward) * transform.rotation;
        }
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public struct LayerMask
    {
        /// <summary>The engine's layer table: a layer's number is its place here; the host declares it.</summary>
        public static string[] layers = { "Default" };
        public int value;
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public struct ContactFilter2D
    {
        public LayerMask layerMask;
        public void SetLayerMask(LayerMask mask) => layerMask = mask;
    }

    public struct RaycastHit2D
    {
        public Vector2 point, normal;
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        // Colliders have no shapes here, so a ray meets nothing.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;
    }
}
