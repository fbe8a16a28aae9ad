/*
 * Places the object at one of several preset local positions, chosen on Awake from the main
 * camera's aspect ratio, which is bucketed into three indexes.
 */
using UnityEngine;

namespace landaRia.Utilities.Base
{
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public class DESratio : MonoBehaviour
    {
        public Vector3[] positions;

        // ------------------------------------------------------------------------
        // UnityEngine

        void Awake ()
        {
            SetPosition();
        }
        // ------------------------------------------------------------------------
        // Core methods methods

        // Get value ratio
        public float GetValue()
        {
            // The aspect ratio is rounded to two decimals: 1920x1080 gives 177.78, which rounds to
            // 178, so 1.78 and index 2; 1024x768 gives 1.33 and index 0.
            return Mathf.Round(100F * Camera.main.pixelWidth / Camera.main.pixelHeight) / 100F;
        }

        // Number Index with a ratio limit (< 1.55 == 0; < 1.75 == 1; otherwise 2)
        public int GetIndex()
        {
            float ratio = GetValue();
            if (ratio < 1.55)
            {
                return 0;
            }
            else if (ratio < 1.75)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        #region Position
        private void SetPosition()
        {
            int index = GetIndex();
            // If positions has fewer entries than the chosen index, the object keeps its current
            // position.
            if ( index > -1 &&
                index < positions.Length )
            {
                transform.localPosition = positions[index];
            }
        }
        #endregion
    }
}
