/*
 * Collects the DESpath components under this object and runs an endless coroutine that places the
 * child named "tween" along the first path each frame. At least one DESpath is required, or
 * indexing the array throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using landaRia.Utilities.Base;

namespace landaRia.Devel.Templ
{
	/// <summary>
	/// Usage
	/// </summary>

	public class DESpathMain: MonoBehaviour
	{
        DESpath[] pathList;

		void Start()
		{
            pathList = transform.GetComponentsInChildren<DESpath>();
            
            StartCoroutine(Tween());
		}

        IEnumerator Tween()
        {
            float t = 0;
            
            while(true)
            {
                // Dividing by 2 makes t run from 0 to 1 in about two seconds, then wrap back to 0.
                t += Time.deltaTime / 2;
                if(t > 1)
                {
                    t = 0;
                }
                
                Vector3 pos = pathList[0].GetPosition(t);

                transform.FindChild("tween").transform.localPosition = pos;

                yield return null;
            }
        }
	}
}
