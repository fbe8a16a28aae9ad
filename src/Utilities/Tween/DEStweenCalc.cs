/*
 * Base for the typed tween calculators. It holds the owning tween, a target Transform, an optional
 * property type, a debug flag and a keyed data table. Every setter returns the instance so calls
 * can be chained. SetInit and SetApply do nothing here and are overridden by the float and vector
 * subclasses.
 */
using UnityEngine;
using landaRia.Utilities.Base;

namespace landaRia.Utilities.Tween {
	public class DEStweenCalc : iDEStweenCalc {
		protected DEStween tweenObject;
		protected Transform transObject;
		protected int? transIndex = null;
		protected DEStweenValue? calcType = null;
		
		protected DEShashtable calcData;

		protected bool calcDebug = false;

		public DEStweenCalc() { }

		public virtual void SetInit() { }

		public virtual void SetApply(float newValue) { }

		public DEStween GetTween() {
			return this.tweenObject;
		}

		public void SetTween(DEStween paramTween) {
			this.tweenObject = paramTween;
		}

		public Transform GetTrans() {
			return this.transObject;
		}

		/// <summary>
		/// Only the first non-null Transform is kept; later calls are ignored while one is set.
		/// </summary>
		public DEStweenCalc SetTrans(Transform paramTrans) {
			if(this.transObject == null) {
				this.transObject = paramTrans;
			}

			return this;
		}

		/// <summary>
		/// The table is created on first use.
		/// </summary>
		public DEStweenCalc SetData(object paramData, string keyName) {
			if(this.calcData == null) {
				this.calcData = new DEShashtable();
			}
			this.calcData.Set(paramData, keyName);
			return this;
		}

		public DEStweenCalc SetDebug() {
			this.calcDebug = true;
			return this;
		}

		public DEShashtable GetData() {
			return this.calcData;
		}

		public DEStweenValue? GetProperty() {
			return this.calcType;
		}
	}
}
