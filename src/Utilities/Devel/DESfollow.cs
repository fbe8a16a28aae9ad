/*
 * Moves this object toward the mouse's world position every frame and swaps a "move" and a "touch"
 * child sprite as touches start and end. Only the first instance becomes Instance; later instances
 * do nothing in Awake. With enableFollow set, it hides the system cursor and runs Position through
 * a DEScoroutine found on this transform. It also subscribes to EasyTouch start and up events and,
 * when a DESsnap instance exists, to its change and show events. It registers OnDelay on a
 * DESinvoke configured with 0.2. A touch shows the touch sprite, and release starts that invoke so
 * that OnDelay restores the move sprite.
 */
using UnityEngine;

namespace landaRia.Utilities.Devel
{
	/// <summary>
	/// Follow mouse
	/// </summary>
	public class DESfollow : MonoBehaviour
	{
		private static DESfollow followInstance;

		/// <summary>
		/// Get DESfollow.Instance to get this class.
		/// </summary>
		public static DESfollow Instance
		{
			get
			{
				return followInstance;
			}
		}

		public bool enableFollow;

		private GameObject moveSprite;
		private GameObject touchSprite;
		private bool fasterFollow;

		private void Awake()
		{
			if (followInstance == null)
			{
				followInstance = this;
				// Children searches direct children by name first and then deeper descendants,
				// returning the first match.
				moveSprite = Core.DEStransform.Children(transform, "move").gameObject;
				touchSprite = Core.DEStransform.Children(transform, "touch").gameObject;
				if (!enableFollow)
				{
					moveSprite.SetActive(false);
					touchSprite.SetActive(false);
				}
				else
				{
					moveSprite.SetActive(true);
					touchSprite.SetActive(false);
					Cursor.visible = false;
					Manager.DEScoroutine.Find(transform).SetYield(Position()).SetStart();
					HedgehogTeam.EasyTouch.EasyTouch.On_TouchStart += OnTouch;
					HedgehogTeam.EasyTouch.EasyTouch.On_TouchUp += OnRelease;
					if (System.Client.DESsnap.Instance != null)
					{
						System.Client.DESsnap.Instance.OnChangeEvent += OnChange;
						System.Client.DESsnap.Instance.OnShowEvent += OnShow;
					}

					Manager.DESinvoke.Find(transform).SetDelay(0.2f).OnDelayEvent += OnDelay;
				}
			}
		}

		private void OnChange(Utilities.Events.DESevent eventObject)
		{
			// While set, Position closes half of the remaining gap each frame instead of a
			// quarter. OnShow clears it.
			fasterFollow = true;
		}

		private void OnShow(Utilities.Events.DESevent eventObject)
		{
			fasterFollow = false;
		}

		private void OnTouch(HedgehogTeam.EasyTouch.Gesture gestureObject)
		{
			moveSprite.SetActive(false);
			touchSprite.SetActive(true);
		}

		private void OnRelease(HedgehogTeam.EasyTouch.Gesture gestureObject)
		{
			Manager.DESinvoke.Find(transform).SetStart();
		}

		private void OnDelay(Utilities.Events.DESevent eventObject)
		{
			moveSprite.SetActive(true);
			touchSprite.SetActive(false);
		}

		/// <summary>
		/// Update position
		/// </summary>
		public global::System.Collections.IEnumerable Position()
		{
			while (true)
			{
				var mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Setting z to 0 keeps the follower on the z = 0 plane rather than at the camera's
				// depth.
				mousePosition.z = 0f;
				if (!mousePosition.Equals(transform.position))
				{
					// Closing a fixed share per frame slows as the target nears. With a gap of 4
					// and factor 0.25, the gap goes 4, 3, 2.25, and the speed depends on frame
					// rate.
					transform.position = Vector3.Lerp(transform.position, mousePosition, !fasterFollow ? 0.25f : 0.5f);
				}

				yield return null;
			}
		}
	}
}
