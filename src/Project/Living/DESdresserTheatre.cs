/*
 * Runs one round of the dresser puppet show each time its status becomes play. It takes the next
 * index pair from a refilled list of pairs, starts both puppets' show tweens with timing based on
 * whether each is a croc, and waits until both report ready. It then sends each puppet on to hide,
 * croc or scream, waits until both report finished, and sets its own status back to idle.
 */
using UnityEngine;
using System.Collections.Generic;
using landaRia.Utilities.Base;
using landaRia.Utilities.Core;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Events;

namespace landaRia.Project.Living
{
	public class  DESdresserTheatre : DESfigureAnim
	{
		/// <summary>
		/// Child puppets in the order GetChildren returns them; the tuple indices refer to this
		/// order, so it needs at least six entries.
		/// </summary>
		private List<DESdresserPuppet> puppetList;
		/// <summary>
		/// Puppets that have reported in the current phase. The list is shared by SetReady and
		/// SetIdle and reaches a count of two once per phase.
		/// </summary>
		private List<DESdresserPuppet> puppetStatus;

		/// <summary>
		/// Seven fixed pairs of puppet indices. Each pair combines one of 0, 2 or 4 with one of 1,
		/// 3 or 5.
		/// </summary>
		private List <DEStuple<int, int>> tupleList;
		/// <summary>
		/// A copy of tupleList passed to DESrandom.List and consumed from the front. It is refilled
		/// only when empty, so all seven pairs are used before any repeats.
		/// </summary>
		private List <DEStuple<int, int>> tupleRandom;

		#region
		/* PUBLIC */

		public DESdresserTheatre()
		{

		}

		protected override void Init()
		{
			// get puppet status

			GetStatus().OnStatusEvent += OnStatus;

			// get puppet list

			puppetList = this.GetChildren <DESdresserPuppet>();

			// set tuple list

			tupleList = new List <DEStuple<int, int>>();
			tupleList.Add(new DEStuple<int, int>(0, 1));
			tupleList.Add(new DEStuple<int, int>(0, 3));
			tupleList.Add(new DEStuple<int, int>(0, 5));
			tupleList.Add(new DEStuple<int, int>(2, 1));
			tupleList.Add(new DEStuple<int, int>(2, 5));
			tupleList.Add(new DEStuple<int, int>(4, 1));
			tupleList.Add(new DEStuple<int, int>(4, 3));
		}

		public void SetReady(DESdresserPuppet dresserPuppet)
		{
			puppetStatus.Add(dresserPuppet);

			if (puppetStatus.Count == 2)
			{
				if (!puppetStatus[0].isCroc() && !puppetStatus[1].isCroc())
				{
					puppetStatus[0].SetHide();
					puppetStatus[1].SetHide();
				}
				else if (puppetStatus[0].isCroc() && puppetStatus[1].isCroc())
				{
					// Two crocs get a random 0.5 or 0.8 second stagger so they do not act
					// together.
					bool equal = Random.value > 0.5f;
					puppetStatus[0].SetNext(!equal? 0.8f : 0.5f, true);
					puppetStatus[1].SetNext( equal? 0.8f : 0.5f, true);
				}
				else
				{
					// Mixed pair: the human waits 0.85 seconds and the croc 0.5, so the croc move
					// starts first.
					puppetStatus[0].SetNext(!puppetStatus[0].isCroc()? 0.85f : 0.5f, false);
					puppetStatus[1].SetNext(!puppetStatus[1].isCroc()? 0.85f : 0.5f, false);
				}

				// Cleared here so SetIdle counts the finishing puppets from zero; SetIdle itself
				// never clears it.
				puppetStatus = new List <DESdresserPuppet>();
			}
		}

		public void SetIdle(DESdresserPuppet dresserPuppet)
		{
			puppetStatus.Add(dresserPuppet);

			if (puppetStatus.Count == 2)
			{
				GetStatus().SetValue(DESdresserStatus.idle);
			}
		}

		#endregion
		/* PRIVATE */

		private void OnStatus(DESevent eventObject)
		{
			if (GetStatus().IsValue(DESdresserStatus.play))
			{
				if (tupleRandom == null || tupleRandom.Count == 0)
				{
					tupleRandom = new List <DEStuple<int, int>>(tupleList);
					DESrandom.List <DEStuple<int, int>>(tupleRandom);
				}

				// Starts the ready count of the new round from zero.
				puppetStatus = new List <DESdresserPuppet>();

				int puppetIndex1 = tupleRandom[0].Item1;
				int puppetIndex2 = tupleRandom[0].Item2;
				tupleRandom.RemoveAt(0);

				if ((!puppetList[puppetIndex1].isCroc() && !puppetList[puppetIndex2].isCroc()) ||
					( puppetList[puppetIndex1].isCroc() && puppetList[puppetIndex2].isCroc()))
				{
					// A pair of the same kind appears one after the other: one puppet starts at
					// once and the other 0.5 seconds later, in random order.
					bool equal = Random.value > 0.5f;
					puppetList[puppetIndex1].SetShow( !equal? 0 : 0.5f);
					puppetList[puppetIndex2].SetShow( !equal? 0.5f : 0);
				}
				else
				{
					// In a mixed pair the human appears at once and the croc after 0.7 seconds.
					puppetList[puppetIndex1].SetShow(!puppetList[puppetIndex1].isCroc()? 0 : 0.7f);
					puppetList[puppetIndex2].SetShow(!puppetList[puppetIndex2].isCroc()? 0 : 0.7f);
				}
			}
		}
	}
}
