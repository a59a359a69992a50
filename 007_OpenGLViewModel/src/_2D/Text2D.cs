/*
 * Drawable text item that holds the printer, font, string and Left/Top position used to print it.
 * TextColor starts as black, and Text stays null until it is assigned.
 */
using System;
using OpenTK.Graphics;
using System.Drawing;

namespace OpenGLViewModel._2D
{
    public class Text2D : ShapePrimitives.OpenGLDrawable
    {
        public TextPrinter TextPrinter;
        public Font Font;
        public String Text;
        public float Top;
        public float Left;
        public Color TextColor;

        public Text2D(TextPrinter TextPrinter, Font Font)
            : base()
        {
            this.TextPrinter = TextPrinter;
            this.Font = Font;
            TextColor = Color.Black;
        }
    }
}
