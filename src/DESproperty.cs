using UnityEngine;

/// <summary>
/// 
/// Inspector Object Field Tutorial
/// 
/// </summary>
[System.Serializable]public class DESproperty {
	
}
