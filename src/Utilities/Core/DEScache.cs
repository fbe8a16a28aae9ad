/*
 * Static snapshot store for transform values, with separate maps for local position, rotation, a
 * packed move value and scale. Each method takes a DEScacheType: save records the current value,
 * restore writes the stored value back, data returns it, and unset removes it. The maps are static
 * and keyed by Transform reference, so every caller shares them. A value saved in one place can be
 * restored anywhere else until it is unset.
 */
using UnityEngine;
using System.Collections.Generic;

namespace landaRia.Utilities.Core
{
    public static class DEScache
    {
        /// <summary>
        /// Each map is null until the first save of its own kind, so restoring rotation does not
        /// depend on a position having been saved.
        /// </summary>
        private static Dictionary<Transform, Vector3> transPosition;
        private static Dictionary<Transform, Vector3> transRotation;
        private static Dictionary<Transform, Vector3> transMove;
        private static Dictionary<Transform, Vector3> transScale;

        #region Position

        public static Vector3 Position(DEScacheType cacheType, Transform transTarget)
        {
            if (cacheType == DEScacheType.save)
            {
                // Maps are created lazily on the first save; until then restore, data and unset do
                // nothing.
                transPosition = transPosition == null ?
                    new Dictionary<Transform, Vector3>() : transPosition;

                if (transTarget != null)
                {
                    // A later save for the same transform overwrites the earlier snapshot.
                    transPosition[transTarget] = transTarget.localPosition;
                }
            }
            else if (cacheType == DEScacheType.restore)
            {
                // Restore keeps the entry, so the same snapshot can be restored repeatedly until
                // it is unset.
                if (transPosition != null && transPosition.ContainsKey(transTarget))
                {
                    transTarget.localPosition = transPosition[transTarget];
                }
            }
            else if (cacheType == DEScacheType.data)
            {
                if (transPosition != null && transPosition.ContainsKey(transTarget))
                {
                    return transPosition[transTarget];
                }
            }
            else if (cacheType == DEScacheType.unset)
            {
                if (transPosition != null && transPosition.ContainsKey(transTarget))
                {
                    transPosition.Remove(transTarget);
                }
            }

            // Every mode except a successful data lookup returns zero, so data for a transform
            // that was never saved looks the same as a stored zero vector.
            return Vector3.zero;
        }
        #endregion

        #region Rotation

        public static Vector3 Rotation(DEScacheType cacheType, Transform transTarget)
        {
            if (cacheType == DEScacheType.save)
            {
                transRotation = transRotation == null ?
                    new Dictionary<Transform, Vector3>() : transRotation;

                if (transTarget != null)
                {
                    // localEulerAngles is stored in the form Unity reports it, so a z rotation set
                    // to -90 is saved as 270.
                    transRotation[transTarget] = transTarget.localEulerAngles;
                }
            }
            else if (cacheType == DEScacheType.restore)
            {
                if (transRotation != null && transRotation.ContainsKey(transTarget))
                {
                    transTarget.localEulerAngles = transRotation[transTarget];
                }
            }
            else if (cacheType == DEScacheType.data)
            {
                if (transRotation != null && transRotation.ContainsKey(transTarget))
                {
                    return transRotation[transTarget];
                }
            }
            else if (cacheType == DEScacheType.unset)
            {
                if (transRotation != null && transRotation.ContainsKey(transTarget))
                {
                    transRotation.Remove(transTarget);
                }
            }

            return Vector3.zero;
        }
        #endregion

        #region Move (SetPosition's X,Y + SetRotation's Z)

        public static Vector3 Move(DEScacheType cacheType, Transform transTarget)
        {
            if (cacheType == DEScacheType.save)
            {
                transMove = transMove == null ?
                    new Dictionary<Transform, Vector3>() : transMove;

                if (transTarget != null)
                {
                    // The move value packs local x and y position with z rotation: position (3, 4,
                    // -1) and rotation (0, 0, 45) are stored as (3, 4, 45).
                    Vector3 vector = transTarget.localPosition;
                    vector.z = transTarget.localEulerAngles.z;

                    transMove[transTarget] = vector;
                }
            }
            else if (cacheType == DEScacheType.restore)
            {
                if (transMove != null && transMove.ContainsKey(transTarget))
                {
                    // Restore keeps the transform's current z position and rebuilds x and y from
                    // the snapshot.
                    transTarget.localPosition = new Vector3(transMove[transTarget].x, transMove[transTarget].y, transTarget.localPosition.z);
                    // The x and y rotation are set to 0 here, so only the z angle survives a move
                    // restore.
                    transTarget.localEulerAngles = new Vector3(0F, 0F, transMove[transTarget].z);
                }
            }
            else if (cacheType == DEScacheType.data)
            {
                if (transMove != null && transMove.ContainsKey(transTarget))
                {
                    return transMove[transTarget];
                }
            }
            else if (cacheType == DEScacheType.unset)
            {
                if (transMove != null && transMove.ContainsKey(transTarget))
                {
                    transMove.Remove(transTarget);
                }
            }

            return Vector3.zero;
        }
        #endregion

        #region Scale

        /// <summary>
        /// Same save, restore, data and unset rules as Position, applied to local scale.
        /// </summary>
        public static Vector3 Scale(DEScacheType cacheType, Transform transTarget)
        {
            if (cacheType == DEScacheType.save)
            {
                transScale = transScale == null ?
                    new Dictionary<Transform, Vector3>() : transScale;

                if (transTarget != null)
                {
                    transScale[transTarget] = transTarget.localScale;
                }
            }
            else if (cacheType == DEScacheType.restore)
            {
                if (transScale != null && transScale.ContainsKey(transTarget))
                {
                    transTarget.localScale = transScale[transTarget];
                }
            }
            else if (cacheType == DEScacheType.data)
            {
                if (transScale != null && transScale.ContainsKey(transTarget))
                {
                    return transScale[transTarget];
                }
            }
            else if (cacheType == DEScacheType.unset)
            {
                if (transScale != null && transScale.ContainsKey(transTarget))
                {
                    transScale.Remove(transTarget);
                }
            }

            return Vector3.zero;
        }
        #endregion
    }
}
