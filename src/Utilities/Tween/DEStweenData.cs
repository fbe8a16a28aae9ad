/*
 * Describes one tween entry with public fields. The kind in type decides how main, time and norm
 * are read. The Is helpers let callers filter entries by kind and, in their overloads, also by
 * name.
 */
using UnityEngine;
using System;

namespace landaRia.Utilities.Tween {
	public class DEStweenData {
		public DEStweenTypes type;
		public Enum name;
		public int index = 0;
		
		public float main = 0f;		// anim: duration, time: start, state: start
		public float time = 0f;		// anim: x, time: end, state: DEStweenAssetState
		public float norm = 0f;		// anim: duration+delay, time: norm, state: duration seconds
		public float duration;
		public float delay = 0f;
		public float repeat = 0f;	// How often does the animation repeat
		public Enum value;

		public DEStweenData() { }

		public bool IsProp() {
			return this.type == DEStweenTypes.prop;
		}
		
		/// <summary>
		/// A null name never matches. Names compare with Enum.Equals, so values from different enum
		/// types are unequal even when their numbers match.
		/// </summary>
		public bool IsProp(Enum enumValue) {
			return this.type == DEStweenTypes.prop && this.name != null && this.name.Equals(enumValue);
		}
		
		public bool IsTime() {
			return this.type == DEStweenTypes.time;
		}
		
		public bool IsTime(Enum enumValue) {
			return this.type == DEStweenTypes.time && this.name != null && this.name.Equals(enumValue);
		}
		
		public bool IsState() {
			return this.type == DEStweenTypes.state;
		}
		
		public bool IsState(Enum enumValue) {
			return this.type == DEStweenTypes.state && this.name != null && this.name.Equals(enumValue);
		}
		
		public bool IsAnim() {
			return this.type == DEStweenTypes.anim;
		}

		/// <summary>
		/// For logging; value is appended only when set.
		/// </summary>
		public override string ToString() {
			return this.type + ", name: " + (this.name == null ? "null" : this.name.ToString()) +
				", index: " + this.index +
				", duration: " + this.duration + ", delay: " + this.delay + ", repeat: " + this.repeat +
				", anim: " + this.main + ", time: " + this.time + ", norm: " + this.norm +
				(this.value == null ? string.Empty : ", value: " + this.value);
		}
	}
}
