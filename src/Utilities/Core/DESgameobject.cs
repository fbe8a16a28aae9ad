/*
 * Creates a new GameObject that shows a solid-color sprite. Every pixel of a width-by-height
 * texture gets the same color, and the sprite is centered at 128 pixels per unit.
 */
using UnityEngine;

namespace landaRia.Utilities.Core
{

    public static class DESgameobject
    {
        public static GameObject Texture(int width, int height, Color color)
        {
            GameObject go = new GameObject();
            Texture2D texture = new Texture2D(width, height);

            Color[] colors = new Color[width * height];
            for (int i = 0; i < colors.Length; ++i)
            {
                colors[i] = color;
            }
            texture.SetPixels(colors);
            // Apply uploads the pixels set above; without it the sprite would not show the new
            // colors.
            texture.Apply();
            
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 128f);

            go.AddComponent<SpriteRenderer>().sprite = sprite;
            return go;
        }
    }
}
