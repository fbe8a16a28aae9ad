using UnityEngine;

namespace landaRia.Project.Corridor
{
	/// <summary>
	/// Kitchen room; declared in the Corridor namespace as it stands.
	/// </summary>
	public class DESkitchen : DESroom
	{
	}
}
