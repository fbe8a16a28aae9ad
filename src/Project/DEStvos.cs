/*
 * A focus target for directional input. SetTouch forwards a touch either to the enclosing figure
 * or, when randomList has entries, to those entries in shuffled rounds. GetPosition gives the
 * point to aim at.
 */
using UnityEngine;
using System.Collections.Generic;
using landaRia.System.Base;
using landaRia.System.Client;
using landaRia.Utilities.Events;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using HedgehogTeam.EasyTouch;

namespace landaRia.Project
{
    public class DEStvos : MonoBehaviour
    {
        public float swipeAngle;
        public float swipeDistance;
        public float swipeCalc;
        public DESfigure[] randomList;
        private DESfigure figureObject;
        private Transform anglePosition;
        private List<DESfigure> randomCopy;
        private DESfigure randomLast;
		
		private void Awake()
		{
            // The enclosing figure is looked up only when randomList is empty, so a filled list
            // always takes the random path.
            if (randomList == null || randomList.Length == 0)
            {
                figureObject = GetComponentInParent<DESfigure>();
            }
            // Uses the first child's position if there is one, otherwise this object's own
            // position.
            anglePosition = transform.childCount <= 0 ? transform : transform.GetChild(0);
        }
        
		public void SetTouch()
		{
            if (figureObject != null)
            {
                figureObject.SetTouch();
            }
            else if (randomList.Length > 0)
            {
                // When a round is used up, a fresh copy is shuffled by DESrandom.List, which is
                // also given the last pick.
                if (randomCopy == null || randomCopy.Count == 0)
                {
                    randomCopy = new List<DESfigure>(randomList);
                    DESrandom.List(randomCopy, randomLast);
                }
                // Each touch takes the head of the round. Example: with three entries, three
                // touches reach each entry once before a new round starts.
                randomLast = randomCopy[0];
                randomCopy.RemoveAt(0);
                randomLast.SetTouch();
            }
        }

        public Vector3 GetPosition()
        {
            return anglePosition.position;
        }
    }
}
