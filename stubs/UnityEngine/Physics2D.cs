// Stands in for the Unity engine's 2D physics: BoxCollider2D and Physics2D.Raycast against the boxes.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    /// <summary>
    /// A box of that size centred on its transform's position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// When false, a box that holds the ray's origin is passed through.
        /// </summary>
        public static bool queriesStartInColliders = true;

        /// <summary>
        /// The nearest enabled box of an active object that the ray crosses.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            float nearest = float.PositiveInfinity;
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                if (!box.enabled) continue;
                Vector2 centre = box.transform.position;
                if (!Cross(origin.x, direction.x, centre.x - box.size.x / 2f, centre.x + box.size.x / 2f, out float nearX, out float farX)) continue;
                if (!Cross(origin.y, direction.y, centre.y - box.size.y / 2f, centre.y + box.size.y / 2f, out float nearY, out float farY)) continue;
                float enter = Math.Max(nearX, nearY), exit = Math.Min(farX, farY);
                if (exit < enter || exit < 0f) continue;
                if (enter <= 0f && !queriesStartInColliders) continue;
                float distance = Math.Max(enter, 0f);
                if (distance >= nearest) continue;
                nearest = distance;
                hit.collider = box;
            }
            return hit;
        }

        /// <summary>
        /// The stretch of the ray, in units of direction, that lies between low and high on one axis.
        /// </summary>
        static bool Cross(float origin, float direction, float low, float high, out float enter, out float exit)
        {
            if (Math.Abs(direction) < 1e-9f)
            {
                enter = float.NegativeInfinity;
                exit = float.PositiveInfinity;
                return origin >= low && origin <= high;
            }
            float a = (low - origin) / direction, b = (high - origin) / direction;
            enter = Math.Min(a, b);
            exit = Math.Max(a, b);
            return true;
        }
    }
}
