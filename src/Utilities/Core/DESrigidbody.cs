/*
 * Applies the same change to a transform's Rigidbody2D and, optionally, to the bodies below it.
 * Enable switches bodies between Dynamic and Static. Position and Rotation pass a cache operation
 * through to DEScache for each body. A transform without its own body is skipped silently.
 */
using UnityEngine;

namespace landaRia.Utilities.Core
{

    public static class DESrigidbody
    {
        public static void Enable(Transform transObject, bool enableStatus, bool applyRecursive=true)
        {
            var rigidBody = transObject.GetComponent<Rigidbody2D>();
            if (rigidBody!=null)
            {
                // Dynamic bodies are moved by physics; Static ones are not moved by forces or
                // gravity.
                rigidBody.bodyType = enableStatus ? RigidbodyType2D.Dynamic : RigidbodyType2D.Static;
            }
            
            if (applyRecursive)
            {
                // GetComponentsInChildren also returns the object's own component, so the object's
                // body is set again here. Inactive children are not included.
                var rigidBodyChildren = transObject.GetComponentsInChildren<Rigidbody2D>();
                foreach (var rb in rigidBodyChildren)
                {
                    rb.bodyType = enableStatus ? RigidbodyType2D.Dynamic : RigidbodyType2D.Static;
                }
            }
        }
        
        /// <summary>
        /// Applies the cache operation to this body and, when recursive, to each child body; only
        /// the data type returns a value, read from this object's own body (zero without one).
        /// </summary>
        public static Vector2 Position(DEScacheType cacheType, Transform transObject, bool applyRecursive=true)
        {
            var rigidBody = transObject.GetComponent<Rigidbody2D>();
            if (rigidBody!=null)
            {
                DEScache.Position(cacheType, rigidBody.transform);
            }
            
            if (applyRecursive)
            {
                var rigidBodyChildren = transObject.GetComponentsInChildren<Rigidbody2D>();
                foreach (var rb in rigidBodyChildren)
                {
                    DEScache.Position(cacheType, rb.transform);
                }
            }
            
            // DEScache.Position is called once more on the object's own body to produce the
            // returned value; children's values are never returned.
            return cacheType==DEScacheType.data && rigidBody!=null ? (Vector2)DEScache.Position(cacheType, rigidBody.transform) : Vector2.zero;
        }
        
        public static float Rotation(DEScacheType cacheType, Transform transObject, bool applyRecursive=true)
        {
            var rigidBody = transObject.GetComponent<Rigidbody2D>();
            if (rigidBody!=null)
            {
                DEScache.Rotation(cacheType, rigidBody.transform);
            }
            
            if (applyRecursive)
            {
                var rigidBodyChildren = transObject.GetComponentsInChildren<Rigidbody2D>();
                foreach (var rb in rigidBodyChildren)
                {
                    DEScache.Rotation(cacheType, rb.transform);
                }
            }
            
            // Only the z component of DEScache.Rotation's result is returned. As with Position, 0
            // is returned for other cache types or when the object has no body of its own.
            return cacheType==DEScacheType.data && rigidBody!=null ? DEScache.Rotation(cacheType, rigidBody.transform).z : 0;
        }
    }
}
