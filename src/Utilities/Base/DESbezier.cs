/*
 * Samples one cubic Bézier segment once, at construction, into a table of cumulative arc length
 * scaled to 0..1 paired with its point, plus a bounding box, and answers lookups from that table.
 * GetPoint interpolates by arc length, so equal steps in t cover roughly equal distance. When end
 * exceeds start, GetPoint and GetAngle first rescale their argument from that slice of a shared
 * scale, which lets a path chain several segments.
 */
using UnityEngine;
using System.Collections.Generic;

using landaRia.Utilities.Core;

namespace landaRia.Utilities.Base {
	public class DESbezier {
		private Vector3 _p0;
		private Vector3 _p1;
		private Vector3 _p2;
		private Vector3 _p3;

		private Vector3 _min;
		private Vector3 _max;

		private float _start;
		private float _end;

		private int _segments;
		private float _length = -1;

		private DESeasingMethod _ease;

		private List<DEStuple<float, Vector3>> precalc;

		public DESbezier(Vector3 _p0, Vector3 _p1, Vector3 _p2, Vector3 _p3, int segments = 100) {
			this._p0 = _p0;
			this._p1 = _p1;
			this._p2 = _p2;
			this._p3 = _p3;

			_segments = segments;
			_length = 0;

			this.precalc = new List<DEStuple<float, Vector3>>();

			Vector3 pointPrev = GetCalc(0);
			this._min = pointPrev;
			this._max = pointPrev;

			// Takes segments + 1 samples, the first adding no length, so with 100 segments t runs
			// 0, 0.01, …, 1.
			for (int i = 0; i <= _segments; i++) {
				float t = i * 1.0f / _segments;
				Vector3 point = GetCalc(t);
				_length += i > 0 ? Vector3.Distance(pointPrev, point) : 0;

				precalc.Add(new DEStuple<float, Vector3>(_length, point));

				if (this._min.x > point.x) { this._min.x = point.x; }
				if (this._min.y > point.y) { this._min.y = point.y; }
				if (this._min.z > point.z) { this._min.z = point.z; }

				if (this._max.x < point.x) { this._max.x = point.x; }
				if (this._max.y < point.y) { this._max.y = point.y; }
				if (this._max.z < point.z) { this._max.z = point.z; }

				pointPrev = point;
			}

			// Scales each cumulative length by the total, so entries run from 0 at p0 to 1 at p3.
			for (int i = 0; i < precalc.Count; i++) {
				precalc[i] = new DEStuple<float, Vector3>(precalc[i].Item1 / length, precalc[i].Item2);
			}
		}

		public Vector3 p0 { get { return _p0; } }
		public Vector3 p1 { get { return _p1; } }
		public Vector3 p2 { get { return _p2; } }
		public Vector3 p3 { get { return _p3; } }

		public float length { get { return _length; } }

		public Vector3 min { get { return _min; } }
		public Vector3 max { get { return _max; } }

		public float start { get { return _start; } set { _start = value; } }
		public float end { get { return _end; } set { _end = value; } }

		public DESeasingMethod ease { get { return _ease; } set { _ease = value; } }

		public Vector3 GetPoint(float t) {
			if (end > _start) {
				t = (t - _start) / (end - _start);
			}

			if (_ease != null) {
				t = DESeasing.Norm(_ease, t);
			}

			if (t < 0) { return this.precalc[0].Item2; }
			if (t > 1) { return this.precalc[this.precalc.Count - 1].Item2; }

			for (int i = 1; i < precalc.Count; i++) {
				// Lerps between the first entry whose length reaches t and the one before it;
				// entries at 0.40 and 0.42 with t 0.41 give delta 0.5.
				if (precalc[i].Item1 >= t) {
					float delta = (t - precalc[i - 1].Item1) / (precalc[i].Item1 - precalc[i - 1].Item1);
					return Vector3.Lerp(precalc[i - 1].Item2, precalc[i].Item2, delta);
				}
			}

			return this.precalc[0].Item2;
		}

		public float GetAngle(float t) {
			if (end > _start) {
				t = (t - _start) / (end - _start);
			}

			for (int i = 1; i < precalc.Count; i++) {
				// Angle in radians in the XY plane, pointing from the later sample back to the
				// earlier one; unlike GetPoint, no easing is applied.
				if (precalc[i].Item1 > t) {
					Vector3 from = precalc[i].Item2; 
					Vector3 to = precalc[i - 1].Item2; 

					return Mathf.Atan2(to.y - from.y, to.x - from.x);
				}
			}
			Vector3 p0 = precalc[precalc.Count - 1].Item2;
			Vector3 p1 = precalc[precalc.Count - 2].Item2;
			return Mathf.Atan2(p1.y - p0.y, p1.x - p0.x);
		}

		public Vector3 GetEasing(float t) {
			// Reads the curve as y over x: t spans the box width, so with x 0..2 a t of 0.5
			// returns the first sample at or past x 1, or Vector3.zero if none is.
			float width = max.x - min.x;
			float valueRaw = t * width + min.x;

			for (int i = 1; i < precalc.Count; i++) {
				if (precalc[i].Item2.x >= valueRaw) {
					return precalc[i].Item2;
				}
			}

			return Vector3.zero;
		}

		public bool IsDelta(float deltaValue) {
			// Both ends are inclusive, so a value on a shared boundary matches both neighbouring
			// segments.
			return end > _start && (_start <= deltaValue && deltaValue <= end);
		}

		private Vector3 GetCalc(float t) {
			float u = 1 - t;
			float tt = t * t;
			float uu = u * u;
			float uuu = uu * u;
			float ttt = tt * t;

			Vector3 point = uuu * _p0;
			                point += 3 * uu * t * _p1;
							point += 3 * u * tt * _p2;
			                point += ttt * _p3;

			return point;
		}
	}
}
