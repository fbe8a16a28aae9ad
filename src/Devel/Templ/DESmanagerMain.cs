/*
 * On Start, gets the DESstatus, DESsprite, DEScoroutine and DESinvoke managers for this transform
 * with null name arguments. The status manager is bound to the DESmanagerStatus enum and the
 * sprite manager to the DESmanagerSprites enum.
 */
using UnityEngine;

namespace landaRia.Devel.Templ
{
	/// <summary>
	/// Usage
	/// </summary>

	public class DESmanagerMain: MonoBehaviour
	{
        void Start()
		{
            landaRia.Utilities.Manager.DESstatus
                .Find(transform, null)
                .SetEnum<DESmanagerStatus>()
                .SetFirst(); // Default

            landaRia.Utilities.Manager.DESsprite
                .Find(transform, null)
                .SetEnum<DESmanagerSprites>();

            landaRia.Utilities.Manager.DEScoroutine
                .Find(transform, null, null);

            landaRia.Utilities.Manager.DESinvoke
                .Find(transform, null);
		}
	}
}
