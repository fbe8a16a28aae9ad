/*
 * Moves the main camera between a list of snap points by touch and settles it on one point with a
 * tween. A press pauses any running tween. Moves drag the camera against the finger within width
 * and height bounds. Release picks the next point from either a held finger or a vertical swipe,
 * and SetTween starts the tween. When the tween exits, OnExit re-enables touch and SetShow commits
 * the new index. A per-frame Value routine reports the camera's normalized progress between
 * points. Public indexes are mirrored when snapReverse is set, while the fields keep the raw array
 * index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using HedgehogTeam.EasyTouch;

using landaRia.Utilities.Base;
using landaRia.Utilities.Core;
using landaRia.Utilities.Events;
using landaRia.Utilities.Manager;
using landaRia.Utilities.Tween;

namespace landaRia.System.Client
{
	public class DESsnap : MonoBehaviour 
	{
		public event DESeventDelegate<DESsnap> OnMoveEvent;
		public event DESeventDelegate<DESsnap> OnValueEvent;
		public event DESeventDelegate<DESsnap> OnChangeEvent;
		public event DESeventDelegate<DESsnap> OnHideEvent;
		public event DESeventDelegate<DESsnap> OnShowEvent;

		//###################################################################################

		private static DESsnap snapInstance;
		public static DESsnap Instance
		{
			get { return snapInstance; }
		}

		public bool snapReverse;
		public DESeasingType easingType;

		/// <summary>
		/// -1 means the camera jumps straight to the drag target; any other value is the SmoothDamp
		/// time used by SetMove and the Follow routine.
		/// </summary>
		public float followSpeed = -1;
		public float followMinimum = 0;
		public float swipeMinimum = 1;
		public float cancelDuration = 0.2f;
		/// <summary>
		/// A finger that moved less than this world distance during the last cancelDuration seconds
		/// before release counts as held in place.
		/// </summary>
		public float cancelMaximum = 0.25f;
		public float snapDuration = 1.0f;
		/// <summary>
		/// Progress above this value counts as nearly arrived, which shortens the snap tween in
		/// SetTween.
		/// </summary>
		public float fastNormalization = 0.9f;

		public Vector3[] snapPoints;

		//###################################################################################

		private bool snapInit;
		private Transform snapCamera;

		/// <summary>
		/// Raw index of the point the camera rests at, committed in SetShow; positionChange is the
		/// raw index it is heading to.
		/// </summary>
		private int positionIndex;
		private int positionChange;

		private Vector3 cameraStart;
		private Vector3 touchStart;
		private Vector2 touchLast;

		private Vector2 snapWidth = Vector2.zero;
		private Vector2 snapHeight = Vector2.zero;

		private Vector3 snapTarget;
		private Vector3 moveVelocity = Vector3.zero;
		private DEStweenCalcVector tweenCalc;

		private bool disableFollow;
		private bool dispatchMove;
		private bool dispatchEvent;
		private bool ignoreTouch;
		/// <summary>
		/// Set by SetTween(true) and cleared only by the next press, so a touch already in progress
		/// when touch is re-enabled is ignored until the finger is lifted and pressed again.
		/// </summary>
		private bool enableTouch;
		private bool snapChanging;

		private float snapValue;
		private float tempDuration = -1;
		private DEScoroutine routineFollow;
		private DEScoroutine routineValue;

		private float startTime;
		private DESeasingMethod tempEasing;
		/// <summary>
		/// Time-stamped world touch points of the current gesture, used on release to detect a held
		/// finger.
		/// </summary>
		private List<DEStuple<float, Vector3>> cachePositions;

		//###################################################################################

		private void Awake () 
		{
			// A second instance throws, so Instance always refers to the first component that
			// woke.
			if (Instance != null)
			{
				throw new Exception ("DESsnap is not allowed to have multiple Instances.");
			}

			snapInstance = this;
			// Touch stays off until SetInit has placed the camera.
			ignoreTouch = true;

			EasyTouch.On_TouchStart += OnDown;
			EasyTouch.On_TouchDown += OnMove;
			EasyTouch.On_TouchUp += OnUp;

			snapCamera = Camera.main.transform;
			tweenCalc = DEStweenListen.Target(DEStweenValue.pos, Vector3.zero, true);

			// The tween moves the camera's transform. Its target position is replaced on every
			// SetTween through tweenCalc.
			DEStween.Find(this.transform).SetTrans(snapCamera).SetProp(snapDuration)
			.SetEase(DESeasing.Type(easingType)).SetListen(tweenCalc).OnExitEvent += OnExit;

			this.routineFollow = DEScoroutine.Find(this.transform, DESmanagerNames.follow).SetYield (Follow());
			this.routineValue = DEScoroutine.Find(this.transform, DESmanagerNames.value).SetYield (Value());
		}

		private void OnDestroy ()
		{
			EasyTouch.On_TouchStart -= OnDown;
			EasyTouch.On_TouchDown -= OnMove;
			EasyTouch.On_TouchUp -= OnUp;
		}

		//###################################################################################

		public void SetInit (int initPosition = 0)
		{
			if (!snapInit)
			{
				snapInit = true;

				if (snapReverse)
				{
					// With 5 points, a requested position 1 maps to raw index 3.
					initPosition = (snapPoints.Length - 1) - initPosition;
				}
				// An out-of-range index leaves the camera where it is, but touch is still enabled
				// below.
				if (initPosition >= 0 && initPosition < snapPoints.Length)
				{
					this.positionChange = initPosition;

					snapCamera.position = snapPoints[this.positionChange];
					
					dispatchEvent = true;

					SetShow ();
				}

				ignoreTouch = false;
			}
		}

		public void SetTouch (bool touchStatus)
		{
			if (!touchStatus)
			{
				ignoreTouch = true;
			}
			else
			{
				ignoreTouch = false;
				enableTouch = true;
			}
		}

		public void SetChange (int nextPosition, float paramDuration = -1, DESeasingMethod easingMethod = null)
		{
			// A requested position is stored raw; with snapReverse and 5 points, position 0
			// becomes index 4.
			this.positionChange = (!snapReverse) ? nextPosition : (snapPoints.Length - 1) - nextPosition;
			this.tempDuration = paramDuration;

			if (easingMethod != null)
			{
				this.tempEasing = easingMethod;
			}

			// Touch stays off until OnExit sees the tween finish.
			ignoreTouch = true;

			if (OnMoveEvent != null) 
			{
				OnMoveEvent (new DESevent<DESsnap>(DESsnapEvents.OnMove, this));
			}
			if (!this.routineValue.IsRunning ())
			{
				this.routineValue.SetStart ();
			}

			SetTween ();
		}

		public void SetSize (Transform transObject)
		{
			SetWidth (transObject);
			SetHeight (transObject);
		}

		public void SetWidth (Transform transObject)
		{
			SetWidth (transObject.Width(true));
		}

		public void SetHeight (Transform transObject)
		{
			SetHeight (transObject.Height(true));
		}

		public void SetWidth (Vector3 paramWidth)
		{
			this.snapWidth = paramWidth;

			float _worldWidth;
			Vector3 _vectorScreen = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width, Screen.height));
			_worldWidth = _vectorScreen.x - Camera.main.ScreenToWorldPoint (Vector3.zero).x;

			// Both bounds are lowered by half the world width the screen spans, measured from the
			// main camera's screen corners: a view 10 units wide lowers each bound by 5.
			this.snapWidth.x -= _worldWidth / 2;
			this.snapWidth.y -= _worldWidth / 2;
		}

		public void SetHeight (Vector3 paramHeight)
		{
			this.snapHeight = paramHeight;

			float _worldHeight;
			Vector3 _vectorScreen = Camera.main.ScreenToWorldPoint (new Vector3(Screen.width, Screen.height));
			_worldHeight = _vectorScreen.y - Camera.main.ScreenToWorldPoint (Vector3.zero).y;

			this.snapHeight.x -= _worldHeight / 2;
			this.snapHeight.y -= _worldHeight / 2;
		}

		//###################################################################################

		public float GetValue ()
		{
			// This mirror and the one in GetValue(int) cancel out, so the raw positionChange is
			// measured.
			int _paramIndex = this.positionChange;
			if (snapReverse)
			{
				_paramIndex = (snapPoints.Length - 1) - _paramIndex;
			}
			return GetValue (_paramIndex);
		}

		public float GetValue (int paramIndex)
		{
			if (snapReverse)
			{
				paramIndex = (snapPoints.Length - 1) - paramIndex;
			}
			if (paramIndex < 0 || paramIndex > snapPoints.Length - 1)
			{
				return float.NaN;
			}

			// Progress is measured on y only, toward the neighbouring point on the camera's side.
			// It is 1 at the point and falls toward 0 at the neighbour.
			Vector3 _vectorDifference = (snapCamera.position - snapPoints[paramIndex]);
			float _normalizeValue = -1;

			if (_vectorDifference.y >= 0 && (paramIndex + 1) < snapPoints.Length)
			{
				Vector3 _vectorSuccessor = snapPoints[paramIndex + 1] - snapCamera.position;
				// With the next point 10 above and the camera halfway there, (5 / 10) gives 0.5.
				_normalizeValue = _vectorSuccessor.y / Vector3.Distance (snapPoints[paramIndex], snapPoints[paramIndex + 1]);
			}
			else if (paramIndex > 0)
			{
				// With the previous point at y 0, this point at y 10 and the camera at y 5, the
				// result is 0.5.
				_normalizeValue = -(snapPoints[paramIndex - 1] - snapCamera.position).y / Vector3.Distance (snapPoints[paramIndex], snapPoints[paramIndex - 1]);

				if (paramIndex == (snapPoints.Length - 1) && _normalizeValue > 1)
				{
					// Overscroll past the last point folds back: a raw 1.2 becomes 0.8.
					_normalizeValue = 2 - _normalizeValue;
				}
			}
			// -1 means no neighbour was usable, for example a single point, or index 0 with the
			// camera below it.
			return _normalizeValue;
		}

		public int GetIndex ()
		{
			return (!snapReverse) ? this.positionIndex : (snapPoints.Length - 1) - this.positionIndex;
		}

		public int GetChange ()
		{
			return (!snapReverse) ? this.positionChange : (snapPoints.Length - 1) - this.positionChange;
		}

		public bool IsChanging ()
		{
			return this.snapChanging;
		}

		//###################################################################################

		private void OnDown (Gesture gesture)
		{
			if (gesture.fingerIndex != 0 || ignoreTouch)
			{
				return;
			}

			this.enableTouch = false;

			// Grabbing a moving camera stops the tween and adopts its destination as the current
			// point.
			if (DEStween.Find(transform).IsRunning())
			{
				DEStween.Find(transform).SetPause();

				this.positionIndex = this.positionChange;
				this.snapChanging = false;
			}
			else if (followMinimum > 0)
			{
				// Without a running tween, dragging waits until the finger travels followMinimum.
				disableFollow = true;
			}

			SetReset (gesture);
		}

		private void OnMove (Gesture gesture)
		{
			if (gesture.fingerIndex != 0 || ignoreTouch || enableTouch)
			{
				return;
			}
			// A move can arrive without a preceding press, so the gesture state is started here.
			if (cachePositions == null)
			{
				SetReset (gesture);
			}

			cachePositions.Add (new DEStuple<float, Vector3> (Time.time - startTime, gesture.GetTouchToWorldPoint(0)));

			if (!touchLast.Equals (gesture.position))
			{
				touchLast = gesture.position;
			
				if (disableFollow)
				{
					if (Vector3.Distance (touchStart, gesture.GetTouchToWorldPoint (0)) > followMinimum)
					{
						disableFollow = false;

						// Re-anchors at the current finger position so the camera does not jump by
						// the dead-zone distance.
						SetReset (gesture);
					}
				}
				if (disableFollow)
				{
					return;
				}

				if (dispatchMove)
				{
					// OnMoveEvent fires once per gesture, since SetReset re-arms it.
					dispatchMove = false;

					if (OnMoveEvent != null) 
					{
						OnMoveEvent (new DESevent<DESsnap>(DESsnapEvents.OnMove, this));
					}
				}
				if (!this.routineValue.IsRunning ())
				{
					this.routineValue.SetStart ();
				}

				// The camera moves opposite to the finger, so content follows the drag.
				Vector3 _vectorTouch = touchStart - gesture.GetTouchToWorldPoint (0);
				this.snapTarget = snapCamera.position;
				this.snapTarget.x += _vectorTouch.x;
				this.snapTarget.y += _vectorTouch.y;

				this.snapTarget.x = Mathf.Clamp (this.snapTarget.x, this.snapWidth.x, this.snapWidth.y);
				this.snapTarget.y = Mathf.Clamp (this.snapTarget.y, this.snapHeight.x, this.snapHeight.y);

				SetMove ();

				if (followSpeed != -1 && !this.routineFollow.IsRunning ())
				{
					this.routineFollow.SetStart();
				}
			}
		}

		private void OnUp (Gesture gesture)
		{
			if (gesture.fingerIndex != 0 || ignoreTouch || enableTouch)
			{
				return;
			}

			if (disableFollow ==  false)
			{
				// vorherigen Coroutines beenden

				if (followSpeed != -1 && this.routineFollow.IsRunning())
				{
					this.routineFollow.SetPause ();
				}

				// Schnelltouch erkennen

				bool hasFastTouch = false;

				if (cachePositions != null && cachePositions.Count > 0)
				{
					DEStuple<float, Vector3> _tupleStart = null;
					DEStuple<float, Vector3> _tupleStop = cachePositions[cachePositions.Count - 1];

					// Walks back from the newest sample to the first one at least cancelDuration
					// older. With cancelDuration 0.2 and samples at 0.5, 0.6 and 0.75, the start
					// is 0.5.
					for (int i = cachePositions.Count - 1; i >= 0; i--)
					{
						DEStuple<float, Vector3> _tupleTemp = cachePositions[i];

						if (_tupleStop.Item1 - _tupleTemp.Item1 >= cancelDuration)
						{
							_tupleStart = _tupleTemp;
							break;
						}
					}
					if (_tupleStart != null && _tupleStop != null && Vector3.Distance (_tupleStart.Item2, _tupleStop.Item2) < cancelMaximum)
					{
						hasFastTouch = true;

						this.positionChange = this.positionIndex;

						Vector3 _vectorDifference = snapCamera.position - snapPoints[this.positionChange];

						// A progress below 0.5 means the camera is past halfway to a neighbour, so
						// it snaps to that neighbour on the side it has moved toward; otherwise it
						// returns to its current point.
						if (snapValue < 0.5f)
						{
							if (_vectorDifference.y > 0 && positionChange + 1 < snapPoints.Length)
							{
								this.positionChange++;
							}
							else if (_vectorDifference.y < 0 && positionChange - 1 >= 0)
							{
								this.positionChange--;
							}
						}
					}
				}

				if (!hasFastTouch)
				{
					// Camera displacement since the gesture began; beyond swipeMinimum on y it
					// steps one point in that direction, clamped to the array.
					Vector3 _vectorSwipe = snapCamera.position - cameraStart;
					
					this.positionChange = this.positionIndex;

					if (_vectorSwipe.y > swipeMinimum && positionChange + 1 < snapPoints.Length)
					{
						this.positionChange++;
					}
					else if (-_vectorSwipe.y > swipeMinimum && positionChange - 1 >= 0)
					{
						this.positionChange--;
					}
				}
				SetTween();
			}
		}

		//###################################################################################

		private void OnExit (DESreferer<DEStween, DEStweenData> eventObject)
		{
			// Only a tween that reports IsProp ends the change.
			if (eventObject.referer.IsProp())
			{
				this.ignoreTouch = false;
				SetShow();
			}
		}

		//###################################################################################

		private void SetReset (Gesture gesture)
		{
			this.startTime = Time.time;
			this.cachePositions = new List<DEStuple<float, Vector3>>();
			this.cameraStart = this.snapCamera.position;

			this.touchStart = gesture.GetTouchToWorldPoint (0);
			this.touchLast = gesture.position;

			this.dispatchMove = true;
			// Clearing this keeps a grabbed tween's exit from raising OnHide or OnShow.
			this.dispatchEvent = false;
			this.moveVelocity = Vector3.zero;
		}

		private void SetMove ()
		{
			this.snapCamera.position = (followSpeed == -1) ? this.snapTarget : Vector3.SmoothDamp 
			(this.snapCamera.position, this.snapTarget, ref this.moveVelocity, followSpeed);
		}

		private void SetTween ()
		{
			this.dispatchEvent = true;

			this.tweenCalc.SetTarget().SetValue(this.snapPoints[this.positionChange]);

			if (this.tempDuration == -1)
			{
				float _currentValue = GetValue();

				if (_currentValue == -1)
				{
					_currentValue = this.fastNormalization + ((1.0f - this.fastNormalization) * 0.7f);
				}
				if (!(_currentValue > this.fastNormalization) && _currentValue != -1)
				{
					this.tempDuration = this.snapDuration;
				}
				else
				{
					// Nearly arrived: 0.97 with snapDuration 1 gives 0.15, clamped to between 0.01
					// and 1.
					this.tempDuration = Mathf.Clamp((1.0f - _currentValue) * snapDuration * 5, 0.01f, 1.0f);
				}
			}
			if (this.tempEasing == null)
			{
				this.tempEasing = DESeasing.Type(easingType);
			}
			DEStween.Find(this.transform).GetProp()
			.SetEase(this.tempEasing).SetDuration(this.tempDuration).SetStart();

			// Overrides from SetChange apply to this one tween only.
			this.tempDuration = -1;
			this.tempEasing = null;

			if (this.positionChange != this.positionIndex)
			{
				this.snapChanging = true;

				if (OnChangeEvent != null) 
				{
					OnChangeEvent (new DESevent<DESsnap>(DESsnapEvents.OnChange, this));
				}
			}
		}

		private void SetShow ()
		{
			// Raises OnHide and OnShow at most once per SetTween or SetInit.
			if (dispatchEvent)
			{
				dispatchEvent = false;

				if (OnHideEvent != null) 
				{
					OnHideEvent (new DESevent<DESsnap>(DESsnapEvents.OnHide, this));
				}

				this.routineValue.SetPause ();
				// Progress is pinned to 1 while the Value routine is paused at rest.
				this.snapValue = 1;

				this.positionIndex = this.positionChange;
				this.snapChanging = false;

				if (OnShowEvent != null) 
				{
					OnShowEvent (new DESevent<DESsnap>(DESsnapEvents.OnShow, this));
				}
			}
		}

		//###################################################################################

		private IEnumerable Follow ()
		{
			while (true)
			{
				// Ends once the smoothed camera reaches the target; OnMove restarts it.
				if (snapTarget == snapCamera.position)
				{
					yield break;
				}
				SetMove ();

				yield return null;
			}
		}

		private IEnumerable Value ()
		{
			while (true)
			{
				float currentValue = GetValue();

				// Reports only changes, and skips the -1 no-neighbour result.
				if (currentValue != -1 && currentValue != this.snapValue)
				{
					this.snapValue = currentValue;

					if (OnValueEvent != null) 
					{
						OnValueEvent (new DESevent<DESsnap>(DESsnapEvents.OnValue, this));
					}
				}
				yield return null;
			}
		}
	}
}
