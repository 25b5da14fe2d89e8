/*
 * Rasterizes dots, lines, quadratic Bezier curves, thick lines, polygons, circles, rectangles and
 * images into a Color array taken from a Texture2D. StartBuffer must run first, since it copies
 * the texture's pixels into cArr. Drawing writes into cArr through SetDot, or into cNArr while
 * double buffering is on, and Apply writes cArr back and uploads the texture. Shapes break down
 * into DDA stepping: thick lines become quads, FillPoly splits polygons into a triangle fan, and
 * FillTriangle scan-fills rows between its edges. Most shapes plot through the replaceable DrawDot
 * delegate and share the current color c set by SetColor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PixelDrawer {
    /// <summary>
    /// Per-edge maps used only by FillTriangle, from truncated row y to the truncated x of the
    /// first DDA point on that row; they are cleared at the start of each call.
    /// </summary>
    private Dictionary<int, int> dic1 = new Dictionary<int, int>();
    private Dictionary<int, int> dic2 = new Dictionary<int, int>();
    private Dictionary<int, int> dic3 = new Dictionary<int, int>();
    /// <summary>
    /// Collects the one to three edge x values found for the row being filled.
    /// </summary>
    private Stack<float> xstack = new Stack<float>();
    /// <summary>
    /// Per-pixel plotter used by lines, fills and images; the constructor points it at
    /// DrawSolidDot, so replacing it changes how all of those plot.
    /// </summary>
    public Action<float, float> DrawDot;
    private Color c;
    /// <summary>
    /// Working pixel copy indexed x + y * texture.width, filled by StartBuffer.
    /// </summary>
    private Color[] cArr;
    /// <summary>
    /// Shadow array written instead of cArr while DoubleBuffer is set; EndDoubleBuffer copies it
    /// over cArr.
    /// </summary>
    private Color[] cNArr;
    private bool DoubleBuffer;
    private Texture2D texture;
    /// <summary>
    /// Only stores the texture; no pixels are read until StartBuffer.
    /// </summary>
    public PixelDrawer (Texture2D tIn) {
        DrawDot = DrawSolidDot;
        texture = tIn;
    }
    /// <summary>
    /// Pixels drawn into cNArr are not included unless EndDoubleBuffer ran before this.
    /// </summary>
    public void Apply () {
        EndBuffer ();
        texture.Apply ();
    }
    /// <summary>
    /// Evaluates the curve at t = 0, 0.333, 0.666 and 0.999 and joins consecutive points. The first
    /// segment runs from v1 to v1 and draws nothing, and each of the other three tapers from
    /// StartWidth to EndWidth on its own rather than across the whole curve.
    /// </summary>
    public void DrawBezierCurve (Vector2 v1, Vector2 v2, Vector2 v3, float StartWidth, float EndWidth) {
        Vector2 lastPos = v1;
        for (float t = 0; t <= 1f; t += 0.333f) {
            var nextPos = Mathf.Pow (1f - t, 2) * v1 + 2f * t * (1f - t) * v2 + Mathf.Pow (t, 2) * v3;
            DrawLineWithWidth (lastPos.x, lastPos.y, nextPos.x, nextPos.y, StartWidth, EndWidth);
            lastPos = nextPos;
        }
    }
    /// <summary>
    /// Same sampling as the tapered overload, with one constant width per segment.
    /// </summary>
    public void DrawBezierCurve (Vector2 v1, Vector2 v2, Vector2 v3, float width) {
        Vector2 lastPos = v1;
        for (float t = 0; t <= 1f; t += 0.333f) {
            var nextPos = Mathf.Pow (1f - t, 2) * v1 + 2f * t * (1f - t) * v2 + Mathf.Pow (t, 2) * v3;
            DrawLineWithWidth (lastPos.x, lastPos.y, nextPos.x, nextPos.y, width);
            lastPos = nextPos;
        }
    }
    public void DrawImage (float x, float y, Color[] imgArr, Texture2D image) {
        // Centers the image on (x, y) using integer halves: a 4x4 image at (10, 10) starts at (8,
        // 8) and covers 8 to 11 on each axis.
        int iX = (int) (x - image.width / 2);
        int iY = (int) (y - image.height / 2);
        int Width = MathUtil.LockBig (image.width, texture.width);
        int Height = MathUtil.LockBig (image.height, texture.height);
        for (int mY = iY; mY < Height + iY; mY++) {
            for (int mX = iX; mX < Width + iX; mX++) {
                int imgX = mX - iX;
                int imgY = mY - iY;
                // imgArr is read row by row with image.width as the stride, so it must hold the
                // image's pixels in that layout.
                Color mC = imgArr[imgX + imgY * image.width];
                // Sets c to each image pixel and does not restore it, so c ends as the last
                // pixel's color.
                SetColor (mC);
                DrawDot (mX, mY);
            }
        }

    }
    /// <summary>
    /// Stamps the whole image at every DDA step from v1 to v2; DDA skips its starting point, so the
    /// first stamp is one step past v1.
    /// </summary>
    public void DrawImageLine (Vector2 v1, Vector2 v2, Color[] imgArr, Texture2D image) {
        DDA (v1.x, v1.y, v2.x, v2.y, (x, y) => {
            DrawImage (x, y, imgArr, image);
        });
    }
    /// <summary>
    /// Spreads c over the four pixels around (x, y), each blended by DrawMixAlphaDot. For (2.25,
    /// 5.5), pixels (2,5), (3,5), (2,6) and (3,6) get 0.375, 0.125, 0.375 and 0.125 of c, alpha
    /// included. c is restored at the end.
    /// </summary>
    public void DrawLerpDot (float x, float y) {
        int ix = Mathf.FloorToInt (x);
        int iy = Mathf.FloorToInt (y);
        Color mainC = c;
        // Each corner weight is the bilinear product of its x and y closeness, so the weights add
        // up to c over the four pixels.
        Color c00 = (1f - (x - ix)) * (1f - (y - iy)) * c;
        Color c10 = (x - ix) * (1f - (y - iy)) * c;
        Color c01 = (1f - (x - ix)) * (y - iy) * c;
        Color c11 = (x - ix) * (y - iy) * c;
        SetColor (c00);
        DrawMixAlphaDot (ix, iy);
        SetColor (c10);
        DrawMixAlphaDot (ix + 1, iy);
        SetColor (c01);
        DrawMixAlphaDot (ix, iy + 1);
        SetColor (c11);
        DrawMixAlphaDot (ix + 1, iy + 1);
        SetColor (mainC);
    }
    public void DrawLine (float x1, float y1, float x2, float y2) {
        DDA (x1, y1, x2, y2, DrawDot);
    }
    public void DrawLineWithWidth (float x1, float y1, float x2, float y2, float width) {
        // Offsets both endpoints by width along the left and right normals, so the band is 2 *
        // width thick: (0,0) to (10,0) with width 2 gives corners (0,2), (10,2), (10,-2), (0,-2).
        // Equal endpoints give a zero normal and four identical corners, which fill nothing.
        var Vector = (new Vector2 (x2 - x1, y2 - y1)).normalized;
        var xa = -Vector.y * width;
        var ya = Vector.x * width;
        var xb = Vector.y * width;
        var yb = -Vector.x * width;
        var P1 = new Vector2 (x1 + xa, y1 + ya);
        var P2 = new Vector2 (x2 + xa, y2 + ya);
        var P3 = new Vector2 (x1 + xb, y1 + yb);
        var P4 = new Vector2 (x2 + xb, y2 + yb);
        FillPoly (P1, P2, P4, P3);
    }
    public void DrawLineWithWidth (float x1, float y1, float x2, float y2, float StartWidth, float EndWidth) {
        // Start corners use StartWidth and end corners EndWidth, giving a trapezoid.
        var Vector = (new Vector2 (x2 - x1, y2 - y1)).normalized;
        var xa = -Vector.y * StartWidth;
        var ya = Vector.x * StartWidth;
        var xb = Vector.y * StartWidth;
        var yb = -Vector.x * StartWidth;
        var P1 = new Vector2 (x1 + xa, y1 + ya);
        var P3 = new Vector2 (x1 + xb, y1 + yb);
        xa = -Vector.y * EndWidth;
        ya = Vector.x * EndWidth;
        xb = Vector.y * EndWidth;
        yb = -Vector.x * EndWidth;
        var P2 = new Vector2 (x2 + xa, y2 + ya);
        var P4 = new Vector2 (x2 + xb, y2 + yb);
        FillPoly (P1, P2, P4, P3);
    }
    /// <summary>
    /// Blends c into the existing pixel: the old color is scaled by MathUtil.MinIsZero of the old
    /// alpha minus c's alpha, then c multiplied by its own alpha is added. It reads through
    /// GetPixel from cArr even while double buffering sends the write to cNArr.
    /// </summary>
    public void DrawMixAlphaDot (float x, float y) {
        int ix = Mathf.RoundToInt (x);
        int iy = Mathf.RoundToInt (y);
        if (!InDrawable (ix, iy))
            return;
        Color mC = GetPixel (ix, iy);
        mC = mC * MathUtil.MinIsZero (mC.a - c.a) + c * c.a;
        SetDot (ix, iy, mC);
    }
    /// <summary>
    /// Draws each consecutive edge, then a closing edge from the last point back to the first; a
    /// single point only produces zero-length lines, which DDA skips.
    /// </summary>
    public void DrawPolyLine (params Vector2[] poly) {
        for (int i = 0; i < poly.Length - 1; i++) {
            var vector = poly[i];
            var nextVector = poly[i + 1];
            DrawLine (vector.x, vector.y, nextVector.x, nextVector.y);
        }

        var startVector = poly[0];
        var endVector = poly[poly.Length - 1];
        DrawLine (startVector.x, startVector.y, endVector.x, endVector.y);
    }
    /// <summary>
    /// Rounds to the nearest pixel and drops points outside the texture.
    /// </summary>
    public void DrawSolidDot (float x, float y) {
        int ix = Mathf.RoundToInt (x);
        int iy = Mathf.RoundToInt (y);
        if (InDrawable (ix, iy)) {
            SetDot (ix, iy, c);
        }
    }
    public void EndBuffer () {
        // Only copies into the texture's CPU-side pixels; Apply also uploads them.
        texture.SetPixels (cArr);
    }
    public void EndDoubleBuffer () {
        DoubleBuffer = false;
        // Overwrites all of cArr, so pixels not drawn since StartDoubleBuffer keep the values
        // copied in at that point.
        Array.Copy (cNArr, cArr, cArr.Length);
    }
    /// <summary> 中点 , 宽 ,高 , 判定 >  把中点搞进去最好因为这个是判断一个一个 </summary>
    /// <param name="middle">中点</param>
    /// <param name="width">总宽度</param>
    /// <param name="height">总高度</param>
    /// <param name="yes">判定函数</param>
    public void FillByCondition (Vector2 middle, int width, int height, Func<float, float, bool> yes) {
        //左上方的corner
        Vector2 corner = new Vector2 (middle.x - width / 2, middle.y - height / 2);
        // Visits a width by height grid from corner, where width / 2 is integer division: middle
        // (10, 10) and width 5 gives columns 8 to 12.
        for (int j = 0; j < height; j++) {
            for (int i = 0; i < width; i++) {
                //正在判断的位置
                var nowPos = new Vector2 (i + corner.x, j + corner.y);
                if (yes (nowPos.x, nowPos.y))
                    DrawDot (Mathf.RoundToInt (nowPos.x), Mathf.RoundToInt (nowPos.y));
            }
        }
    }
    public void FillCircle (Vector2 middle, float r) {
        //Circle的包围区域
        int surroundSize = Mathf.RoundToInt (2 * r);
        FillByCondition (middle, surroundSize, surroundSize, (x, y) => {
            return Vector2.Distance (middle, new Vector2 (x, y)) <= r;
        });
    }
    public void FillPoly (params Vector2[] poly) {
        // Fans triangles out from poly[0]: four points give (0,1,2) and (0,2,3). With fewer than
        // three points fillCount is at most zero and nothing is filled.
        int fillCount = poly.Length - 2;
        var start = poly[0];
        for (int i = 0; i < fillCount; i++) {
            FillTriangle (start, poly[i + 1], poly[i + 2]);
        }
    }
    public void FillRectangle (Vector2 middle, int width, int height) {
        //左上方的corner
        Vector2 corner = new Vector2 (middle.x - width / 2, middle.y - height / 2);
        // Same grid as FillByCondition with no test; DrawDot rounds each point.
        for (int j = 0; j < height; j++) {
            for (int i = 0; i < width; i++) {
                DrawDot (i + corner.x, j + corner.y);
            }
        }
    }
    public void FillTriangle (Vector2 v1, Vector2 v2, Vector2 v3) {
        //计算Y轴最大值和最小值，用于扫描
        float yMin = float.PositiveInfinity;
        float yMax = float.NegativeInfinity;

        //记录三角形三边
        dic1.Clear ();
        dic2.Clear ();
        dic3.Clear ();
        // Each edge records only the first DDA point that falls on each truncated row, while yMin
        // and yMax track the full vertical range the edges reach.
        DDA (v1.x, v1.y, v2.x, v2.y, (x, y) => {
            if (!dic1.ContainsKey ((int) y)) {
                dic1.Add ((int) y, (int) x);
                yMin = (y > yMin ? yMin : y);
                yMax = (y > yMax ? y : yMax);
            }
        });
        DDA (v2.x, v2.y, v3.x, v3.y, (x, y) => {
            if (!dic2.ContainsKey ((int) y)) {
                dic2.Add ((int) y, (int) x);
                yMin = (y > yMin ? yMin : y);
                yMax = (y > yMax ? y : yMax);
            }
        });
        DDA (v3.x, v3.y, v1.x, v1.y, (x, y) => {
            if (!dic3.ContainsKey ((int) y)) {
                dic3.Add ((int) y, (int) x);
                yMin = (y > yMin ? yMin : y);
                yMax = (y > yMax ? y : yMax);
            }
        });
        int intYMin = (int) yMin;
        int intYMax = (int) yMax;
        // If all three edges are zero length, the bounds stay infinite and there is nothing to
        // fill.
        if (yMin == float.PositiveInfinity || yMax == float.NegativeInfinity)
            return;

        LoopGuard.SafeStart();
        for (int i = intYMin; i <= intYMax; i++) {
            LoopGuard.LoopNotTooLarge();
            int count = 0;
            xstack.Clear();
            //填充内部
            if (dic1.ContainsKey (i)) {
                count++;
                xstack.Push (dic1[i]);
            }
            if (dic2.ContainsKey (i)) {
                count++;
                xstack.Push (dic2[i]);
            }
            if (dic3.ContainsKey (i)) {
                count++;
                xstack.Push (dic3[i]);
            }
            // Each row is filled from the edge x values found on it: one value plots a dot, two
            // draw a horizontal line between them, and three draw from the smallest to the
            // largest.
            if (count == 1) {
                DrawDot (xstack.Pop (), i);
            } else if (count == 2) {
                float x1 = xstack.Pop ();
                float x2 = xstack.Pop ();
                DrawLine (x1, i, x2, i);
            } else {
                float xmin = float.PositiveInfinity;
                float xmax = float.NegativeInfinity;
                while (xstack.Count > 0) {
                    float xx = xstack.Pop ();
                    if (xx < xmin) xmin = xx;
                    if (xx > xmax) xmax = xx;
                }
                DrawLine (xmin, i, xmax, i);
            }

        }
    }
    /// <summary>
    /// 修改索引GetPixel索引由下到上，由左到右, 出界返回clear
    /// </summary>
    public Color GetPixel (int ix, int iy) {
        // Reads cArr only, never cNArr.
        if (InDrawable (ix, iy))
            return cArr[ix + iy * texture.width];
        else
            return Color.clear;
    }
    public bool InDrawable (float ix, float iy) {
        return ix >= 0 && iy >= 0 && ix < texture.width && iy < texture.height;
    }
    public void SetColor (Color cIn) {
        c = cIn;
    }
    public void StartBuffer () {
        // Reloads from the texture, discarding any drawing not yet written back with EndBuffer or
        // Apply; cNArr starts as a fresh array of default colors.
        cArr = texture.GetPixels ();
        cNArr = new Color[cArr.Length];
    }
    public void StartDoubleBuffer () {
        DoubleBuffer = true;
        // Seeds the shadow array with the current pixels so untouched pixels survive
        // EndDoubleBuffer.
        Array.Copy (cArr, cNArr, cArr.Length);
    }
    /// <summary>
    /// Steps count = max(|dx|, |dy|) times so neither axis moves more than one pixel per step, and
    /// the start point is never visited. (0,0) to (4,2) gives step (1, 0.5) and points (1,0.5),
    /// (2,1), (3,1.5), (4,2). A fractional count such as 3.5 runs 4 steps, ending half a step past
    /// the end point.
    /// </summary>
    void DDA (float x1, float y1, float x2, float y2, Action<float, float> doing) {
        if (x1 == x2 && y1 == y2) return;
        var start = new Vector2 (x1, y1);
        var vector = new Vector2 (x2, y2) - start;
        float count = Mathf.Max (MathUtil.Abs (vector.x), MathUtil.Abs (vector.y));
        Vector2 step = vector / count;
        for (int i = 0; i < count; i++) {
            start += step;
            doing (start.x, start.y);
        }
    }
    /// <summary>
    /// Same stepping, also passing i / count, which is 0 for the first visited point: count 4
    /// passes 0, 0.25, 0.5 and 0.75.
    /// </summary>
    void DDA (float x1, float y1, float x2, float y2, Action<float, float, float> doing) {
        if (x1 == x2 && y1 == y2) return;
        Vector2 start = new Vector2 (x1, y1);
        Vector2 vector = new Vector2 (x2, y2) - start;
        float count = Mathf.Max (MathUtil.Abs (vector.x), MathUtil.Abs (vector.y));
        Vector2 subvector = vector / count;
        for (int i = 0; i < count; i++) {
            start += subvector;
            doing (start.x, start.y, i / count);
        }
    }

    /// <summary>
    /// Has no bounds check; its callers check InDrawable before calling it.
    /// </summary>
    private void SetDot (int ix, int iy, Color b) {
        if (DoubleBuffer)
            cNArr[ix + iy * texture.width] = b;
        else
            cArr[ix + iy * texture.width] = b;
    }
}
