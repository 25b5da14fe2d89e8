/*
 * Copies a rectangle of pixels into a new texture. The source must be readable, and x and y count
 * from its bottom-left corner.
 */
using UnityEngine;
using geometry;

public static class exTexture2D {
    /// <summary>
    /// 裁切這張圖片 會傳回一個新的2d圖片
    /// </summary>
    /// <param name="origin">原來的圖片</param>
    /// <param name="cutout">切割大小(x,y,w,h)</param>
    public static Texture2D Cut(this Texture2D origin, PixelRect cutout)
    {
        Texture2D res = new Texture2D(cutout.w, cutout.h);
        Color[] buffer = origin.GetPixels(cutout.x, cutout.y, cutout.w, cutout.h);

        res.SetPixels(buffer);
        res.Apply();

        return res;
    }
}
