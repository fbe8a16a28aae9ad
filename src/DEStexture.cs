/*
 * Loads a PNG from the streaming assets folder and shows it as a one-sprite tk2d collection on
 * this object's required tk2dSprite. Awake starts the SetLoad coroutine only when both fileName
 * and the current tk2d platform are non-empty. SetLoad fetches the file with WWW, decodes it into
 * a new texture and passes it to SetSprite. SetSprite builds the collection under a child
 * collector kept in spriteColl and replaces that child on each call. SetDestroy frees the
 * collection's textures and then removes this whole object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (tk2dSprite))]
[ExecuteInEditMode]

public class DEStexture : MonoBehaviour
{
    // child
    private GameObject spriteColl;

    // publics
    public string fileName = string.Empty;
    /// <summary>
    /// Pixel inset used to build the sprite region in SetSprite: x and y move the region's origin,
    /// and z and w are subtracted from the far edges, so a 64x32 image with the default (0, 1, 0,
    /// 1) gives Rect(0, 1, 64, 30).
    /// </summary>
    public Vector4 texturePadding = new Vector4(0F, 1F, 0F, 1F);

    // ------------------------------------------------------------------------
    // UnityEngine

    private void Awake()
    {
        if (fileName != string.Empty && tk2dSystem.CurrentPlatform != string.Empty)
        {
            // fileName is given without an extension, so "logo" resolves to logo.png inside the
            // streaming assets path.
            string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, fileName + ".png");
            StartCoroutine(SetLoad(filePath));
        }
    }
    // ------------------------------------------------------------------------
    // Custom methods methods

    public void SetSprite(Texture2D imageTexture)
    {
        tk2dSprite tk2d = GetComponent<tk2dSprite>();

        if (spriteColl != null)
        {
            // Removing the previous collector means repeated calls leave only one generated
            // collection under the sprite.
            Destroy(spriteColl);
        }

        // set new collector
        spriteColl = new GameObject(imageTexture.name);

        spriteColl.transform.localPosition = Vector3.zero;
        spriteColl.transform.localRotation = Quaternion.identity;
        spriteColl.transform.localScale = Vector3.one;

        // DontSave keeps the generated collector out of saved scenes, which matters because the
        // component also runs in edit mode.
        spriteColl.hideFlags = HideFlags.DontSave;
        spriteColl.transform.parent = tk2d.transform;

        // Offset for a middle-center anchor at the full image size, so the sprite is centered on
        // the object.
        Vector2 anchor = tk2dSpriteGeomGen.GetAnchorOffset(tk2dBaseSprite.Anchor.MiddleCenter, imageTexture.width, imageTexture.height);

        // create collection
        tk2dSpriteCollectionData collection = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(
            spriteColl,
            imageTexture,
            new tk2dSpriteCollectionSize(),
            new Vector2(imageTexture.width, imageTexture.height),
            new string[] { "unnamed" },
            new Rect[] {
            new Rect(texturePadding.x, texturePadding.y, imageTexture.width - texturePadding.x - texturePadding.z,
                    imageTexture.height - texturePadding.y - texturePadding.w)
        },
            null,
            new Vector2[] { anchor },
            new bool[] { false }
            );

        string name = "DEStexture " + imageTexture.name;
        collection.spriteCollectionName = name;
        collection.spriteDefinitions[0].material.name = name;
        // The generated material is kept out of saved data and hidden from the inspector.
        collection.spriteDefinitions[0].material.hideFlags = HideFlags.DontSave | HideFlags.HideInInspector;

        tk2d.SetSprite(collection, 0);
        tk2d.scale = Vector3.one;

        Vector3 positions = tk2d.transform.localPosition;
        // Even widths put x at exactly 0 and odd widths at -0.005; either way, any x set earlier
        // is overwritten.
        positions.x = (imageTexture.width % 2 == 0) ? 0F : -0.005F;
        tk2d.transform.localPosition = positions;
    }

    public void SetDestroy()
    {
        tk2dSprite tk2d = GetComponent<tk2dSprite>();
        tk2dSpriteCollectionData collection = tk2d.Collection;

        Texture2D sprite;
        // Every texture of the sprite's current collection is destroyed at once, before the object
        // itself.
        foreach (Texture texture in collection.textures)
        {
            sprite = (Texture2D) texture;
            DestroyImmediate(sprite);
        }

        DestroyImmediate(gameObject);
    }
    // ------------------------------------------------------------------------
    // Coroutines methods

    IEnumerator SetLoad(string filePath)
    {
        WWW www = new WWW(filePath);
        yield return www;

        // The 1x1 non-mipmapped ARGB32 texture is a placeholder; LoadImageIntoTexture replaces its
        // size and pixels with the decoded image.
        Texture2D imageTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        imageTexture.name = fileName;
        
        www.LoadImageIntoTexture(imageTexture);

        SetSprite(imageTexture);
        // The WWW object is disposed only after SetSprite has finished with the loaded texture.
        www.Dispose();
    }
}
