/*
 * Static helpers for 2D colliders: turning them on or off under a transform, listing or testing
 * the colliders under a screen point, and disabling collisions between two object trees.
 */
using System.Collections.Generic;
using UnityEngine;

namespace landaRia.Utilities.Core
{
    public static class DEScollider
    {
        // Enable or Disable
        public static void Enable(Transform transObject, bool enableStatus, bool applyRecursive = true)
        {
            // apply itself
            Collider2D collider2D = transObject.GetComponent<Collider2D>();
            if (collider2D != null)
            {
                collider2D.enabled = enableStatus;
            }

            // apply for childs
            if (applyRecursive)
            {
                // GetComponentsInChildren also returns the object's own collider, so with
                // recursion it is set a second time. Colliders on inactive children are not
                // included.
                Collider2D[] collider2Ds = transObject.GetComponentsInChildren<Collider2D>();
                foreach (Collider2D item in collider2Ds)
                {
                    item.enabled = enableStatus;
                }
            }
        }

        // Get on position (top first to below in list)
        public static List<Collider2D> Position(Vector3 positionObject)
        {
            Ray ray = Camera.main.ScreenPointToRay(positionObject);
            // The screen point is turned into a ray from the main camera; Physics2D.RaycastAll
            // returns its hits ordered by distance, which gives the top-to-bottom list order.
            RaycastHit2D[] raycast = Physics2D.RaycastAll(ray.origin, ray.direction);

            List<Collider2D> colliders = new List<Collider2D>();
            foreach (RaycastHit2D item in raycast)
            {
                // The list may be empty, and no filtering by layer or trigger is done.
                colliders.Add(item.collider);
            }

            return colliders;
        }

        // Test is position is on
        public static bool Test(Collider2D colliderObject, Vector3 positionObject)
        {
            Ray ray = Camera.main.ScreenPointToRay(positionObject);
            RaycastHit2D[] raycast = Physics2D.RaycastAll(ray.origin, ray.direction);

            foreach (RaycastHit2D item in raycast)
            {
                // This is true if the collider is anywhere among the hits, not only the closest
                // one.
                if (item.collider == colliderObject)
                {
                    return true;
                }
            }

            return false;
        }

        // Ignore collision
        public static void Ignore(Transform firstTransform, Transform secondTransform)
        {
            Collider2D[] firstObject = firstTransform.GetComponentsInChildren<Collider2D>();
            Collider2D[] secondObject = secondTransform.GetComponentsInChildren<Collider2D>();

            foreach (Collider2D collFirst in firstObject)
            {
                foreach (Collider2D collSecond in secondObject)
                {
                    // Every collider of the first tree is paired with every collider of the
                    // second, so 3 and 4 colliders give 12 ignored pairs.
                    Physics2D.IgnoreCollision(collFirst, collSecond, true);
                }
            }
        }
    }
}
