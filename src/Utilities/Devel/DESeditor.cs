using UnityEngine;

namespace landaRia.Utilities.Devel
{
	/// <summary>
	/// Debug for editor sprite
	/// </summary>
	public class DESeditor : MonoBehaviour
	{
		private void Awake()
		{
			// Editor-only objects are removed only when a DESroot instance exists.
			if (System.Frame.DESroot.Instance != null && tag == "EditorOnly")
			{
				Destroy(gameObject);
			}
		}
	}
}
