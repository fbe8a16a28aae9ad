/*
 * Gives an animation component typed access to its owning DESfigure, to that figure's room and
 * status, and to a DESaudio on the same object. The figure comes from GetInter and the room comes
 * through the figure, and both are cached once found.
 */
using UnityEngine;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Audio;
using landaRia.System.Base;

namespace landaRia.Project
{
	public class DESfigureAnim : DESanim
	{
		private DESroom figureRoom;
		private DESfigure figureParent;
		private DESaudio audioManager;
		
		public DESroom GetRoom()
		{
			if (figureRoom == null)
			{
				figureRoom = GetInter<DESfigure>().GetRoom();
			}
			return figureRoom;
		}
		
		public T GetRoom<T>() where T : DESroom
		{
			if (figureRoom == null)
			{
				GetRoom();
			}
			return figureRoom as T;
		}
		
		public DESfigure GetFigure()
		{
			if (figureParent == null)
			{
				figureParent = GetInter<DESfigure>();
			}
			return figureParent;
		}
		
		public T GetFigure<T>() where T : DESfigure
		{
			if (figureParent == null)
			{
				GetFigure();
			}
			// Returns null when the figure is not a T.
			return figureParent as T;
		}
		
		public DESstatus GetStatus()
		{
			return GetFigure().GetStatus();
		}
		
		public DESaudio GetAudio()
		{
			if (audioManager == null)
			{
				audioManager = GetComponent<DESaudio>();
				if (audioManager != null)
				{
					// Unlike DESfigure.GetAudio, this sets the room master for any DESaudio found,
					// with no sync check.
					audioManager.SetMaster(GetRoom().GetMaster());
				}
			}
			return audioManager;
		}
	}
}
