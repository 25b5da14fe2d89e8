namespace geometry
{
    /// <summary>
    /// A rectangle of whole pixels: x, y is the lower left corner, w and h the size.
    /// </summary>
    public struct PixelRect
    {
        public int x, y, w, h;

        public PixelRect(int x, int y, int w, int h)
        {
            this.x = x;
            this.y = y;
            this.w = w;
            this.h = h;
        }
    }
}
