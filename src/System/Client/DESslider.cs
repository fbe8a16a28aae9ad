/*
 * Turns horizontal drags into a two-state switch whose value runs from 0 to 1. Drag start stores
 * the touch's world point. Each drag recomputes the value from the horizontal offset and moves the
 * button. Drop decides whether the state flips, then tweens the button to that state's end. Only
 * the first instance becomes the static Instance and subscribes to the touch events.
 */
using UnityEngine;

using HedgehogTeam.EasyTouch;

using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Tween;

namespace landaRia.System.Client
{
	public class DESslider : MonoBehaviour 
	{	
		public event DESeventDelegate<DESslider> OnDragEvent;
		public event DESeventDelegate<DESslider> OnDropEvent;
		public event DESeventDelegate<DESslider> OnMoveEvent;

		//###################################################################################

		private static DESslider sliderInstance;
		public static DESslider Instance
		{
			get { return sliderInstance; }
		}

		public DESsliderPosition sliderPosition = DESsliderPosition.left;

		public Transform sliderButton;
		/// <summary>
		/// World distance between the two ends: the button's x runs from 0 at the left end to this
		/// value at the right end.
		/// </summary>
		public float sliderDistance = 0;
		/// <summary>
		/// Fraction of the travel a drag must pass before a drop flips the state.
		/// </summary>
		public float sliderMinimum;

		//###################################################################################

		private Vector3 sliderStart;
		private float sliderCache;
		private float sliderValue;

		//###################################################################################

		private void Awake() 
		{
			if (sliderInstance == null)
			{
				sliderInstance = this;

				EasyTouch.On_DragStart += OnStart;
				EasyTouch.On_Drag += OnDrag;
				EasyTouch.On_DragEnd += OnDrop;

				if (sliderButton != null)
				{
					// Each state tweens the button's x to that state's end and registers SetApply
					// as a float setter, so OnMoveEvent is raised while the tween runs.
					DEStween.Find(sliderButton)
					.SetState(DESsliderPosition.left)
					.SetProp(0.3f)
					.SetEase(DESeasing.BackOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.posX, 0, true))
					.SetListen(DEStween.Float().SetSetter(SetApply))
					.SetState(DESsliderPosition.right)
					.SetProp(0.3f)
					.SetEase(DESeasing.BackOut)
					.SetListen(DEStweenListen.Target(DEStweenValue.posX, Instance.sliderDistance, true))
					.SetListen(DEStween.Float().SetSetter(SetApply));
				}
			}
		}

		//###################################################################################

		public DESsliderPosition GetPosition ()
		{
			return sliderPosition;
		}

		public float GetValue ()
		{
			return sliderValue;
		}

		//###################################################################################

		public void SetApply (iDEStweenCalc calcObject, float newValue) 
		{
			if (OnMoveEvent != null) 
			{
				OnMoveEvent (new DESevent<DESslider>(DESsliderEvents.OnMove, this));
			}
		}

		//###################################################################################

		private void OnStart (Gesture gestureObject)
		{
			this.sliderStart = gestureObject.GetTouchToWorldPoint (0);
		}

		private void OnDrag (Gesture gestureObject)
		{
			Vector3 _touchChange = gestureObject.GetTouchToWorldPoint (0) - sliderStart;

			switch (sliderPosition)
			{
				case DESsliderPosition.left:
				// From the left end the value grows with a rightward drag: with distance 4, a drag
				// of 1 to the right gives 0.25.
				sliderValue = Mathf.Clamp ((_touchChange.x) / sliderDistance, 0, 1);
				break;

				case DESsliderPosition.right:
				// From the right end the value starts at 1 and falls with a leftward drag: with
				// distance 4, a drag of 1 to the left gives 0.75.
				sliderValue = Mathf.Clamp (1 + (_touchChange.x / sliderDistance), 0, 1);
				break;
			}

			// Only a changed value moves the button and raises OnDragEvent, so frames without
			// movement raise nothing.
			if (sliderValue != sliderCache)
			{
				sliderCache = sliderValue;

				if (this.sliderButton != null) 
				{
					sliderButton.PositionX (sliderDistance * sliderValue);
				}
				if (OnDragEvent != null) 
				{
					OnDragEvent (new DESevent<DESslider>(DESsliderEvents.OnDrag, this));
				}
			}
		}

		private void OnDrop (Gesture gestureObject)
		{
			// Flips only when the drag passed sliderMinimum from the current end: with a minimum
			// of 0.2, a left slider dropped at 0.25 flips to right, while one dropped at 0.15
			// tweens back to left.
			if (sliderPosition == DESsliderPosition.left && sliderValue > sliderMinimum ||
				sliderPosition == DESsliderPosition.right && sliderValue < 1 - sliderMinimum)
			{
				sliderPosition = (sliderPosition == DESsliderPosition.left) ? DESsliderPosition.right : DESsliderPosition.left;
			}
			if (sliderButton != null) 
			{
				DEStween.Find(sliderButton).SetSelect(sliderPosition).SetStart();
			}
			if (OnDropEvent != null) 
			{
				OnDropEvent (new DESevent<DESslider>(DESsliderEvents.OnDrop, this));
			}
		}
	}
}
