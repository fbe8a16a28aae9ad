/*
 * Plays the owning figure's animator in its play state when the figure is shown and clears it when
 * the figure is hidden, with both handlers hooked to the figure's events in Init.
 */
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;

namespace landaRia.Project.Bath
{
	/// <seealso cref="landaRia.Project.Roof.DESfigureAnim" />
	public class DESbatHead : DESfigureAnim
	{
		protected override void Init()
		{
			this.GetFigure().OnShowEvent += this.OnShow;
			this.GetFigure().OnHideEvent += this.OnHide;
		}
		/// <param name="eventObject">The event object.</param>
		private void OnShow(DESevent eventObject)
		{
			this.GetMecanim().SetState(DESstateID.play).SetPlay();
		}
		/// <param name="eventObject">The event object.</param>
		private void OnHide(DESevent eventObject)
		{
			this.GetMecanim().SetNone();
		}
	}
}
