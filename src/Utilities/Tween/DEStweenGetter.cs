/*
 * Getter callbacks a tween uses to read the current value of its target object. Each takes the
 * transform from the calc object and returns null, not a default, when the transform, the needed
 * component or a matching property type is missing, so "nothing could be read" is never mistaken
 * for zero.
 */
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	/// <summary>
	/// Supported Getter methods.
	/// </summary>
	public static class DEStweenGetter
	{
		/// <summary>
		/// Float from parent object.
		/// </summary>
		public static float? Float(iDEStweenCalc calcObject)
		{
			Transform transformObject = calcObject.GetTrans();
			DEStweenValue valueProperty = calcObject.GetProperty().Value;
			if(transformObject != null)
			{
				// Only the single-axis channels are handled here; any other property type,
				// including the vector ones, falls through to null.
				if(valueProperty == DEStweenValue.posX)
					return transformObject.localPosition.x;
				if(valueProperty == DEStweenValue.posY)
					return transformObject.localPosition.y;
				if(valueProperty == DEStweenValue.rotZ)
					return transformObject.localEulerAngles.z;
				if(valueProperty == DEStweenValue.scaleX)
					return transformObject.localScale.x;
				if(valueProperty == DEStweenValue.scaleY)
					return transformObject.localScale.y;
			}
			return null;
		}
		
		/// <summary>
		/// Vector from parent object.
		/// </summary>
		public static Vector3? Vector(iDEStweenCalc calcObject)
		{
			Transform transformObject = calcObject.GetTrans();
			DEStweenValue valueProperty = calcObject.GetProperty().Value;
			if(transformObject != null)
			{
				if(valueProperty == DEStweenValue.pos)
					return transformObject.localPosition;
				if(valueProperty == DEStweenValue.rot)
					return transformObject.localEulerAngles;
				if(valueProperty == DEStweenValue.scale)
					return transformObject.localScale;
				// move packs a 2D pose into one vector: x and y come from the local position and z
				// holds the local Z rotation in degrees instead of depth. For example, position
				// (3, 4, 10) turned 90° reads as (3, 4, 90); DEStweenSetter.Vector unpacks it the
				// same way.
				if(valueProperty == DEStweenValue.move)
				{
					Vector3 newVector = transformObject.localPosition;
					newVector.z = transformObject.localEulerAngles.z;
					return newVector;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Alpha value from source component.
		/// </summary>
		public static float? Alpha(iDEStweenCalc calcObject)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject != null)
			{
				// Alpha is read only from a tk2dSprite's color; an object without one gives null.
				tk2dSprite tk2dSpriteObject = transformObject.GetComponent<tk2dSprite>();
				if(tk2dSpriteObject != null)
					return tk2dSpriteObject.color.a;
			}
			return null;
		}
		
		/// <summary>
		/// Volume value from source component.
		/// </summary>
		public static float? Volume(iDEStweenCalc calcObject)
		{
			Transform transformObject = calcObject.GetTrans();
			if(transformObject != null)
			{
				AudioSource audioSourceObject = transformObject.GetComponent<AudioSource>();
				if(audioSourceObject != null)
					return audioSourceObject.volume;
			}
			return null;
		}
		
		/// <summary>
		/// Get a random position.
		/// </summary>
		public static Vector3? Shake(iDEStweenCalc calcObject)
		{
			// Builds a random shake target within circleRadius of centerPosition; both are stored
			// in the tween's data by DEStweenListen.Shake. With radius 0.5 and center (1, 2, 0),
			// the result lies within 0.5 of (1, 2) in x and y, and z stays 0 because
			// insideUnitCircle is 2D.
			float? radiusValue = calcObject.GetData().Get<float>("circleRadius");
			Vector3? centerValue = calcObject.GetData().Get<Vector3>("centerPosition");
			if(radiusValue == null || centerValue == null)
				return null;
			Vector3? circleValue = (null == radiusValue) ? ((Vector3?)null) : ((Vector3)(Random.insideUnitCircle * (float)radiusValue));
			return (null != centerValue && null != circleValue) ? ((Vector3)centerValue + (Vector3)circleValue) : ((Vector3?)null);
		}
	}
}
