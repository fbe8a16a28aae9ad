/*
 * On Start, passes this transform, "collider", the OnTouch handler and the OnBegin and OnTouch
 * event types to the DESinput singleton's SetFind. The handler only logs the event it receives.
 */
using UnityEngine;
using landaRia.Utilities.Events;
using landaRia.System.Client;

namespace landaRia.Devel.Templ
{
	/// <summary>
	/// Usage
	/// </summary>

	public class DEStemplMain: MonoBehaviour
	{
		void Start()
		{
            DESinput
                .Instance
                .SetFind(
                    transform,
                    "collider",
                    OnTouch,
                    DESinputEvents.OnBegin,
                    DESinputEvents.OnTouch 
                );
        }

		void OnTouch(DESevent eventObject)
		{
            Debug.Log(eventObject);
		}
    }
}
