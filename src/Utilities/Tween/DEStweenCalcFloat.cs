/*
 * Tweens one float from a start value by a change amount. Each of start, change and target can
 * come from a fixed value, a getter delegate or a random range. Callers select a slot with
 * SetStart, SetChange or SetTarget, and the later value, range and getter calls act on that slot.
 * SetInit fills missing values once, then on every call re-reads repeat getters, redraws ranges
 * and derives change as target minus start. SetApply turns a tween factor into start + change *
 * factor and hands it to the setter delegate.
 */
using UnityEngine;
using System;

namespace landaRia.Utilities.Tween {
	public class DEStweenCalcFloat : DEStweenCalc {
		private DEStweenConfigFloat calcStart;	// Start value
		private DEStweenConfigFloat calcTarget;	// Target value
		private DEStweenConfigFloat calcChange;	// Change value delta (to stop at the exact target)

		private DEStweenConfigFloat calcCurrent;	// Current config
		private DEStweenSetterFloat calcApply;		// Property to modify (transform, light, material, etc)

		/// <summary>
		/// Guards the one-time fill of missing slot values; later SetInit calls only refresh and
		/// recompute.
		/// </summary>
		private bool calcInit = false;
		
		public DEStweenCalcFloat() : base() { }

		public override void SetInit() {
			if(!this.calcInit) {
				base.SetInit();

				this.calcInit = true;

				// Store start, target & change
				if(this.calcStart == null) {
					// A start that was never configured defaults to 0, so a change-only tween runs
					// from zero.
					this.calcStart = new DEStweenConfigFloat();
					this.calcStart.value = 0f;
				}
				else if(!this.calcStart.value.HasValue) {
					// A start slot that has a getter but no value fetches its value now.
					this.calcStart.SetInit(this);
				}

				if(this.calcTarget != null) {
					if(!this.calcTarget.value.HasValue) {
						this.calcTarget.SetInit(this);
					}

					if(this.calcChange == null) {
						this.calcChange = new DEStweenConfigFloat();
					}

					// Change is derived only when both ends are known; start 2 and target 5 give
					// change 3.
					if(this.calcStart.value.HasValue && this.calcTarget.value.HasValue) {
						this.calcChange.value = this.calcTarget.value - this.calcStart.value;
					}
				}
				else if(this.calcChange != null && !this.calcChange.value.HasValue) {
					// With no target, a change slot that has only a getter is filled from it.
					this.calcChange.SetInit(this);
				}
			}

			// Runs on every call, not only the first, so each run can start, change or end
			// somewhere new.
			if(this.calcStart != null) {
				this.calcStart.SetRefresh(this);
			}

			if(this.calcChange != null) {
				this.calcChange.SetRefresh(this);
			}

			if(this.calcTarget != null) {
				this.calcTarget.SetRefresh(this);
			}

			// After the refresh, change is rebuilt from the two ends, so a re-read or random
			// target is still reached exactly at factor 1.
			if(this.calcStart.value != null && this.calcTarget != null && this.calcTarget.value != null) {
				// For rotZ, a gap over half a turn moves the start one full turn toward the
				// target: start 10 and target 350 differ by 340, so start becomes 370 and change
				// is -20.
				if(this.calcType == DEStweenValue.rotZ && this.calcTarget.value - this.calcStart.value > 180f) {
					this.calcStart.value = this.calcStart.value + 360;
				}
				else if(this.calcType == DEStweenValue.rotZ && this.calcTarget.value - this.calcStart.value < -180f) {
					this.calcStart.value = this.calcStart.value - 360;
				}

				if(this.calcChange == null) {
					this.calcChange = new DEStweenConfigFloat();
				}
					this.calcChange.value = this.calcTarget.value - this.calcStart.value;
			}

			if(this.calcDebug) {
				// Debug output reads transObject.name, so debug mode expects SetTrans to have been
				// called.
				Debug.Log(this.transObject.name + " [start]: " + this.calcStart);
				Debug.Log(this.transObject.name + " [change]: " + this.calcChange);
				if(this.calcTarget != null) {
					Debug.Log(this.transObject.name + " [target]: " + this.calcTarget);
				}
			}
		}

		/// <summary>
		/// Start 2, change 3 and factor 0.5 send 3.5 to the setter; without a usable start and
		/// change, the raw factor is passed through unchanged.
		/// </summary>
		public override void SetApply(float newValue) {
			if(this.calcApply != null) {
				if(this.calcStart != null && this.calcStart.value != null && this.calcChange != null && this.calcChange.value != null) {
					this.calcApply(this, this.calcStart.value.Value + this.calcChange.value.Value * newValue);
				}
				else {
					this.calcApply(this, newValue);
				}
			}
		}
		
//==============================================================================
// Public functions
//==============================================================================
		public DEStweenCalcFloat SetStart() {
			// Makes the start slot the one that following SetValue, SetRandom, SetGetter,
			// SetRepeat and SetProperty calls configure, creating it if needed.
			if(this.calcStart == null) {
				this.calcStart = new DEStweenConfigFloat();
			}

			this.calcCurrent = this.calcStart;

			return this;
		}


		public DEStweenCalcFloat SetChange() {
			if(this.calcChange == null) {
				this.calcChange = new DEStweenConfigFloat();
			}

			this.calcCurrent = this.calcChange;

			return this;
		}

		public DEStweenCalcFloat SetTarget() {
			if(this.calcTarget == null) {
				this.calcTarget = new DEStweenConfigFloat();
			}

			this.calcCurrent = this.calcTarget;

			return this;
		}

		/// <summary>
		/// Ignored until a slot has been selected.
		/// </summary>
		public DEStweenCalcFloat SetValue(float paramValue) {
			if(this.calcCurrent == null) {
				return this;
			}

			this.calcCurrent.value = paramValue;

			return this;
		}

		/// <summary>
		/// The bounds become offsets from the slot's value if it has one: value 10 with -1 and 1
		/// gives min 9 and max 11; without a value they are used as given.
		/// </summary>
		public DEStweenCalcFloat SetRandom(float paramMin, float paramMax) {
			if(this.calcCurrent == null) {
				return this;
			}

			this.calcCurrent.SetRange(paramMin, paramMax);

			return this;
		}

		/// <summary>
		/// Also installs the shared float setter, replacing any earlier SetSetter choice.
		/// </summary>
		public DEStweenCalcFloat SetType(DEStweenValue paramType) {
			this.calcType = paramType;
			this.calcApply = DEStweenSetter.Float;

			return this;
		}

		/// <summary>
		/// Assigning a getter clears repeat, so SetRepeat must come after it.
		/// </summary>
		public DEStweenCalcFloat SetGetter(DEStweenGetterFloat paramInit) {
			if(this.calcCurrent == null) {
				return this;
			}

			this.calcCurrent.init = paramInit;
			this.calcCurrent.repeat = false;

			return this;
		}

		/// <summary>
		/// Has no effect on a slot without a getter.
		/// </summary>
		public DEStweenCalcFloat SetRepeat() {
			if(this.calcCurrent == null || this.calcCurrent.init == null) {
				return this;
			}

			this.calcCurrent.repeat = true;

			return this;
		}

		/// <summary>
		/// Sets the type and setter for the whole calculator, but the shared getter only for the
		/// current slot.
		/// </summary>
		public DEStweenCalcFloat SetProperty(DEStweenValue paramType) {
			if(this.calcCurrent == null) {
				return this;
			}

			this.SetType(paramType);
			this.SetGetter(DEStweenGetter.Float);

			return this;
		}

		/// <summary>
		/// A later SetType or SetProperty replaces this delegate.
		/// </summary>
		public DEStweenCalcFloat SetSetter(DEStweenSetterFloat paramMethod) {
			this.calcApply = paramMethod;
			
			return this;
		}

		/// <summary>
		/// Shadows the base method so chained calls keep the float type.
		/// </summary>
		public DEStweenCalcFloat SetTrans(Transform paramTrans) {
			base.SetTrans(paramTrans);
			
			return this;
		}

		public new DEStweenCalcFloat SetData(object paramData, string keyName) {
			base.SetData(paramData, keyName);
			
			return this;
		}

		public new DEStweenCalcFloat SetDebug() {
			base.SetDebug();

			return this;
		}

//==============================================================================
// Classes
//==============================================================================
		private class DEStweenConfigFloat {
			/// <summary>
			/// One slot; value stays null until it is set, fetched from the getter or drawn from
			/// the range.
			/// </summary>
			public float? value;		// Direct value
			public float? min;			// Random min value
			public float? max;			// Random max value
			public float rangeMin, rangeMax;	// Random range as given, before any offset
			public DEStweenGetterFloat init;		// Function to generate/return value
			public bool repeat;			// Refresh value on repeat
			
			/// <summary>
			/// After fetching, any range is re-anchored on the new value using the stored raw
			/// offsets.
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

				// A ranged slot draws a new value on every refresh, replacing any fetched or set
				// value.
				if(this.min != null && this.max != null) {
					this.value = UnityEngine.Random.Range(this.min.Value, this.max.Value);
				}
			}

			public void SetRange(float paramMin, float paramMax) {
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
				if(this.min != null) {
					result += ", min: " + this.min;
				}
				if(this.max != null) {
					result += ", max: " + this.max;
				}
				if(this.init != null) {
					result += ", init: " + this.init + ", repeat: " + this.repeat;
				}

				return result;
			}
		}
	}
}
