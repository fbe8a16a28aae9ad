/*
 * A tub figure whose status holds DEStubStatus values. A touch advances it with SetNext, except
 * while the status is show, so touches during show are ignored.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;

namespace landaRia.Project.Bath
{
	public class DEStub : DESfigure
	{
		// Protected Methods

		protected override void Init()
		{
			OnTouchEvent += OnTouch;

			GetStatus().SetEnum<DEStubStatus>();
		}


		// Private Methods

		private void OnTouch(DESevent eventObject)
		{
			if (!GetStatus().IsValue(DEStubStatus.show))
			{
				GetStatus().SetNext();
			}
		}
	}
}
