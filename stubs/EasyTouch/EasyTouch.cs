// Stand-in for the EasyTouch plug-in (HedgehogTeam.EasyTouch): not the plug-in. An EasyTouch
// component in the scene raises the static touch and drag events each frame from the one finger
// the host presses, moves and lifts (Press/Release).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
	public class Gesture
	{
		public int fingerIndex;
		public int touchCount = 1;
		public Vector2 position;
		public Vector2 startPosition;
		public Vector2 deltaPosition;
		public float actionTime;
		public float deltaTime;

		/// <summary>The world point under the touch, z units in front of the main camera.</summary>
		public Vector3 GetTouchToWorldPoint(float z) => Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, z));
	}

	public class EasyTouch : MonoBehaviour
	{
		public delegate void TouchStartHandler(Gesture gesture);
		public delegate void TouchDownHandler(Gesture gesture);
		public delegate void TouchUpHandler(Gesture gesture);
		public delegate void DragStartHandler(Gesture gesture);
		public delegate void DragHandler(Gesture gesture);
		public delegate void DragEndHandler(Gesture gesture);

		public static event TouchStartHandler On_TouchStart;
		public static event TouchDownHandler On_TouchDown;
		public static event TouchUpHandler On_TouchUp;
		public static event DragStartHandler On_DragStart;
		public static event DragHandler On_Drag;
		public static event DragEndHandler On_DragEnd;

		/// <summary>Pixels a finger moves before a drag begins.</summary>
		public const float DragThreshold = 10f;

		static bool pressed;
		static Vector2 fingerPosition;
		bool touching, dragging;
		Vector2 start, last;
		float startTime;

		/// <summary>Stand-in only: the finger touches, or moves to, this screen point.</summary>
		public static void Press(Vector2 screenPosition)
		{
			pressed = true;
			fingerPosition = screenPosition;
			Input.mousePosition = screenPosition;
			Input.buttons.Add(0);
		}

		/// <summary>Stand-in only: the finger is lifted.</summary>
		public static void Release()
		{
			pressed = false;
			Input.buttons.Remove(0);
		}

		/// <summary>Stand-in only: forgets every subscriber and the finger, for a new world.</summary>
		public static void Reset()
		{
			On_TouchStart = null;
			On_TouchDown = null;
			On_TouchUp = null;
			On_DragStart = null;
			On_Drag = null;
			On_DragEnd = null;
			pressed = false;
		}

		Gesture Make(Vector2 delta) => new Gesture
		{
			position = fingerPosition,
			startPosition = start,
			deltaPosition = delta,
			actionTime = Time.time - startTime,
			deltaTime = Time.deltaTime
		};

		private void Update()
		{
			if (pressed && !touching)
			{
				touching = true;
				dragging = false;
				start = last = fingerPosition;
				startTime = Time.time;
				On_TouchStart?.Invoke(Make(Vector2.zero));
			}
			else if (pressed)
			{
				Vector2 delta = fingerPosition - last;
				last = fingerPosition;
				On_TouchDown?.Invoke(Make(delta));
				if (!dragging && Vector2.Distance(start, fingerPosition) > DragThreshold)
				{
					dragging = true;
					On_DragStart?.Invoke(Make(delta));
				}
				if (dragging && delta != Vector2.zero) On_Drag?.Invoke(Make(delta));
			}
			else if (touching)
			{
				touching = false;
				On_TouchUp?.Invoke(Make(Vector2.zero));
				if (dragging) On_DragEnd?.Invoke(Make(Vector2.zero));
				dragging = false;
			}
		}
	}
}
