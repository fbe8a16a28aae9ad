using UnityEngine;

namespace landaRia.Project.Corridor
{
	/// <summary>
	/// Kitchen room; declared in the Corridor namespace.
	/// </summary>
	public class DESkitchen : DESroom
	{
	}
}
