/*
 * Factory helpers that build configured tweens through DEStween's fluent chain, each pairing a
 * start (read by a DEStweenGetter or given explicitly) with an end (given or random) and, where
 * needed, a setter. Within a chain, SetStart() and SetTarget()/SetChange() select which endpoint
 * the following SetValue, SetGetter, SetRandom or SetRepeat applies to, so reordering the calls
 * changes the meaning. Extra parameters a setter needs are stored with SetData under string keys
 * that the matching DEStweenSetter method reads back.
 */
using System;
using UnityEngine;

namespace landaRia.Utilities.Tween
{
	/// <summary>
	/// Supported Setter methods.
	/// </summary>
	public static class DEStweenListen
	{
		/// <summary>
		/// Setup parameter to target a specific value from getter using easing.
		/// </summary>
		public static DEStweenCalcFloat Target(DEStweenValue propertyType, float paramValue, bool repeatValue = true)
		{
			// The start comes from the object's current value for propertyType; passing
			// repeatValue false leaves SetRepeat off that start endpoint.
			DEStweenCalcFloat tween = DEStween.Float().SetType(propertyType).SetStart().SetGetter(DEStweenGetter.Float);
			if(repeatValue) tween.SetRepeat();
			// SetTarget here, versus SetChange in the Change overloads, decides how paramValue
			// relates to the start.
			return tween.SetTarget().SetValue(paramValue);
		}
		
		public static DEStweenCalcFloat Target(DEStweenValue propertyType, float paramValue, float startValue)
		{
			// No getter is attached, so the tween starts from startValue wherever the object
			// currently is.
			return DEStween.Float().SetType(propertyType).SetStart().SetValue(startValue).SetTarget().SetValue(paramValue);
		}
		
		public static DEStweenCalcVector Target(DEStweenValue propertyType, Vector3 paramValue, bool repeatValue = true)
		{
			DEStweenCalcVector tween = DEStween.Vector().SetType(propertyType).SetStart().SetGetter(DEStweenGetter.Vector);
			if(repeatValue) tween.SetRepeat();
			return tween.SetTarget().SetValue(paramValue);
		}
		
		public static DEStweenCalcVector Target(DEStweenValue propertyType, Vector3 paramValue, Vector3 startValue)
		{
			return DEStween.Vector().SetType(propertyType).SetStart().SetValue(startValue).SetTarget().SetValue(paramValue);
		}
		
		/// <summary>
		/// Setup parameter to change specific value from getter using easing.
		/// </summary>
		public static DEStweenCalcFloat Change(DEStweenValue propertyType, float paramValue, bool repeatValue = true)
		{
			DEStweenCalcFloat tween = DEStween.Float().SetType(propertyType).SetStart().SetGetter(DEStweenGetter.Float);
			if(repeatValue) tween.SetRepeat();
			return tween.SetChange().SetValue(paramValue);
		}
		
		public static DEStweenCalcFloat Change(DEStweenValue propertyType, float paramValue, float startValue)
		{
			return DEStween.Float().SetType(propertyType).SetStart().SetValue(startValue).SetChange().SetValue(paramValue);
		}

		public static DEStweenCalcVector Change(DEStweenValue propertyType, Vector3 paramValue, bool repeatValue = true)
		{
			DEStweenCalcVector tween = DEStween.Vector().SetType(propertyType).SetStart().SetGetter(DEStweenGetter.Vector);
			if(repeatValue) tween.SetRepeat();
			return tween.SetChange().SetValue(paramValue);
		}

		public static DEStweenCalcVector Change(DEStweenValue propertyType, Vector3 paramValue, Vector3 startValue)
		{
			return DEStween.Vector().SetType(propertyType).SetStart().SetValue(startValue).SetChange().SetValue(paramValue);
		}
		
		/// <summary>
		/// Setup parameter to target a random point using easing.
		/// </summary>
		public static DEStweenCalcFloat Random(DEStweenValue propertyType, float minValue, float maxValue)
		{
			// The start is read from the object, and the end comes from SetRandom between minValue
			// and maxValue.
			return DEStween.Float().SetType(propertyType).SetStart().SetGetter(DEStweenGetter.Float).SetRepeat().SetTarget().SetRandom(minValue, maxValue);
		}
		
		public static DEStweenCalcVector Random(DEStweenValue propertyType, Vector3 minValue, Vector3 maxValue)
		{
			return DEStween.Vector().SetType(propertyType).SetStart().SetGetter(DEStweenGetter.Vector).SetRepeat().SetTarget().SetRandom(minValue, maxValue);
		}
		
		/// <summary>
		/// Rotate object with an angle in degree [0-360].
		/// </summary>
		public static DEStweenCalcFloat Circle(float circleRadius, float startAngle, float paramAngle, bool isTarget = true)
		{
			// circleRadius is kept in the tween's data for DEStweenSetter.Circle to read on every
			// step; the endpoints are angles in degrees, so radius 2 from 0 to 90 moves from (2,
			// 0) to about (0, 2). isTarget chooses SetTarget or SetChange for paramAngle.
			DEStweenCalcFloat tween = DEStween.Float().SetData(circleRadius, "circleRadius").SetSetter(DEStweenSetter.Circle).SetStart().SetValue(startAngle);
			if(isTarget) tween.SetTarget(); else tween.SetChange();
			return tween.SetValue(paramAngle);
		}
		
		public static DEStweenCalcFloat Rotate(float circleRadius, float startAngle, float paramAngle, bool isTarget = true)
		{
			// Same as Circle but drives DEStweenSetter.Rotate, which also sets the object's Z
			// rotation to the current angle.
			DEStweenCalcFloat tween = DEStween.Float().SetData(circleRadius, "circleRadius").SetSetter(DEStweenSetter.Rotate).SetStart().SetValue(startAngle);
			if(isTarget) tween.SetTarget(); else tween.SetChange();
			return tween.SetValue(paramAngle);
		}
		
		/// <summary>
		/// Move object to selected path.
		/// </summary>
		public static DEStweenCalcFloat Path(landaRia.Utilities.Base.DESpath pathObject, bool applyAngle = false, float shiftAngle = 0f)
		{
			// The tween runs from 0 to 1 as the path parameter; DEStweenSetter.Path reads
			// pathObject, applyAngle and shiftAngle back under exactly these keys, so the names
			// must stay in step.
			return DEStween.Float().SetData(pathObject, "pathObject").SetData(applyAngle, "applyAngle").SetData(shiftAngle, "shiftAngle").SetStart().SetValue(0f).SetTarget().SetValue(1f).SetSetter(DEStweenSetter.Path);
		}
		
		/// <summary>
		/// Apply a color from source.
		/// </summary>
		public static DEStweenCalcFloat Color(Color fromColor, Color toColor)
		{
			// Runs from 0 to 1 as the Lerp factor in DEStweenSetter.Color, so 0.5 gives the
			// midpoint between fromColor and toColor.
			return DEStween.Float().SetData(fromColor, "fromColor").SetData(toColor, "toColor").SetStart().SetValue(0f).SetTarget().SetValue(1f).SetSetter(DEStweenSetter.Color);
		}

		/// <summary>
		/// Apply an alpha value from source to target using easing.
		/// </summary>
		public static DEStweenCalcFloat Alpha(float endValue)
		{
			// The start is the sprite's current alpha read through the getter; the two-value
			// overload below fixes the start instead.
			return DEStween.Float().SetSetter(DEStweenSetter.Alpha).SetStart().SetGetter(DEStweenGetter.Alpha).SetRepeat().SetTarget().SetValue(endValue);
		}
		
		public static DEStweenCalcFloat Alpha(float startValue, float endValue)
		{
			return DEStween.Float().SetSetter(DEStweenSetter.Alpha).SetStart().SetValue(startValue).SetTarget().SetValue(endValue);
		}
		
		/// <summary>
		/// Apply a volume value from source to target using easing.
		/// </summary>
		public static DEStweenCalcFloat Volume(float endValue)
		{
			// The start is the AudioSource's current volume read through the getter.
			return DEStween.Float().SetSetter(DEStweenSetter.Volume).SetStart().SetGetter(DEStweenGetter.Volume).SetRepeat().SetTarget().SetValue(endValue);
		}
		
		public static DEStweenCalcFloat Volume(float startValue, float endValue)
		{
			return DEStween.Float().SetSetter(DEStweenSetter.Volume).SetStart().SetValue(startValue).SetTarget().SetValue(endValue);
		}
		
		/// <summary>
		/// Shake gameobject.
		/// </summary>
		public static DEStweenCalcVector Shake(float circleRadius, Vector3? centerPosition = null)
		{
			// A null center becomes the local origin, so the shake is centered on (0, 0, 0) rather
			// than on the object's current position unless a center is passed.
			if(centerPosition == null)
				centerPosition = Vector3.zero;
			// Both endpoints use getters: the start reads the current local position (type pos),
			// and the target uses DEStweenGetter.Shake to pick a random point within circleRadius
			// of centerPosition; SetRepeat is applied to both.
			return DEStween.Vector().SetData(circleRadius, "circleRadius").SetData(centerPosition, "centerPosition").SetType(DEStweenValue.pos).SetStart().SetGetter(DEStweenGetter.Vector).SetRepeat().SetTarget().SetGetter(DEStweenGetter.Shake).SetRepeat();
		}
		
		/// <summary>
		/// Single value output.
		/// </summary>
		public static DEStweenCalcFloat Setter(DEStweenSetterFloat floatSetter)
		{
			// Feeds a 0-to-1 value into a caller-supplied setter, so any float callback can be
			// driven by the tween.
			return DEStween.Float().SetStart().SetValue(0f).SetTarget().SetValue(1f).SetSetter(floatSetter);
		}
		
		/// <summary>
		/// Consistently increase the spawns under the current timeline.
		/// </summary>
		public static DEStweenCalcFloat Trace(Color fillColor, int rectSize)
		{
			// No start or end values are set here; DEStweenSetter.Trace reads fillColor and
			// rectSize from data and adds one square each time it is called.
			return DEStween.Float().SetData(fillColor, "fillColor").SetData(rectSize, "rectSize").SetSetter(DEStweenSetter.Trace);
		}

		/// <summary>
		/// Debug output by written values.
		/// </summary>
		public static DEStweenCalcFloat Debug()
		{
			// Only the setter is attached; no start or end values are set.
			return DEStween.Float().SetSetter(DEStweenSetter.Debug);
		}
	}	
}
