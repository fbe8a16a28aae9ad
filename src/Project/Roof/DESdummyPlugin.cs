/*
 * Shows the open sprite when the owning figure's audio plugin raises its inside event and the
 * closed sprite on its outside event. A status named idle resets it to open.
 */
using UnityEngine;
using System;

using landaRia.Utilities.Audio;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Roof
{
	public class DESdummyPlugin : DESfigureAnim 
	{
		enum DESdummyPluginSprites { open, closed }





		protected override void Init()
		{
			GetStatus().OnStatusEvent += OnStatus;

			GetSprite().SetEnum<DESdummyPluginSprites>();

			DESaudio audio = GetFigure().GetAudio();

			audio.GetPlugin().OnInsideEvent += OnInside;
			audio.GetPlugin().OnOutsideEvent += OnOutside;
		}


		void OnStatus(DESevent eventObject)
		{
			// The status is read as a plain Enum and compared by name, so this works whatever enum
			// type the status was given.
			Enum status = GetStatus().GetValue<Enum>();

			if(status.ToString() == "idle")
			{
				GetSprite().SetDisplay(DESdummyPluginSprites.open);
			}
		}


		void OnInside(DESevent eventObject)
		{
			GetSprite().SetDisplay(DESdummyPluginSprites.open);
		}


		void OnOutside(DESevent eventObject)
		{
			GetSprite().SetDisplay(DESdummyPluginSprites.closed);
		}

	}

}
