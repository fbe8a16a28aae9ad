/*
 * Registers DESmothStatus as this figure's status enum; the moth's parts read and set it.
 */
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using UnityEngine;
namespace landaRia.Project.Roof
{
	public class DESmoth : DESfigure
	{
		protected override void Init()
		{
			this.GetStatus().SetEnum<DESmothStatus>();
		}
	}
}
