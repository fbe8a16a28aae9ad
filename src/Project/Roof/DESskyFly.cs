/*
 * Flies this object across the sky whenever the parent figure's position status becomes fly. The
 * position tween moves from a start with a random vertical jitter of up to 0.4 toward about (-4.1,
 * -0.3, 0), jittered by up to 0.5. The scale tween runs between two random sizes. The transform is
 * cached at Init, and hiding the parent pauses the flight and puts the object back.
 */
using UnityEngine;
using System;

using landaRia.Utilities;
using landaRia.Utilities.Audio;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;


namespace landaRia.Project.Roof{
	public class DESskyFly : DESfigureAnim 
	{
		/// <summary>
		/// Each getter returns a uniform scale with a random factor from 0.5 to 1.0, shared as
		/// statics by every instance.
		/// </summary>
		static DEStweenGetterVector
		scaleStartGetter = delegate(iDEStweenCalc calc) { return Vector3.one * UnityEngine.Random.Range(0.5f, 1.0f); };
		
		static DEStweenGetterVector 
		scaleTargetGetter = delegate(iDEStweenCalc calc) { return Vector3.one * UnityEngine.Random.Range(0.5f, 1.0f); };


		protected override void Init()
		{
			GetFigure().GetStatus(DESskyManager.position).OnStatusEvent += OnStatus;
			GetFigure().OnHideEvent += OnHide;

			DEStweenCalc 
				tweenPosition = DEStween.Vector()
					.SetStart()
					.SetProperty(DEStweenValue.pos)
					.SetRandom(Vector3.up * 0.4f, Vector3.down * 0.4f)
					.SetTarget()
					.SetValue(new Vector3(-4.1f, -0.3f, 0))
					.SetRandom(Vector3.up * 0.5f, Vector3.down * 0.5f),
				tweenScale = DEStween.Vector()
					.SetType(DEStweenValue.scale)
					.SetStart()
					.SetGetter(scaleStartGetter)
					.SetRepeat()
					.SetTarget()
					.SetGetter(scaleTargetGetter)
					.SetRepeat();


			GetTween()
			.SetProp(1.0f)
			.SetListen(
				tweenPosition,
				tweenScale);


			// Saving the position here lets OnHide return the object to where it began after a
			// flight has moved it away.
			DEScache.Position(DEScacheType.save, transform);

		}


		void OnStatus(DESevent<DESstatus> eventObject)
		{
			if(eventObject.target.IsValue(DESskyPosition.fly))
				GetTween().SetStart();
		}


		void OnHide(DESevent eventObject)
		{
			GetTween().SetPause();
			DEScache.Position(DEScacheType.restore, transform);
		}

	}

}
