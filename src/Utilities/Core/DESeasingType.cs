/*
 * Lists 32 easing curve types, from Linear at 0 through BackIn at 31; after Linear and Reverse,
 * each curve family comes as an Out, InOut, In triple, so inserting a member renumbers every later
 * one.
 */
using UnityEngine;

namespace landaRia.Utilities.Core
{
	public enum DESeasingType
	{
		Linear,
		Reverse,
		ExpoOut,
		ExpoInOut,
		ExpoIn,
		CircOut,
		CircInOut,
		CircIn,
		QuadOut,
		QuadInOut,
		QuadIn,
		SineOut,
		SineInOut,
		SineIn,
		CubicOut,
		CubicInOut,
		CubicIn,
		QuartOut,
		QuartInOut,
		QuartIn,
		QuintOut,
		QuintInOut,
		QuintIn,
		ElasticOut,
		ElasticInOut,
		ElasticIn,
		BounceOut,
		BounceInOut,
		BounceIn,
		BackOut,
		BackInOut,
		BackIn
	}
}
