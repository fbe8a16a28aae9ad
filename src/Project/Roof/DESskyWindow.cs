/*
 * Plays the parent's current sky animation on this window when the parent's position status equals
 * positionCurrent, a public field set per instance. Hiding the parent clears the mecanim state.
 */
using UnityEngine;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public class DESskyWindow : DESfigureAnim 
	{
		DESstatus	statusAnimation;


		public DESskyPosition positionCurrent;


		protected override void Init()
		{
			GetFigure()
				.GetStatus(DESskyManager.position)
				.OnStatusEvent += OnStatus;

			GetFigure().OnHideEvent += OnHide;


			// The status is cached once, and its value is read at each position change, so it has
			// to be set before the position.
			statusAnimation =  GetFigure().GetStatus(DESskyManager.animation);
		}


		void OnStatus(DESevent<DESstatus> eventObject)
		{
			if(eventObject.target.IsValue(positionCurrent))
			{
				DESskyAnimation animation = statusAnimation.GetValue<DESskyAnimation>();

				GetMecanim()
					.SetState(animation)
					.SetPlay();
			}
		}

		
		void OnHide(DESevent eventObject)
		{
			GetMecanim()
			.SetNone();
		}

	}

}
