/*
 * Only registers DESladlesStatus as this figure's status enum. The figure has no event handlers of
 * its own.
 */
using UnityEngine;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.Project.Kitchen
{
    public class DESladles : DESfigure
    {
        // Init [ override ]
        #region Init
        protected override void Init()
        {
            this.GetStatus().SetEnum<DESladlesStatus>();
        }
        #endregion
    }
}
