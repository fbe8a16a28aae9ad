/*
 * Makes the ghost's body float while the shared ghost status is step01, and hides it and pauses
 * its motion on idle. Init builds a looping scale wobble and an 80 second looping path tween over
 * the DESpath on the same object, with every bezier segment eased QuadInOut.
 */
using landaRia.Utilities.Base;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Roof
{
	/// <seealso cref="landaRia.Project.Roof.DESfigureAnim" />
	public class DESghostBody : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetStatus().OnStatusEvent += this.OnStatus;
			this.GetSprite().SetTrans(base.transform).SetHide();
			// Registers this sprite manager as a conflict of the owning figure's sprite manager.
			this.GetFigure().GetSprite().SetConflict(this.GetSprite());
			// Y scale changes by -0.02 over 10 s, and X scale changes by 0.04 over 5 s with sine
			// easing; both repeat without end.
			this.GetTween().SetTrans("ghost_body").SetRepeat(-1).SetState(20f).SetProp(10f).SetRepeat(-1).SetLoop(0f).SetListen(new iDEStweenCalc[]
			{
				DEStweenListen.Change(DEStweenValue.scaleY, -0.02f)
			}).SetTime().SetProp(5f).SetRepeat(-1).SetLoop(0f).SetEase(DESeasing.SineInOut).SetListen(new iDEStweenCalc[]
			{
				DEStweenListen.Change(DEStweenValue.scaleX, 0.04f)
			});
			// GetComponent returns null when no DESpath is present, and the next line would then
			// fail, so this object needs one.
			DESpath path = base.GetComponent<DESpath>();
			var bezier = path.GetBezier();
			for (int i = 0; i < bezier.Count; i++)
			{
				bezier[i].ease = DESeasing.QuadInOut;
			}
			this.GetTween(DEStweenNames.path).SetRepeat(-1).SetProp(80f).SetListen(new iDEStweenCalc[]
			{
				DEStweenListen.Path(path, false, 0f)
			});
		}

		/// <param name="eventObject">The event object.</param>
		private void OnStatus(DESevent eventObject)
		{
			DESghostStatus ghostStatus = this.GetStatus().GetValue<DESghostStatus>();
			if (ghostStatus == DESghostStatus.idle)
			{
				this.GetSprite().SetHide();
				this.GetTween().SetPause();
				this.GetTween(DEStweenNames.path).SetPause();
				return;
			}
			// Any status other than idle and step01 leaves the body and its tweens as they are.
			if (ghostStatus != DESghostStatus.step01)
			{
				return;
			}
			this.GetSprite().SetShow();
			this.GetTween().SetStart();
			this.GetTween(DEStweenNames.path).SetStart();
		}
	}
}
