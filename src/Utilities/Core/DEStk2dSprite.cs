using UnityEngine;

namespace landaRia.Utilities.Core
{
	public static class DEStk2dSprite
	{
		/// <summary>
		/// Help to update alpha of a sprite. Sample:
		/// DEStk2dSprite.Alpha(sprite, 0.6f);
		/// </summary>
		public static void Alpha(this tk2dSprite tk2d, float alphaValue)
		{
			var oldColor = tk2d.color;
			oldColor.a = alphaValue;
			tk2d.color = oldColor;
		}
	}
}
