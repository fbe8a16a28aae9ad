using System.Collections.Generic;

using UnityEngine;

namespace landaRia.Utilities.Core
{
	public static class DEStransform
	{
		/// <summary>
		/// Auto-Generate width information from object bound(s). When using, use it like so:
		/// float width = DEStransform.Width(transform).z;
		/// </summary>
		public static Vector3 Width(this Transform transObject, bool useRenderer = true)
		{
			var minWidth = float.NaN;
			var maxWidth = float.NaN;
			var bounds = Bound(transObject, useRenderer);
			// Zero-width bounds, such as the empty result from Bound, are skipped so they cannot
			// pull the minimum toward the origin.
			if (bounds.max.x - bounds.min.x > 0f)
			{
				if (float.IsNaN(minWidth) || minWidth > bounds.min.x)
				{
					minWidth = bounds.min.x;
				}

				if (float.IsNaN(maxWidth) || maxWidth < bounds.max.x)
				{
					maxWidth = bounds.max.x;
				}
			}

			if (transObject.childCount > 0)
			{
				foreach (Transform transChildren in transObject)
				{
					bounds = Bound(transChildren, useRenderer);
					if (bounds.max.x - bounds.min.x > 0f)
					{
						if (float.IsNaN(minWidth) || minWidth > bounds.min.x)
						{
							minWidth = bounds.min.x;
						}

						if (float.IsNaN(maxWidth) || maxWidth < bounds.max.x)
						{
							maxWidth = bounds.max.x;
						}
					}

					if (transChildren.transform.childCount > 0)
					{
						var maxMinWidth = Width(transChildren, useRenderer);
						// A NaN from the recursive call never replaces a value already found.
						if (float.IsNaN(minWidth) || (!float.IsNaN(maxMinWidth.x) && minWidth > maxMinWidth.x))
						{
							minWidth = maxMinWidth.x;
						}

						if (float.IsNaN(maxWidth) || (!float.IsNaN(maxMinWidth.y) && maxWidth < maxMinWidth.y))
						{
							maxWidth = maxMinWidth.y;
						}
					}
				}
			}

			return new Vector3(minWidth, maxWidth, maxWidth - minWidth);
		}

		/// <summary>
		/// Auto-Generate height information from object bound(s). When using, use it like so:
		/// float height = DEStransform.Height(transform).z;
		/// </summary>
		public static Vector3 Height(this Transform transObject, bool useRenderer = true)
		{
			var minHeight = float.NaN;
			var maxHeight = float.NaN;
			var bounds = Bound(transObject, useRenderer);
			if (bounds.max.y - bounds.min.y > 0f)
			{
				if (float.IsNaN(minHeight) || minHeight > bounds.min.y)
				{
					minHeight = bounds.min.y;
				}

				if (float.IsNaN(maxHeight) || maxHeight < bounds.max.y)
				{
					maxHeight = bounds.max.y;
				}
			}

			if (transObject.childCount > 0)
			{
				foreach (Transform transChildren in transObject)
				{
					bounds = Bound(transChildren, useRenderer);
					if (bounds.max.y - bounds.min.y > 0f)
					{
						if (float.IsNaN(minHeight) || minHeight > bounds.min.y)
						{
							minHeight = bounds.min.y;
						}

						if (float.IsNaN(maxHeight) || maxHeight < bounds.max.y)
						{
							maxHeight = bounds.max.y;
						}
					}

					if (transChildren.transform.childCount > 0)
					{
						var maxMinHeight = Height(transChildren, useRenderer);
						if (float.IsNaN(minHeight) || (!float.IsNaN(maxMinHeight.x) && minHeight > maxMinHeight.x))
						{
							minHeight = maxMinHeight.x;
						}

						if (float.IsNaN(maxHeight) || (!float.IsNaN(maxMinHeight.y) && maxHeight < maxMinHeight.y))
						{
							maxHeight = maxMinHeight.y;
						}
					}
				}
			}

			return new Vector3(minHeight, maxHeight, maxHeight - minHeight);
		}

		/// <summary>
		/// Get bounds from the object.
		/// </summary>
		public static Bounds Bound(Transform transObject, bool useRenderer = true)
		{
			if (useRenderer)
			{
				var cachedRenderer = transObject.GetComponent<Renderer>();
				if (cachedRenderer != null)
				{
					return cachedRenderer.bounds;
				}
			}
			else
			{
				var cachedFilter = transObject.GetComponent<MeshFilter>();
				if (cachedFilter != null)
				{
					var cachedMesh = cachedFilter.sharedMesh;
					if (cachedMesh != null)
					{
						return cachedMesh.bounds;
					}
				}
			}

			return new Bounds(Vector3.zero, Vector3.zero);
		}

		/// <summary>
		/// PositionX, PositionY and PositionZ help to change the transform information quickly.
		/// PositionX - Will update X with the specific position
		/// PositionY - Will update Y with the specific position
		/// PositionZ - Will update Z with the specific position
		/// Sample:
		/// DEStransform.PositionX(transform, 2);
		/// </summary>
		public static void PositionX(this Transform transObject, float xPosition, bool moveRelative = false)
		{
			var position = transObject.localPosition;
			position.x = !moveRelative ? xPosition : (position.x + xPosition);
			transObject.localPosition = position;
		}

		/// <summary>
		/// PositionX, PositionY and PositionZ help to change the transform information quickly.
		/// PositionX - Will update X with the specific position
		/// PositionY - Will update Y with the specific position
		/// PositionZ - Will update Z with the specific position
		/// Sample:
		/// DEStransform.PositionY(transform, 2);
		/// </summary>
		public static void PositionY(this Transform transObject, float yPosition, bool moveRelative = false)
		{
			var position = transObject.localPosition;
			position.y = !moveRelative ? yPosition : (position.y + yPosition);
			transObject.localPosition = position;
		}

		/// <summary>
		/// PositionX, PositionY and PositionZ help to change the transform information quickly.
		/// PositionX - Will update X with the specific position
		/// PositionY - Will update Y with the specific position
		/// PositionZ - Will update Z with the specific position
		/// Sample:
		/// DEStransform.PositionZ(transform, 2);
		/// </summary>
		public static void PositionZ(Transform transObject, float zPosition, bool moveRelative = false)
		{
			var position = transObject.localPosition;
			position.z = !moveRelative ? zPosition : (position.z + zPosition);
			transObject.localPosition = position;
		}

		/// <summary>
		/// RotationZ - Will update Z rotation with the specific move data.
		/// Sample:
		/// DEStransform.RotationZ(transform, 1);
		/// </summary>
		public static void RotationZ(this Transform transObject, float zRotation, bool moveRelative = false)
		{
			var rotation = transObject.localEulerAngles;
			rotation.z= !moveRelative ? zRotation : (rotation.z + zRotation);
			transObject.localEulerAngles = rotation;
		}

		/// <summary>
		/// ScaleX and ScaleY help to change the transform information quickly.
		/// ScaleX - Will update X scale with the specific scale data
		/// ScaleY - Will update Y scale with the specific scale data
		/// Sample:
		/// DEStransform.ScaleX(transform, 2);
		/// </summary>
		public static void ScaleX(Transform transObject, float xScale, bool moveRelative = false)
		{
			var scale = transObject.localScale;
			scale.x = !moveRelative ? xScale : (scale.x + xScale);
			transObject.localScale = scale;
		}

		/// <summary>
		/// ScaleX and ScaleY help to change the transform information quickly.
		/// ScaleX - Will update X scale with the specific scale data
		/// ScaleY - Will update Y scale with the specific scale data
		/// Sample:
		/// DEStransform.ScaleY(transform, 2);
		/// </summary>
		public static void ScaleY(Transform transObject, float yScale, bool moveRelative = false)
		{
			var scale = transObject.localScale;
			scale.y = !moveRelative ? yScale : (scale.y + yScale);
			transObject.localScale = scale;
		}

		/// <summary>
		/// Update transObject position and angle in 1 easy helping function. Sample:
		/// DEStransform.Move(transform, new Vector3(0.2f, 0, 45), false);
		/// </summary>
		public static void Move(this Transform transObject, Vector3 moveData, bool moveRelative = false)
		{
			var position = transObject.localPosition;
			var angles = transObject.localEulerAngles;
			position.x = !moveRelative ? moveData.x : (position.x + moveData.x);
			position.y = !moveRelative ? moveData.y : (position.y + moveData.y);
			angles.z = !moveRelative ? moveData.z : (angles.z + moveData.z);
			transObject.localPosition = position;
			transObject.localEulerAngles = new Vector3(0f, 0f, angles.z);
		}

		/// <summary>
		/// Get transform from children. Like so:
		/// Transform transSecond = DEStransform.Children(transform, 1);
		/// </summary>
		public static Transform Children(Transform transObject, int transIndex)
		{
			// Returns null for an index past the last child.
			return transObject.childCount <= transIndex ? null : transObject.GetChild(transIndex);
		}

		/// <summary>
		/// Search and get the first object founded in a descendant. Like so:
		/// Transform transObject = DEStransform.Children(transform, "test");
		/// </summary>
		public static Transform Children(Transform transObject, string transName)
		{
			if (transObject.childCount > 0)
			{
				foreach (Transform transChildren in transObject)
				{
					if (transChildren.name == transName)
					{
						return transChildren;
					}
				}

				foreach (Transform transChildren in transObject)
				{
					if (transChildren.childCount > 0)
					{
						var transFind = Children(transChildren.transform, transName);
						if (transFind != null)
						{
							return transFind;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Search and get all objects founded in a descendant. Like so:
		/// List&lt;Transform&gt; listObjects = DEStransform.Children(transform, "test", false);
		/// </summary>
		public static List<Transform> Children(Transform transObject, string transName, bool checkContains)
		{
			var listObjects = new List<Transform>();
			if (transObject.childCount > 0)
			{
				foreach (Transform transChildren in transObject)
				{
					if ((!checkContains && transChildren.name == transName) || (checkContains && transChildren.name.Contains(transName)))
					{
						listObjects.Add(transChildren);
					}
				}

				foreach (Transform transChildren in transObject)
				{
					if (transChildren.childCount > 0)
					{
						List<Transform> arrTrans = Children(transChildren.transform, transName, checkContains);
						if (arrTrans.Count > 0)
						{
							listObjects.AddRange(arrTrans);
						}
					}
				}
			}

			return listObjects;
		}

		/// <summary>
		/// Search and get components founded in a descendant. Like so:
		/// List&lt;T&gt; listObjects = DEStransform.Components&lt;T&gt;(transform);
		/// </summary>
		public static List<T> Components<T>(Transform transObject, int depthLevel = -1, int depthCurrent = 0)
		{
			var listObjects = new List<T>();
			var compObjects = transObject.GetComponents<T>();
			if (compObjects.Length > 0)
			{
				listObjects.AddRange(compObjects);
			}

			if (transObject.childCount > 0)
			{
				foreach (Transform transChildren in transObject)
				{
					if (depthLevel == -1 || depthCurrent < depthLevel)
					{
						List<T> arrTrans = Components<T>(transChildren.transform, depthLevel, depthCurrent + 1);
						if (arrTrans.Count > 0)
						{
							listObjects.AddRange(arrTrans);
						}
					}
				}
			}

			return listObjects;
		}

		/// <summary>
		/// Destroy components founded in a descendant. Like so:
		/// DEStransform.Destroy&lt;GUILabel&gt;(transform);
		/// </summary>
		public static void Destroy<T>(Transform transObject) where T : MonoBehaviour
		{
			// GetComponentsInChildren includes this object, so it can be destroyed along with its
			// descendants.
			var arrGUI = transObject.GetComponentsInChildren<T>();
			for (var intIndex = 0; intIndex < arrGUI.Length; intIndex++)
			{
				Object.DestroyObject(arrGUI[intIndex].gameObject);
			}
		}
	}
}
