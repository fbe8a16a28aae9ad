/*
 * Draws editor gizmos from OnDrawGizmos: stage outlines sized from the tk2dCamera native
 * resolution, outlines of 2D colliders, and rectangles for tk2dSprites that use the two mask
 * shaders. Collider and Mask draw with the current Gizmos.color, so the caller sets the color
 * first. Collider leaves the object's TRS matrix in Gizmos.matrix, so Mask resets it to identity
 * before drawing corners it computes in world space.
 */
using UnityEngine;
using landaRia.Utilities.Core;

namespace landaRia.Utilities.Devel {
	/// <summary>
	/// 
	/// Gizmos
	/// 
	/// </summary>
	public class DESgizmos : MonoBehaviour {
		#region Collider Settings
		[Header ("Collider Settings")]
		[Space (5)]
		public bool colliderShow;
		#endregion

		#region Stage Settings
		[Header ("Stage Settings")]
		[Space (5)]
		public bool stageShow = true;
		public Color stageColor = Color.yellow;
		#endregion

		#region Collider Settings
		public Color colliderColor = Color.green;
		/// <summary>
		/// Used for colliders whose layer name contains "touch" or "drag"; colliderColor is used
		/// for every other layer.
		/// </summary>
		public Color colliderTouch = Color.red;
		public string colliderFilter = string.Empty;
		#endregion

		#region Mask Settings
		[Header ("Mask Settings")]
		[Space (5)]
		public bool maskShow = true;
		public Color maskColor = Color.blue;
		#endregion

		/// <summary>
		/// Draws only the first Collider2D on the object; with no collider, or any type other than
		/// polygon, box or circle, it draws nothing, because a null reference fails every is test.
		/// </summary>
		public static void Collider (Transform transformObject) {
			Matrix4x4 _matrix;
			Collider2D _collider2D;
			PolygonCollider2D _polygonCollider2D;
			BoxCollider2D _boxCollider2D;
			CircleCollider2D _circleCollider2D;
			Vector3 _offset;
			Vector3 _pointFrom;
			Vector3 _pointTo;
			Vector3 _size;
			float _radius;
			float _radians;
			float _angle;

			// Check object scale, rotation or position
			_matrix = Matrix4x4.TRS (transformObject.position, transformObject.rotation, transformObject.lossyScale);
			// Offsets, points and sizes are in local units, so this matrix applies position,
			// rotation and lossy scale to them, and it stays set after the method returns.
			Gizmos.matrix = _matrix;

			_collider2D = transformObject.GetComponent<Collider2D> ();

			// Check polygon collider
			if (_collider2D is PolygonCollider2D) {
				_polygonCollider2D = _collider2D as PolygonCollider2D;
				_offset = GetVector (_polygonCollider2D.offset);

				// Frist & last point polyon2d
				_pointFrom = GetVector (_polygonCollider2D.points [0]) + _offset;
				_pointTo = GetVector (_polygonCollider2D.points [_polygonCollider2D.points.Length - 1]) + _offset;
				Gizmos.DrawLine (_pointFrom, _pointTo);

				// Line between all polyon2d
				for (int i = 1; i < _polygonCollider2D.points.Length; i++) {
					_pointFrom = GetVector (_polygonCollider2D.points [i - 1]) + _offset;
					_pointTo = GetVector (_polygonCollider2D.points [i]) + _offset;
					Gizmos.DrawLine (_pointFrom, _pointTo);
				}
			// Check Box collider
			} else if (_collider2D is BoxCollider2D) {
				_boxCollider2D = _collider2D as BoxCollider2D;
				_offset = GetVector (_boxCollider2D.offset);
				_size = GetVector (_boxCollider2D.size);
				Gizmos.DrawWireCube (_offset, _size);
			// Check Circle collider
			} else if (_collider2D is CircleCollider2D) {
				_circleCollider2D = _collider2D as CircleCollider2D;
				_offset = GetVector (_circleCollider2D.offset);
				_radius = _circleCollider2D.radius;
				// A step of PI/30 is 6 degrees, which gives about 60 chords; each chord ends one
				// step ahead, so the last one closes the ring.
				_radians = Mathf.PI / 30f;

				// Show circle as 2d
				for (_angle = 0f; _angle <= Mathf.PI * 2f; _angle += _radians) {
					_pointFrom = new Vector3 (Mathf.Cos (_angle) * _radius, Mathf.Sin (_angle) * _radius, 0f) + _offset;
					_pointTo = new Vector3 (Mathf.Cos (_angle + _radians) * _radius, Mathf.Sin (_angle + _radians) * _radius, 0f) + _offset;
					Gizmos.DrawLine (_pointFrom, _pointTo);
				}
			}
		}

		public static void Mask (Transform transformObject, float depth = 0f) {
			Vector3 _width;
			Vector3 _height;
			Vector3 _pointFromTop;
			Vector3 _pointToTop;
			Vector3 _pointFromBottom;
			Vector3 _pointToBottom;
			Vector3 _pointToDepth;

			Gizmos.matrix = Matrix4x4.identity;
			_width = DEStransform.Width (transformObject, false);
			_height = DEStransform.Height (transformObject, false);
			// Corners run top-left, top-right, bottom-right, bottom-left, and each is rotated
			// about the position by the Euler angles, so the four lines trace the perimeter.
			_pointFromTop = transformObject.position + new Vector3 (-_width.z / 2, _height.z / 2, depth);
			_pointFromTop = DESmath.Rotate (_pointFromTop, transformObject.position, transformObject.eulerAngles);
			_pointToTop = transformObject.position + new Vector3 (_width.z / 2, _height.z / 2, depth);
			_pointToTop = DESmath.Rotate (_pointToTop, transformObject.position, transformObject.eulerAngles);
			_pointFromBottom = transformObject.position + new Vector3 (_width.z / 2, -_height.z / 2, depth);
			_pointFromBottom = DESmath.Rotate (_pointFromBottom, transformObject.position, transformObject.eulerAngles);
			_pointToBottom = transformObject.position + new Vector3 (-_width.z / 2, -_height.z / 2, depth);
			_pointToBottom = DESmath.Rotate (_pointToBottom, transformObject.position, transformObject.eulerAngles);
			Gizmos.DrawLine (_pointFromTop, _pointToTop);
			Gizmos.DrawLine (_pointToTop, _pointFromBottom);
			Gizmos.DrawLine (_pointFromBottom, _pointToBottom);
			Gizmos.DrawLine (_pointToBottom, _pointFromTop);

			if (depth != 0f) {
				// Subtracting depth moves each corner back: with depth -2 and no x or y rotation,
				// a corner at position.z-2 is joined to position.z, the plane of the depth-0
				// rectangle.
				_pointToDepth = new Vector3 (0, 0f, depth);
				Gizmos.DrawLine (_pointFromTop, _pointFromTop - _pointToDepth);
				Gizmos.DrawLine (_pointToTop, _pointToTop - _pointToDepth);
				Gizmos.DrawLine (_pointFromBottom, _pointFromBottom - _pointToDepth);
				Gizmos.DrawLine (_pointToBottom, _pointToBottom - _pointToDepth);
			}

		}

		void OnDrawGizmos () {
			Collider2D[] _colliders;
			Shader _shader;
			float _height;

			// Draw screen edge bounds
			if (stageShow && tk2dCamera.Instance != null) {
				Gizmos.color = stageColor;
				// Height is the native pixel height divided by 100, and the three boxes share it
				// with width ratios 3:2, 11.36:6.4 and 4:3; a height of 640 gives 6.4 and widths
				// 9.6, 11.36 and about 8.53.
				_height = tk2dCamera.Instance.nativeResolutionHeight / 100f;
				Gizmos.DrawWireCube (transform.position, new Vector3 (_height * 9.6f / 6.4f, _height, 0f));
				Gizmos.DrawWireCube (transform.position, new Vector3 (_height * 11.36f / 6.4f, _height, 0f));
				Gizmos.DrawWireCube (transform.position, new Vector3 (_height * 10.24f / 7.68f, _height, 0f));
			}

			// Draw collider bounds
			if (colliderShow) {
				_colliders = GameObject.FindObjectsOfType<Collider2D> ();
				foreach (Collider2D _collider2D in _colliders) {
					if (colliderFilter == string.Empty || _collider2D.name.Contains (colliderFilter)) {
						// LayerToName returns an empty name for an unnamed layer, which matches
						// neither word and gets colliderColor.
						Gizmos.color = LayerMask.LayerToName (_collider2D.gameObject.layer).ToLower().Contains ("touch") 
						|| LayerMask.LayerToName (_collider2D.gameObject.layer).ToLower().Contains ("drag") ? 
							colliderTouch : colliderColor;
						// Collider finds the collider again with GetComponent, so an object with
						// several Collider2D components has its first one drawn once per
						// component.
						Collider (_collider2D.transform);
					}
				}
			}

			// Draw mask bounds
			if (maskShow) {
				// Set once here because Mask draws with the current color and never changes it.
				Gizmos.color = maskColor;
				tk2dSprite[] _maskSprites = GameObject.FindObjectsOfType<tk2dSprite> ();
				foreach (tk2dSprite _maskSprite in _maskSprites) {
					if (_maskSprite.CurrentSprite != null && 
						_maskSprite.CurrentSprite.material != null && 
						_maskSprite.CurrentSprite.material.shader != null) {
						_shader = _maskSprite.CurrentSprite.material.shader;
						if (_shader.name=="landaRia/Mask-Out" || _shader.name == "landaRia/Mask-In") {
							Mask (_maskSprite.transform, 0f);
							if (_maskSprite.CurrentSprite.material.HasProperty ("_DepthOffset")) {
								// Draws a second rectangle at the negated _DepthOffset: an offset
								// of 1.5 draws at depth -1.5, with lines back to the first
								// rectangle.
								Mask (_maskSprite.transform, -_maskSprite.CurrentSprite.material.GetFloat ("_DepthOffset"));
							}
						}
					}
				}
			}
		}

		static Vector3 GetVector (Vector2 vectorObject) {
			return new Vector3 (vectorObject.x, vectorObject.y, 0f);
		}

	}
}
