/*
 * A 2D rectangle with an outline colour (or, og, ob, oa, as fractions 0 to 1) beside its fill.
 * Position and size are read through properties and changed only through the virtual Set methods,
 * so a subclass can act on each change.
 */
using System;

namespace OpenGLViewModel._2D
{
    public class OutlinedRectangle2D : ShapePrimitives.OpenGLDrawable
    {
        public float or;
        public float og;
        public float ob;
        public float oa;

        private float left;
        private float top;
        private float width;
        private float height;

        public OutlinedRectangle2D()
            : base()
        {
        }

        public float Left
        {
            get { return left; }
        }

        public float Top
        {
            get { return top; }
        }

        public float Width
        {
            get { return width; }
        }

        public float Height
        {
            get { return height; }
        }

        public virtual void SetLeft(float Left)
        {
            left = Left;
        }

        public virtual void SetTop(float Top)
        {
            top = Top;
        }

        public virtual void SetWidth(float Width)
        {
            width = Width;
        }

        public virtual void SetHeight(float Height)
        {
            height = Height;
        }

        /// <summary>
        /// Scales each fraction by 255. Convert.ToByte rounds halves to even, so 0.5 gives 127.5,
        /// stored as 128, and it throws for fractions outside 0 to 1.
        /// </summary>
        public System.Windows.Media.Color GetOutlineColor()
        {
            return System.Windows.Media.Color.FromArgb(
                Convert.ToByte(oa * 255),
                Convert.ToByte(or * 255),
                Convert.ToByte(og * 255),
                Convert.ToByte(ob * 255));
        }

        /// <summary>
        /// Inverse of GetOutlineColor: 128 becomes about 0.502, which converts back to 128.
        /// </summary>
        public void SetOutlineColor(System.Windows.Media.Color NewColor)
        {
            oa = NewColor.A / 255.0f;
            or = NewColor.R / 255.0f;
            og = NewColor.G / 255.0f;
            ob = NewColor.B / 255.0f;
        }
    }
}
