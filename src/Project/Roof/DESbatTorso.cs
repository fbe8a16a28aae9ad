using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;
using UnityEngine;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigureAnim" />
	public class DESbatTorso : DESfigureAnim
	{
		private enum DESbatTorsoSprites
		{
			closed,
			open
		}

		private enum DESbatTorsoRandom
		{
			bat_garmentNone,
			bat_garmentSuit,
			bat_garmentBikini,
			bat_garmentSheep,
			bat_garmentBee,
			bat_garmentXmas
		}

		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetEnum<DESbatTorsoSprites>();
			this.GetSprite(DESmanagerNames.random).SetEnum<DESbatTorsoRandom>();
			// Out of the xmas season the xmas garment is hidden and left out of the draw; being
			// last, the other garments keep their indices and tracks.
			if (!DEShouse.xmas)
			{
				this.GetSprite(DESmanagerNames.random).SetBlank(DESbatTorsoRandom.bat_garmentXmas).SetRemove(this.GetSprite(DESmanagerNames.random).GetRenderer(DESbatTorsoRandom.bat_garmentXmas).ToArray());
			}
			this.GetFigure().OnShowEvent += this.OnShow;
			this.GetFigure().OnHideEvent += this.OnHide;
			Vector3 start = new Vector3(0.9f, 0.95f, 1f);
			Vector3 startTo = new Vector3(0.95f, 1f, 1f);
			Vector3 end = new Vector3(1f, 1f, 1f);
			Vector3 endTo = new Vector3(1.05f, 1.05f, 1f);
			// Endless breathing: 2.5s out to a random scale between 0.9 and 0.95 wide, then 2.5s
			// in to between 1 and 1.05.
			this.GetTween().SetState(24f).SetRepeat(-1).SetTime().SetRepeat(-1).SetTrans("closed").SetProp(2.5f, 0.5f).SetEase(DESeasing.QuadOut).SetListen(new iDEStweenCalc[]
			{
				DEStweenListen.Random(DEStweenValue.scale, start, startTo)
			}).SetProp(2.5f, 0.5f).SetEase(DESeasing.QuadIn).SetListen(new iDEStweenCalc[]
			{
				DEStweenListen.Random(DEStweenValue.scale, end, endTo)
			});
			// On opening, the torso widens on X from half to full size with an overshoot over
			// 0.28s.
			this.GetTween(DESbatTorsoSprites.open).SetTrans("open").SetProp(0.28f).SetEase(DESeasing.BackOut).SetListen(new iDEStweenCalc[]
			{
				DEStweenListen.Target(DEStweenValue.scaleX, 1f, 0.5f)
			});
		}
		/// <param name="eventObject">The event object.</param>
		private void OnStatus(DESevent eventObject)
		{
			DESbatStatus batStatus = this.GetStatus().GetValue<DESbatStatus>();
			if (batStatus == DESbatStatus.idle)
			{
				this.GetSprite().SetDisplay(DESbatTorsoSprites.closed);
				this.GetSprite(DESmanagerNames.random).SetHide();
				return;
			}
			if (batStatus == DESbatStatus.play)
			{
				this.GetSprite().SetDisplay(DESbatTorsoSprites.open);
				this.GetTween(DESbatTorsoSprites.open).SetStart();
				// The random garment index doubles as the audio track, so tracks 0 to 5 must line
				// up with the garment enum order; in the xmas season the xmas garment is the first
				// pick.
				int track = (!DEShouse.xmas) ? this.GetSprite(DESmanagerNames.random).SetRandom() : this.GetSprite(DESmanagerNames.random).SetRandom(DESbatTorsoRandom.bat_garmentXmas);
				this.GetFigure().GetAudio().SetTrack(track).SetPlay();
				return;
			}
			if (batStatus != DESbatStatus.close)
			{
				return;
			}
			// Track 6 sits just after the six garment tracks and is the closing sound.
			this.GetFigure().GetAudio().SetTrack(6).SetPlay();
			this.GetSprite().SetDisplay(DESbatTorsoSprites.closed);
			this.GetSprite(DESmanagerNames.random).SetHide();
		}

		/// <param name="eventObject">The event object.</param>
		private void OnShow(DESevent eventObject)
		{
			this.GetTween().SetStart();
		}

		/// <param name="eventObject">The event object.</param>
		private void OnHide(DESevent eventObject)
		{
			this.GetTween().SetPause();
			// The garment is hidden on hide so it does not show again with the next appearance.
			this.GetSprite(DESmanagerNames.random).SetHide();
		}
	}
}
