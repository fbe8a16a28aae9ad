using UnityEngine;

namespace landaRia.Utilities.iOS
{
	/// <summary>
	/// DESs setup.
	/// </summary>
	public class DESsetup : MonoBehaviour
	{
		/// <summary>
		/// Left empty; the component does nothing on start.
		/// </summary>
		void Start()
		{
			
		}
	}
}
