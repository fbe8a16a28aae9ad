// Stand-in for Unity's 3D Collider: not Unity. Only the switch the game flips; nothing collides
// in 3D here.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}
}
