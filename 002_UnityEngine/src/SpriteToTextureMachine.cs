/*
 * Copies sprites into textures of their own. SpriteToTexture copies the pixels of a sprite's
 * rectangle into a new Texture2D. Convert does this for each sprite in AniSpritez and then sets
 * ReadyTag, which CursorLogic checks before converting.
 */
using UnityEngine;

[System.Serializable]
public class SpriteToTextureMachine{

    public Sprite[] AniSpritez;
    public Texture[] AniTexturez;

    public SpriteToTextureMachine()
    {
        ReadyTag=false;
    }

    public bool ReadyTag;

    public static Texture2D SpriteToTexture(Sprite spr) 
    {
        // GetPixels needs the source texture to be readable.
        Color[] pixels = spr.texture.GetPixels( (int)spr.textureRect.xMin, 
                                        (int)spr.textureRect.yMin,
                                        (int)spr.textureRect.width,
                                        (int)spr.textureRect.height );
        Texture2D croppedTexture = new Texture2D((int)spr.textureRect.width,(int)spr.textureRect.height);
        croppedTexture.SetPixels(pixels);
        croppedTexture.Apply();

        return croppedTexture;
    }

    public void Convert()
    {
        AniTexturez=new Texture[AniSpritez.Length];
        for(int i=0;i<AniSpritez.Length;i++)
        {
            AniTexturez[i]=SpriteToTexture(AniSpritez[i]);
        }

        ReadyTag=true;

    }

}
