// Stand-in for the 2D Toolkit plug-in (tk2dBaseSprite, tk2dSprite, tk2dSpriteCollectionData,
// tk2dSystem, tk2dCamera, tk2dSpriteGeomGen, tk2dRuntime.SpriteCollectionGenerator): not the
// plug-in. A sprite holds its collection, sprite id, colour and scale and draws through its
// MeshRenderer and its mesh, whose bounds follow the sprite's size; a sprite changed is written to the trace.
using System.Linq;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	public Material material = new Material();
	/// <summary>Size in world units at scale 1, and the offset of its centre from the pivot.</summary>
	public Vector2 size = Vector2.one;
	public Vector2 center;
}

public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 100f;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string spriteCollectionName;
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Texture[] textures = new Texture[0];

	public int GetSpriteIdByName(string name) => global::System.Array.FindIndex(spriteDefinitions, d => d.name == name);
}

public static class tk2dSystem
{
	public static string CurrentPlatform { get; set; } = string.Empty;
}

public class tk2dCamera : MonoBehaviour
{
	public static tk2dCamera Instance => Object.FindObjectOfType<tk2dCamera>();
	public float nativeResolutionWidth = 2048f;
	public float nativeResolutionHeight = 1536f;
}

[RequireComponent(typeof(MeshRenderer), typeof(MeshFilter))]
public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

	tk2dSpriteCollectionData collection;
	int id;
	Vector3 scaleValue = Vector3.one;

	public Color color { get; set; } = Color.white;
	public tk2dSpriteCollectionData Collection => collection;
	public int spriteId { get => id; set => SetSprite(collection, value); }
	public tk2dSpriteDefinition CurrentSprite => collection != null && id >= 0 && id < collection.spriteDefinitions.Length ? collection.spriteDefinitions[id] : null;

	public Vector3 scale
	{
		get => scaleValue;
		set
		{
			scaleValue = value;
			Fit();
		}
	}

	public int SortingOrder
	{
		get => GetComponent<MeshRenderer>().sortingOrder;
		set => GetComponent<MeshRenderer>().sortingOrder = value;
	}

	public int GetSpriteIdByName(string name) => collection == null ? -1 : collection.GetSpriteIdByName(name);

	public void SetSprite(int newSpriteId) => SetSprite(collection, newSpriteId);

	public void SetSprite(string spriteName) => SetSprite(collection, collection.GetSpriteIdByName(spriteName));

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		tk2dSpriteDefinition before = CurrentSprite;
		collection = newCollection;
		id = newSpriteId;
		Fit();
		if (before != null && CurrentSprite != null && CurrentSprite != before) Trace.Write("sprite " + Trace.Path(this) + " " + CurrentSprite.name);
	}

	/// <summary>The drawn area in the sprite's own space.</summary>
	public Bounds GetBounds()
	{
		tk2dSpriteDefinition d = CurrentSprite;
		if (d == null) return new Bounds(Vector3.zero, Vector3.zero);
		return new Bounds(Vector3.Scale(d.center, scaleValue), Vector3.Scale(d.size, scaleValue));
	}

	void Fit()
	{
		MeshRenderer r = GetComponent<MeshRenderer>();
		if (r == null) return;
		Bounds b = GetBounds();
		r.localRect = new Rect(b.min.x, b.min.y, b.size.x, b.size.y);
		// The sprite's mesh spans the same area.
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter != null) (filter.sharedMesh ??= new Mesh()).bounds = b;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public static class tk2dSpriteGeomGen
{
	/// <summary>The pivot's place, in pixels from the lower left corner, for an anchor.</summary>
	public static Vector2 GetAnchorOffset(tk2dBaseSprite.Anchor anchor, float width, float height)
	{
		int a = (int)anchor;
		return new Vector2(width * (a % 3) / 2f, height * (a / 3) / 2f);
	}
}

namespace tk2dRuntime
{
	public static class SpriteCollectionGenerator
	{
		/// <summary>A collection on the object whose sprites are regions of the texture, in pixels.</summary>
		public static tk2dSpriteCollectionData CreateFromTexture(GameObject parentObject, Texture texture, tk2dSpriteCollectionSize size,
			Vector2 textureDimensions, string[] names, Rect[] regions, Rect[] innerRegions, Vector2[] anchors, bool[] rotated)
		{
			tk2dSpriteCollectionData data = parentObject.AddComponent<tk2dSpriteCollectionData>();
			data.textures = new[] { texture };
			data.spriteDefinitions = names.Select((n, i) => new tk2dSpriteDefinition
			{
				name = n,
				material = new Material { mainTexture = texture },
				size = regions[i].size / size.pixelsPerMeter,
				center = (regions[i].size / 2f - anchors[i]) / size.pixelsPerMeter
			}).ToArray();
			return data;
		}
	}
}
