/*
 * Exposes the first DESparallax to run Awake through the static Instance property; any later
 * instance leaves it unchanged.
 */
using UnityEngine;

namespace landaRia.System.Client
{
	public class DESparallax : MonoBehaviour
	{
		#region Private Variables
		private static DESparallax parallaxInstance;
		#endregion

		#region Sub Class
		public class DESparallaxRegister
		{

		}
		#endregion

		#region Public Variables
		public static DESparallax Instance
		{
			get
			{
				return parallaxInstance;
			}
		}
		#endregion

		#region Private Methods
		private void Awake()
		{
			if (parallaxInstance == null)
			{
				parallaxInstance = this;
			}
		}
		#endregion

		#region Func.Registration
		public void Add()
		{

		}
		#endregion

	}
}
