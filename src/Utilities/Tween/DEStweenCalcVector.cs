/*
 * Tweens a Vector3 from a start by a change, where each slot can be a fixed vector, a getter
 * result or a per-axis random box. Callers select the start, change or target slot and configure
 * it through chained calls. SetInit fills missing values once. On every call it then re-reads
 * repeat getters, redraws ranges and rebuilds change from the two ends. SetApply scales the change
 * by the tween factor, adds the start and passes the result to the setter delegate, logging it in
 * debug mode.
 */
using UnityEngine;
using System;

namespace landaRia.Utilities.Tween {
	public class DEStweenCalcVector : DEStweenCalc {
		private DEStweenConfigVector calcStart;		// Start value
		private DEStweenConfigVector calcTarget;	// Target value
		private DEStweenConfigVector calcChange;	// Change value delta (to stop at the exact target)

		private DEStweenConfigVector calcCurrent;	// Current config
		private DEStweenSetterVector calcApply;		// Property to modify (transform, light, material, etc)
		
		/// <summary>
		/// Marks that the one-time fill has run; later SetInit calls only refresh and recompute.
		/// </summary>
		private bool calcInit = false;
		
		public DEStweenCalcVector() : base() { }

		public override void SetInit() {
			if(!this.calcInit) {
				this.calcInit = true;
				base.SetInit();

				// Store start, target and change
				if(this.calcStart == null) {
					this.calcStart = new DEStweenConfigVector();
					// Start falls back to the zero vector, so a change-only tween begins at the
					// origin.
					this.calcStart.value = Vector3.zero;
				}
				else if(!this.calcStart.value.HasValue) {
					// An unset start that has a getter fetches its value now.
					this.calcStart.SetInit(this);
				}

				if(this.calcTarget != null) {
					if(!this.calcTarget.value.HasValue) {
						this.calcTarget.SetInit(this);
					}

					if(this.calcChange == null) {
						this.calcChange = new DEStweenConfigVector();
					}

					// Start (0,0,0) and target (2,4,0) give change (2,4,0).
					if(this.calcStart.value.HasValue && this.calcTarget.value.HasValue) {
						this.calcChange.value = this.calcTarget.value - this.calcStart.value;
					}
				}
				else if(this.calcChange != null && !this.calcChange.value.HasValue) {
					// With no target, a change slot with a getter but no value is fetched.
					this.calcChange.SetInit(this);
				}
			}

			// Refresh runs on each call, so repeat getters and ranges can give a fresh start,
			// change or target per run.
			if(this.calcStart != null) {
				this.calcStart.SetRefresh(this);
			}

			if(this.calcChange != null) {
				this.calcChange.SetRefresh(this);
			}

			if(this.calcTarget != null) {
				this.calcTarget.SetRefresh(this);
			}

			// Rebuilding change here after the refresh keeps a re-read or random target exact at
			// factor 1, overriding any change set directly.
			if(this.calcStart.value != null && this.calcTarget != null && this.calcTarget.value != null) {
				// Both rot and move shift only the z axis by a full turn: start z 350 and target z
				// 10 differ by -340, so start z becomes -10 and change z is 20.
				if(this.calcType == DEStweenValue.rot || this.calcType == DEStweenValue.move) {
					Vector3 calcRotate = this.calcStart.value.Value;
					Vector3 calcRotTo = this.calcTarget.value.Value;
					if(calcRotTo.z - calcRotate.z > 180f) {
						calcRotate.z = calcRotate.z + 360;
					}
					else if (calcRotTo.z - calcRotate.z < -180f) {
						calcRotate.z = calcRotate.z - 360;
					}

					this.calcStart.value = calcRotate;
				}

				this.calcChange.value = this.calcTarget.value - this.calcStart.value;
			}

			if(this.calcDebug) {
				Debug.Log(this.transObject.name + " [start]: " + this.calcStart);
				Debug.Log(this.transObject.name + " [change]: " + this.calcChange);
				if(this.calcTarget != null) {
					Debug.Log(this.transObject.name + " [target]: " + this.calcTarget);
				}
			}
		}

		/// <summary>
		/// Start (1,1,1), change (2,0,0) and factor 0.5 give (2,1,1); without a usable start and
		/// change, the factor goes to every axis as (t,t,t).
		/// </summary>
		public override void SetApply(float newValue) {
			if(this.calcApply != null) {
				if(this.calcStart != null && this.calcStart.value != null && this.calcChange != null && this.calcChange.value != null) {
					Vector3 paramValue =  this.calcStart.value.Value + this.calcChange.value.Value * newValue;
					this.calcApply(this, paramValue);
					
					if(this.calcDebug) {
						Debug.Log(this.transObject.name + " [apply]: " + "tween: " + newValue + ", value: " + paramValue);
					}
				}
				else {
					this.calcApply(this, Vector3.one * newValue);
				}
			}
		}
		
		/// <summary>
		/// Makes the start slot the one that following per-slot calls configure, creating it if
		/// needed.
		/// </summary>
		public DEStweenCalcVector SetStart() {
			if(this.calcStart == null) {
				this.calcStart = new DEStweenConfigVector();
			}

			this.calcCurrent = this.calcStart;

			return this;
		}

		public DEStweenCalcVector SetChange() {
			if(this.calcChange == null) {
				this.calcChange = new DEStweenConfigVector();
			}

			this.calcCurrent = this.calcChange;

			return this;
		}

		public DEStweenCalcVector SetTarget() {
			if(this.calcTarget == null) {
				this.calcTarget = new DEStweenConfigVector();
			}

			this.calcCurrent = this.calcTarget;

			return this;
		}

		public DEStweenCalcVector SetValue(Vector3 paramValue) {
			if(this.calcCurrent == null) {
				return this;
			}

			this.calcCurrent.value = paramValue;

			return this;
		}

		/// <summary>
		/// Each axis of the bounds is an offset from the slot's current value when it has one.
		/// </summary>
		public DEStweenCalcVector SetRandom(Vector3 paramMin, Vector3 paramMax) {
			if(this.calcCurrent == null) {
				return this;
			}

			this.calcCurrent.SetRange(paramMin, paramMax);

			return this;
		}

		/// <summary>
		/// Installs the shared vector setter, replacing any earlier SetSetter choice.
		/// </summary>
		public DEStweenCalcVector SetType(DEStweenValue paramType) {
			this.calcType = paramType;
			this.calcApply = DEStweenSetter.Vector;

			return this;
		}

		/// <summary>
		/// Assigning a getter resets repeat, so SetRepeat must follow it.
		/// </summary>
		public DEStweenCalcVector SetGetter(DEStweenGetterVector paramInit) {
			if(this.calcCurrent == null) {
				return this;
			}

			this.calcCurrent.init = paramInit;
			this.calcCurrent.repeat = false;

			return this;
		}

		/// <summary>
		/// Ignored for a slot without a getter.
		/// </summary>
		public DEStweenCalcVector SetRepeat() {
			if(this.calcCurrent == null || this.calcCurrent.init == null) {
				return this;
			}

			this.calcCurrent.repeat = true;

			return this;
		}

		/// <summary>
		/// Sets type and setter for the whole calculator, but the shared getter only for the
		/// selected slot; does nothing if no slot is selected.
		/// </summary>
		public DEStweenCalcVector SetProperty(DEStweenValue paramType) {
			if(this.calcCurrent == null) {
				return this;
			}

			this.SetType(paramType);
			this.SetGetter(DEStweenGetter.Vector);

			return this;
		}

		public DEStweenCalcVector SetSetter(DEStweenSetterVector paramMethod, params object[] paramList) {
			this.calcApply = paramMethod;

			return this;
		}

		/// <summary>
		/// Shadows the base method so chained calls keep the vector type.
		/// </summary>
		public DEStweenCalcVector SetTrans(Transform paramTrans) {
			base.SetTrans(paramTrans);
			
			return this;
		}

		public new DEStweenCalcVector SetData(object paramData, string keyName) {
			base.SetData(paramData, keyName);
			
			return this;
		}

		public new DEStweenCalcVector SetDebug() {
			base.SetDebug();
			
			return this;
		}

		private class DEStweenConfigVector {
			/// <summary>
			/// One slot; value stays null until it is set, fetched or drawn.
			/// </summary>
			public Vector3? value;		// Direct value
			public Vector3? min;		// Random min value
			public Vector3? max;		// Random max value
			public Vector3 rangeMin, rangeMax;	// Random range as given, before any offset
			public DEStweenGetterVector init;		// Function to generate/return value
			public bool repeat;			// Refresh value on repeat
			
			/// <summary>
			/// Re-anchors any range on the fetched value: value (5,0,0) with offsets (-1,0,0) and
			/// (1,0,0) gives min (4,0,0) and max (6,0,0).
			/// </summary>
			public void SetInit(iDEStweenCalc calcObject) {
				if(this.init != null) {
					this.value = this.init(calcObject);

					if(this.min != null && this.max != null) {
						this.SetRange(this.rangeMin, this.rangeMax);
					}
				}
			}
			
			public void SetRefresh(iDEStweenCalc calcObject) {
				if(this.init != null && this.repeat) {
					this.SetInit(calcObject);
				}

				// Axes are drawn independently, so the result can land anywhere in the box, not
				// only on the line between min and max.
				if(this.min != null && this.max != null) {
					Vector3 newValue = Vector3.zero;
					Vector3 paramMin = this.min.Value;
					Vector3 paramMax = this.max.Value;
					newValue.x = UnityEngine.Random.Range(paramMin.x, paramMax.x);
					newValue.y = UnityEngine.Random.Range(paramMin.y, paramMax.y);
					newValue.z = UnityEngine.Random.Range(paramMin.z, paramMax.z);

					this.value = newValue;
				}
			}

			public void SetRange(Vector3 paramMin, Vector3 paramMax) {
				this.rangeMin = paramMin;
				this.rangeMax = paramMax;
				this.min = this.value != null ? this.value + paramMin : paramMin;
				this.max = this.value != null ? this.value + paramMax : paramMax;
			}

			/// <summary>
			/// Lists only the parts of the slot that are set.
			/// </summary>
			public override string ToString() {
				string result = base.ToString();
				if(this.value != null) {
					result += ", value: " + this.value;
				}
				if(this.init != null) {
					result += ", init: " + this.init;
				}
				if(this.min != null) {
					result += ", min: " + this.min;
				}
				if(this.max != null) {
					result += ", max: " + this.max;
				}
				
				return result;
			}
		}
	}
}
