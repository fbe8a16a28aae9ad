/*
 * Builds a chain of cubic Bézier segments from the child transforms of pathParent: children 0..3
 * form the first segment, each further three add one more that reuses the previous end point, and
 * a closed path appends child 0 again as the last point. SetUpdate is the rebuild step: SetCheck
 * reports whether a control point moved and moves or mirrors neighbouring handles to match, then
 * positions are snapshotted, segments rebuilt and each given a slice of 0..1 in proportion to its
 * length. GetPosition and GetAngle map a 0..1 value onto the segment whose slice holds it.
 */
using System;
using UnityEngine;

using System.Linq;
using System.Collections;
using System.Collections.Generic;

using landaRia.Utilities;
using landaRia.Utilities.Core;

namespace landaRia.Utilities.Base {
	
	/// <summary>
	/// Bezier-path creator and calculator
	/// </summary>

	public class DESpath : MonoBehaviour {
		public bool pathClosed = true;
		public bool pathDebug = true;

		private Vector3 pathMin;
		private Vector3 pathMax;

		public Transform pathParent;
		public bool pathCube;

		public int bezierSegments = 100;

		private List<Transform> transList;
		private List<Vector3> vectorList;
		private List<DESbezier> bezierList;

		private float pathLength = -1;

		private List<DEStuple<Transform, Vector3>> randomList;

		public float length { 
            get { 
                // -1 marks the total as stale; recomputing it also refreshes pathMin and pathMax,
                // so min and max only hold current bounds after length has been read. Needs at
                // least one segment.
                if (pathLength == -1) {
                    pathLength = 0;

                    pathMin = bezierList[0].p0;
                    pathMax = bezierList[0].p0;

                    foreach(var bezier in bezierList) { 
                        pathLength += bezier.length;

                        if (pathMin.x > bezier.min.x) { pathMin.x = bezier.min.x; }
                        if (pathMin.y > bezier.min.y) { pathMin.y = bezier.min.y; }
                        if (pathMin.z > bezier.min.z) { pathMin.z = bezier.min.z; }

                        if (pathMax.x < bezier.max.x) { pathMax.x = bezier.max.x; }
                        if (pathMax.y < bezier.max.y) { pathMax.y = bezier.max.y; }
                        if (pathMax.z < bezier.max.z) { pathMax.z = bezier.max.z; }
                    }
                }

                return pathLength; 
            } 
        }

        public Vector3 min { get { return pathMin; } }
        public Vector3 max { get { return pathMax; } }

		private void Awake() {
			SetUpdate();

			if (pathDebug) {
				StartCoroutine(WaitForUpdate());
			}
		}

        public void SetTrans() {
            if (pathParent == null) { pathParent = this.transform; }

            transList = new List<Transform>();
            // A closed path with exactly three children uses them all, giving one segment once
            // child 0 is appended; an open path needs at least four.
            if (pathParent.childCount == 3 && pathClosed) {
				foreach (Transform trans in pathParent) {
                    transList.Add(trans);
                }
            }
            else if (pathParent.childCount > 3) {
                int transCount = 0;
                if (pathClosed) {
                    // Closed rounds down to a multiple of three, e.g. 7 children give 6 plus the
                    // repeated child 0, two segments; open rounds down to 3k + 1, e.g. 8 give 7
                    // points, two segments.
                    transCount = pathParent.childCount - (pathParent.childCount % 3);
                }
                else {
                    transCount = pathParent.childCount == 4 ? 4 : pathParent.childCount - ((pathParent.childCount - 1) % 3);
                }

                for (int i = 0; i < transCount; i++) {
                    var trans = pathParent.GetChild(i);
                    transList.Add(trans);
                }
            }

            if (pathClosed && transList.Count > 0) {
                transList.Add(transList[0]);
            }
        }

        /// <summary>
        /// Reads the whole path as an easing curve: f is a fraction of the path's x extent, the
        /// segment whose x span strictly contains it returns its sample there, and that sample's
        /// height comes back as a fraction of the y extent. Outside every span, exact boundaries
        /// included, it returns 0 below 0.5 and 1 otherwise.
        /// </summary>
        public float GetEasing(float s, float c, float f, float t) {
            float width = max.x - min.x;

            float height = max.y - min.y;

            foreach (var bezier in bezierList) {
                float bezierStart = (bezier.min.x - min.x) / width;
                float bezierEnd = (bezier.max.x - min.x) / width;

                if (bezierStart < f && bezierEnd > f) { 
                    float bezierF = (f - bezierStart) / (bezierEnd - bezierStart);

                    var easingPoint = bezier.GetEasing(bezierF);

                    return (easingPoint.y - min.y) / height;
                }
            }

            return f < 0.5f ? 0 : 1;
        }

        public bool SetCheck() {
            bool path = false;

            if (transList == null) {
                SetTrans();

                if (transList == null) { 
                    return false; 
                }
            }

            for (int i = 0; i < transList.Count; i++) {
                var trans = transList[i];
                // With no snapshot yet, index 1 counts as changed: on a closed path with more than
                // one segment handle Count - 2 is mirrored from it, then the loop breaks with true
                // to force the first build.
                if (vectorList == null || trans.localPosition != vectorList[i]) {
                    // A moved anchor carries its two handles by the same offset; on a closed path
                    // the handle before anchor 0 is at Count - 2, since the last entry repeats
                    // anchor 0.
                    if (i % 3 == 0 && vectorList != null) {
                        var vectorDelta = trans.localPosition - vectorList[i];

                        if ((i - 1) > 0 || pathClosed) {
                            int last = (i - 1) >= 0 ? (i - 1) : transList.Count - 2;
                            transList[last].localPosition = transList[last].localPosition + vectorDelta;

                            path = true;
                        }
                        if ((i + 1) < transList.Count) {
                            transList[i + 1].localPosition = transList[i + 1].localPosition + vectorDelta;

                            path = true;
                        }
                    }
                    else if (i % 3 == 1) {
                        // A moved handle after anchor i - 1 resets the handle on the other side of
                        // that anchor from Mirror, only when there is more than one segment; for i
                        // = 1 this happens only on a closed path, using Count - 2.
                        if (transList.Count > 4) {
                            if ((i - 2) >= 0 || pathClosed) {
                                int last = (i - 2) >= 0 ? (i - 2) : transList.Count - 2;

                                var selected = transList[i].localPosition;
                                var middle = transList[i - 1].localPosition;
                                var last2 = transList[last].localPosition;

                                var mirror = selected.Mirror(middle, last2);

                                transList[last].localPosition = mirror;
                            }
                        }

                        path = true;
                    }
                    else if (i % 3 == 2) {
                        if (transList.Count > 4) {
                            if ((i + 2) < transList.Count || pathClosed) {
                                // The handle before anchor i + 1 pairs with i + 2; on a closed
                                // path past the end it wraps to index 1, e.g. 7 points and i = 5
                                // give 1.
                                int next = (i + 2) <= transList.Count - 1 ? (i + 2) : 1;

                                var selected = transList[i].localPosition;
                                var middle = transList[i + 1].localPosition;
                                var next2 = transList[next].localPosition;

                                var mirror = selected.Mirror(middle, next2);

                                transList[next].localPosition = mirror;
                            }
                        }

                        path = true;
                    }

                    // Only the first changed point is reconciled per call; SetUpdate then
                    // snapshots every position, so points moved at the same time keep their
                    // neighbours as they are.
                    if (path) { break; }
                }
            }

            return path;
        }

        public void SetUpdate() {
            if (SetCheck()) {
                vectorList = new List<Vector3>();
                for (int i = 0; i < transList.Count; i++) {
                    vectorList.Add(transList[i].localPosition);
                }

                bezierList = new List<DESbezier>();
                // Windows of four points stepping by three, so adjacent segments share an end
                // point: 7 points give segments 0..3 and 3..6.
                for (int i = 0; i < vectorList.Count - 3; i += 3) {
                    var point0 = vectorList[i];
                    var point1 = vectorList[i + 1];
                    var point2 = vectorList[i + 2];
                    var point3 = vectorList[i + 3];

                    var bezier = new DESbezier(point0, point1, point2, point3, bezierSegments);
                    bezierList.Add(bezier);
                }

                // The length and bounds are computed again for the rebuilt curve.
                pathLength = -1;
                float distance = 0;
                foreach (var bezier in bezierList) {
                    // Reading length here recomputes it and the bounds; segments of length 2 and 6
                    // get slices 0..0.25 and 0.25..1.
                    bezier.start = distance / length;
                    distance += bezier.length;
                    bezier.end = distance / length;
                }
            }
        }

		public Vector3 GetPosition(float deltaValue) {
			// Open paths clamp to 0..1; closed paths wrap, e.g. 1.25 becomes 0.25, while exactly 1
			// stays 1.
			if (!pathClosed) {
				deltaValue = Mathf.Clamp01(deltaValue);
			}
			else if (deltaValue > 1 || deltaValue < 0) {
				deltaValue = Mathf.Repeat(deltaValue, 1);
			}
			
			// Segments are checked in list order, so a boundary value goes to the earlier one; the
			// parent's local position is added because the points are child local positions.
			foreach (DESbezier bezier in bezierList) {
				if (bezier.IsDelta(deltaValue)) {
					return bezier.GetPoint(deltaValue) + pathParent.localPosition;
				}
			}

			return Vector3.zero;
		}

		public float GetAngle(float deltaValue) {
			if (!pathClosed) {
				deltaValue = Mathf.Clamp01(deltaValue);
			}
			else if (deltaValue > 1 || deltaValue < 0) {
				deltaValue = Mathf.Repeat(deltaValue, 1);
			}

			foreach (var bezier in bezierList) {
				if (bezier.IsDelta(deltaValue)) {
					return bezier.GetAngle(deltaValue);
				}
			}

			return 0;
		}

		public List<DESbezier> GetBezier() {
			return bezierList;
		}

        public void SetReset() {
            // Clears the cached length and the position snapshot, so the segments, their slices
            // and the length are rebuilt from the new child list.
            pathLength = -1;

            transList = null;
            vectorList = null;
            SetUpdate();
        }

        /// <summary>
        /// The first call records each listed Transform with its current position as a baseline,
        /// and every call offsets from that baseline, so offsets do not accumulate. Each valid
        /// index moves by up to half of randomValue in x and y with a random sign, e.g. x 4 gives
        /// -2..2; z is kept and indices outside the list are skipped.
        /// </summary>
        public void SetRandom(Vector3 randomValue, params int[] restrictList) {
            if (randomList == null) {
                randomList = new List<DEStuple<Transform, Vector3>>();
                for (int i = 0; i < transList.Count; i++) {
                    randomList.Add(new DEStuple<Transform, Vector3>(transList[i], transList[i].localPosition));
                }
            }

            foreach (var indexRestrict in restrictList) {
                if (indexRestrict >= 0 && indexRestrict < randomList.Count) {
                    var valueX = UnityEngine.Random.Range(0, randomValue.x / 2 * (UnityEngine.Random.value > 0.5f ? -1 : 1));
                    var valueY = UnityEngine.Random.Range(0, randomValue.y / 2 * (UnityEngine.Random.value > 0.5f ? -1 : 1));

                    randomList[indexRestrict].Item1.localPosition = randomList[indexRestrict].Item2 + new Vector3(valueX, valueY);
                }
            }

            SetReset();
        }

        /// <summary>
        /// Puts every recorded point back without rebuilding; the next SetUpdate sees the moves
        /// through SetCheck. Needs an earlier SetRandom.
        /// </summary>
        public void SetRestore() {
            foreach (var restore in randomList) {
                restore.Item1.localPosition = restore.Item2;
            }
        }

        private void OnDrawGizmos() {
			if (!pathDebug) { return; }
			SetUpdate();

			Gizmos.matrix = Matrix4x4.TRS (pathParent.position + new Vector3(0, 0, 10), pathParent.rotation, pathParent.lossyScale);

			if (pathCube) {
				Gizmos.color = new Color(255, 255, 255, 0.1f);
				Vector3 center = new Vector3(this.max.x / 2, this.max.y / 2, 0);
				Gizmos.DrawCube(center, new Vector3(this.max.x, this.max.y, 0));
			}

			Gizmos.DrawWireSphere(Vector3.zero, 0.1f);

			var bezierList = GetBezier();
			if (bezierList != null) {
				foreach (var bezier in bezierList) {
					Gizmos.color = Color.red;
					Gizmos.DrawWireSphere(bezier.p0, 0.05f);
					Gizmos.DrawWireSphere(bezier.p3, 0.05f);

					Gizmos.color = Color.yellow;
					Gizmos.DrawWireSphere(bezier.p1, 0.05f);
					Gizmos.DrawWireSphere(bezier.p2, 0.05f);

					Gizmos.DrawLine(bezier.p0, bezier.p1);
					Gizmos.DrawLine(bezier.p2, bezier.p3);

					Gizmos.color = Color.white;

					Vector3 pointPrev = bezier.GetPoint(0);

					for (int i = 1; i <= bezierSegments * 5; i++) {
						Vector3 point = bezier.GetPoint(i / (1.0f * bezierSegments * 5));

						Gizmos.DrawLine(point, pointPrev);
						pointPrev = point;
					}
				}
			}
		}

		IEnumerator WaitForUpdate() {
			while (true) {
                SetUpdate();

                yield return new WaitForSeconds(0.1f);
			}
		}
	}
}
