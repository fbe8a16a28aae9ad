/*
 * Declares a tween calculator contract with SetInit and SetApply taking a float, Set and Get pairs
 * for DEStween and Transform, and GetProperty and GetData; SetTrans returns the concrete
 * DEStweenCalc, and GetProperty may return null.
 */
using UnityEngine;

using landaRia.Utilities.Base;

namespace landaRia.Utilities.Tween
{
	public interface iDEStweenCalc
	{
		// Sets
		void SetInit();
		void SetApply(float newValue);
		void SetTween(DEStween tween);
		DEStweenCalc SetTrans(Transform trans);

		// Gets
		Transform GetTrans();
		DEStween GetTween();
		DEStweenValue? GetProperty();
		DEShashtable GetData();
	}
}
