/*
 * Serializable record of one DESprops variant: its transform and the name and local values
 * captured by SetUpdate.
 */
using UnityEngine;
using System;

namespace landaRia.Utilities.Base
{
    [Serializable]
    public class DESpropsConfig
    {
        public string name;
        public Transform trans;
        public Vector3 position = Vector3.zero;
        public Vector3 rotation = Vector3.zero;
        public Vector3 scale = Vector3.zero;

        #region Getter/Setter
        /// <summary>
        /// Packs position x and y with rotation z: position (1, 2, 5) with rotation (0, 0, 90)
        /// gives (1, 2, 90).
        /// </summary>
        public Vector3 move
        {
            get { return new Vector3(position.x, position.y, rotation.z); }
        }
        #endregion
    }
}
