/*
 * Setter callbacks a tween calls with each new value to apply it to its target object. Each takes
 * the transform from the calc object and returns quietly when it, or a needed component such as a
 * tk2dSprite or AudioSource, is missing. Float and Vector write the local position, Euler rotation
 * or scale chosen by the property type, reading the current vector first so untouched axes keep
 * their values. The other setters read extra parameters from the tween's data under the keys
 * DEStweenListen stores them with.
 */
using UnityEngine;
using landaRia.Utilities.Core;

namespace landaRia.Utilities.Tween
{
	/// <summary>
	/// Supported Setter methods.
	/// </summary>
	public static class DEStweenSetter
	{
		/// <summary>
		/// Sets a floating value for object with the parent as transform.
		/// </summary>
		public static void Float(iDEStweenCalc calcObject, float newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			DEStweenValue valueProperty = calcObject.GetProperty().Value;
			if(valueProperty == DEStweenValue.posX || valueProperty == DEStweenValue.posY)
			{
				// localPosition returns a copy, so the vector is changed locally and assigned
				// back; setting .x on the property directly would not compile.
				Vector3 positionValue = transformObject.localPosition;
				if(valueProperty == DEStweenValue.posX)
					positionValue.x = newValue;
				else if(valueProperty == DEStweenValue.posY)
					positionValue.y = newValue;
				transformObject.localPosition = positionValue;
			}
			else if(valueProperty == DEStweenValue.rotZ)
			{
				// rotZ replaces only the Z Euler angle; the X and Y rotations are kept.
				Vector3 rotationValue = transformObject.localEulerAngles;
				rotationValue.z  = newValue;
				transformObject.localEulerAngles = rotationValue;
			}
			else if(valueProperty == DEStweenValue.scaleX || valueProperty == DEStweenValue.scaleY)
			{
				Vector3 scaleValue = transformObject.localScale;
				if(valueProperty == DEStweenValue.scaleX)
					scaleValue.x = newValue;
				else if(valueProperty == DEStweenValue.scaleY)
					scaleValue.y = newValue;
				transformObject.localScale = scaleValue;
			}
		}
		
		/// <summary>
		/// Sets a floating value for object with the parent as transform.
		/// </summary>
		public static void Vector(iDEStweenCalc calcObject, Vector3 newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			DEStweenValue valueProperty = calcObject.GetProperty().Value;
			if(valueProperty == DEStweenValue.pos)
				transformObject.localPosition = newValue;
			else if(valueProperty == DEStweenValue.rot)
				transformObject.localEulerAngles = newValue;
			else if(valueProperty == DEStweenValue.scale)
				transformObject.localScale = newValue;
			else if(valueProperty == DEStweenValue.move)
			{
				// move unpacks the vector built by DEStweenGetter.Vector: x and y become the local
				// position while the object's own depth is kept, and z becomes the Z rotation in
				// degrees. For example, (5, 1, 45) moves the object to (5, 1, oldZ) and turns it
				// to 45°.
				Vector3 moveVector = newValue;
				moveVector.z = transformObject.localPosition.z;
				transformObject.localPosition = moveVector;
				Vector3 rotationValue = transformObject.localEulerAngles;
				rotationValue.z  = newValue.z;
				transformObject.localEulerAngles = rotationValue;
			}
		}
		
		/// <summary>
		/// Circles object position in selected radius by angle [0-360].
		/// </summary>
		public static void Circle(iDEStweenCalc calcObject, float newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			// Degrees are converted to radians, then x and y are placed on a circle of
			// circleRadius around the local origin while z is kept; radius 2 at 90° gives about
			// (0, 2).
			float circleRadius = calcObject.GetData().Get<float>("circleRadius");
			float angleValue = newValue * Mathf.PI / 180f;
			Vector3 positionValue = transformObject.localPosition;
			positionValue.x = circleRadius * Mathf.Cos(angleValue);
			positionValue.y = circleRadius * Mathf.Sin(angleValue);
			transformObject.localPosition = positionValue;
		}
		
		/// <summary>
		/// Set path to DESpath object.
		/// </summary>
		public static void Path(iDEStweenCalc calcObject, float newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			landaRia.Utilities.Base.DESpath pathObject = calcObject.GetData().Get<landaRia.Utilities.Base.DESpath>("pathObject");
			bool applyAngle = calcObject.GetData().Get<bool>("applyAngle");
			float shiftAngle = calcObject.GetData().Get<float>("shiftAngle");
			// newValue is the path parameter. With applyAngle, the path angle is converted from
			// radians to degrees and shiftAngle is added for the Z rotation, so an angle of π/2
			// with a shift of 90 gives 180°.
			transformObject.localPosition = pathObject.GetPosition(newValue);
			if(applyAngle)
			{
				Vector3 angleObject = transformObject.localEulerAngles;
				angleObject.z = (pathObject.GetAngle(newValue) * 180f / Mathf.PI + shiftAngle);
				transformObject.localEulerAngles = angleObject;
			}
		}
		
		/// <summary>
		/// Set color from two colors.
		/// </summary>
		public static void Color(iDEStweenCalc calcObject, float newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			tk2dSprite tk2dSpriteObject = transformObject.GetComponent<tk2dSprite>();
			if(tk2dSpriteObject == null) return;	
			Color fromColor = calcObject.GetData().Get<Color>("fromColor");
			Color toColor = calcObject.GetData().Get<Color>("toColor");
			// newValue 0 gives fromColor and 1 gives toColor; Color.Lerp clamps values outside
			// that range.
			tk2dSpriteObject.color = UnityEngine.Color.Lerp(fromColor, toColor, newValue);
		}
		
		/// <summary>
		/// Changes the alpha value for object with the parent as transform.
		/// </summary>
		public static void Alpha(iDEStweenCalc calcObject, float newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			tk2dSprite tk2dSpriteObject = transformObject.GetComponent<tk2dSprite>();
			if(tk2dSpriteObject == null) return;
			// Only the alpha changes; the sprite's current RGB is kept.
			Color colorObject = tk2dSpriteObject.color;
			colorObject.a = newValue;
			tk2dSpriteObject.color = colorObject;
		}
		
		/// <summary>
		/// Changes the volume value for object with the parent as transform.
		/// </summary>
		public static void Volume(iDEStweenCalc calcObject, float newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			AudioSource audioSourceObject = transformObject.GetComponent<AudioSource>();
			if(audioSourceObject == null) return;
			audioSourceObject.volume = newValue;
		}
		
		/// <summary>
		/// Sets floating value and applies it to relativ Z axis.
		/// </summary>
		public static void Rotate(iDEStweenCalc calcObject, float newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			// Circle first places the object on the ring, then the same angle becomes its Z
			// rotation; at 90° the object sits at about (0, r) turned 90°.
			Circle(calcObject, newValue);
			Vector3 rotateValue =  transformObject.localEulerAngles;
			rotateValue.z = newValue;
			transformObject.localEulerAngles = rotateValue;
		}
		
		/// <summary>
		/// Set trace to current timeline.
		/// </summary>
		public static void Trace(iDEStweenCalc calcObject, float newValue)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject == null) return;
			Color? colorObject = calcObject.GetData().Get<Color?>("fillColor");
			int? sizeValue = calcObject.GetData().Get<int?>("rectSize");
			// Returns without drawing when either fillColor or rectSize comes back null.
			if(colorObject == null || sizeValue == null) return;
			// x comes from the tween's normalized time and y from newValue, each mapped over a
			// span twice the main camera's screen-corner world point and centered on zero; with
			// maxSize.x 10, a norm of 0.25 gives x = 0.25 × 10 − 5 = −2.5.
			float normValue = calcObject.GetTween().GetNorm();
			Vector3 maxSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)) * 2.0f;
			// Every call adds a new child square named after the value, so a full run leaves one
			// marker per step, plotting value against time.
			GameObject newObject = DESgameobject.Texture((int)sizeValue, (int)sizeValue, (Color)colorObject);
			newObject.transform.parent = transformObject;
			newObject.name = newValue.ToString();
			newObject.transform.localPosition = new Vector3(normValue * maxSize.x - maxSize.x / 2f, newValue * maxSize.y - maxSize.y / 2f);
		}

		/// <summary>
		/// Writes the time and given value in the console log.
		/// </summary>
		public static void Debug(iDEStweenCalc calcObject, float newValue)
		{
			// Logs the frame's deltaTime, not elapsed tween time, next to the value.
			UnityEngine.Debug.Log(Time.deltaTime + ": " + newValue);
		}

	}	
}
