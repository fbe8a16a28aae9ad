/*
 * Shakes one of five child sprites whenever the beat master raises a beat event, picking the
 * sprite by the event's referer string. Start subscribes to OnBeatEvent on the DESmaster reached
 * through the sibling named "beatMaster", then saves each sprite's local position in DEScache.
 * OnBeat restores that saved position before starting a new 0.2-second shake, so every shake
 * begins from the rest position saved at startup.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Base;

namespace landaRia.Devel.Beat
{
	/// <summary>
	/// DESb observe.
	/// </summary>
	public class DESbeatObserve : MonoBehaviour
	{
		Transform top, right, bottom, left, center;
		
		void Start()
		{
			// The lookup goes through the parent, so the "beatMaster" object must be a sibling of
			// this one.
			DESbeatMaster beatMaster = DEStransform.Children(transform.parent, "beatMaster").GetComponent<DESbeatMaster>();
			beatMaster.GetMaster().OnBeatEvent += OnBeat;
			
			top = DEStransform.Children(transform, "sprite_top");
			DEScache.Position(DEScacheType.save, top);
			right = DEStransform.Children(transform, "sprite_right");
			DEScache.Position(DEScacheType.save, right);
			bottom = DEStransform.Children(transform, "sprite_bottom");
			DEScache.Position(DEScacheType.save, bottom);
			left = DEStransform.Children(transform, "sprite_left");
			DEScache.Position(DEScacheType.save, left);
			center = DEStransform.Children(transform, "sprite_center");
			DEScache.Position(DEScacheType.save, center);
		}
		
		/// <summary>
		/// Referers not listed here are ignored, and so is a non-string referer, which the as cast
		/// turns into null.
		/// </summary>
		void OnBeat(DESreferer eventObject)
		{
			string referer = eventObject.referer as string;
			
			if(referer == "whole")
			{
				DEScache.Position(DEScacheType.restore, top);
				StartCoroutine(DESroutine.Shake(DESroutineType.Duration, top, 0.1f, 0.01f, 0.2f, false).GetEnumerator());
			}
			else if(referer == "half")
			{
				DEScache.Position(DEScacheType.restore, bottom);
				StartCoroutine(DESroutine.Shake(DESroutineType.Duration, bottom, 0.1f, 0.01f, 0.2f, false).GetEnumerator());
			}
			else if(referer == "quarter1")
			{
				DEScache.Position(DEScacheType.restore, right);
				StartCoroutine(DESroutine.Shake(DESroutineType.Duration, right, 0.1f, 0.01f, 0.2f, false).GetEnumerator());
			}
			else if(referer == "quarter2")
			{
				DEScache.Position(DEScacheType.restore, left);
				StartCoroutine(DESroutine.Shake(DESroutineType.Duration, left, 0.1f, 0.01f, 0.2f, false).GetEnumerator());
			}
			else if(referer == "double")
			{
				DEScache.Position(DEScacheType.restore, center);
				StartCoroutine(DESroutine.Shake(DESroutineType.Duration, center, 0.1f, 0.01f, 0.2f, false).GetEnumerator());
			}
		}
	}
}
