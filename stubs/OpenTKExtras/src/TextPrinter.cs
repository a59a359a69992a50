// Replacement for OpenTK.Graphics.TextPrinter and TextQuality, from OpenTK's old Compatibility library
// (not served here). Print renders the text with System.Drawing into a bitmap, uploads it as a GL texture
// (kept for the next frames) and draws it as a quad at the origin of the current pixel coordinates, y down.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using OpenTK.Graphics.OpenGL;

namespace OpenTK.Graphics
{
    public enum TextQuality
    {
        Default = 0,
        High,
        Medium,
        Low
    }

    public class TextPrinter : IDisposable
    {
        private class TextTexture
        {
            public int Texture;
            public int Width;
            public int Height;
        }

        private const int MaxCachedTexts = 500;
        private TextRenderingHint Hint;
        private Dictionary<Tuple<string, Font>, TextTexture> Cache = new Dictionary<Tuple<string, Font>, TextTexture>();

        public TextPrinter()
            : this(TextQuality.Default)
        {
        }

        public TextPrinter(TextQuality Quality)
        {
            Hint = Quality == TextQuality.Low ? TextRenderingHint.SingleBitPerPixelGridFit
                : Quality == TextQuality.Medium ? TextRenderingHint.AntiAlias : TextRenderingHint.AntiAliasGridFit;
        }

        /// <summary>
        /// Sets pixel coordinates over the whole viewport, y down, until End().
        /// </summary>
        public void Begin()
        {
            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);
            GL.MatrixMode(MatrixMode.Projection);
            GL.PushMatrix();
            GL.LoadIdentity();
            GL.Ortho(0, viewport[2], viewport[3], 0, -1, 1);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PushMatrix();
            GL.LoadIdentity();
        }

        public void End()
        {
            GL.MatrixMode(MatrixMode.Projection);
            GL.PopMatrix();
            GL.MatrixMode(MatrixMode.Modelview);
            GL.PopMatrix();
        }

        public void Print(string Text, Font Font, Color Color)
        {
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }
            TextTexture text = GetTexture(Text, Font);
            GL.PushAttrib(AttribMask.EnableBit | AttribMask.ColorBufferBit | AttribMask.TextureBit | AttribMask.CurrentBit);
            GL.Disable(EnableCap.Lighting);
            GL.Disable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (int)TextureEnvMode.Modulate);
            GL.BindTexture(TextureTarget.Texture2D, text.Texture);
            GL.Color4(Color.R, Color.G, Color.B, Color.A);
            GL.Begin(BeginMode.Quads);
            GL.TexCoord2(0, 0);
            GL.Vertex2(0, 0);
            GL.TexCoord2(1, 0);
            GL.Vertex2(text.Width, 0);
            GL.TexCoord2(1, 1);
            GL.Vertex2(text.Width, text.Height);
            GL.TexCoord2(0, 1);
            GL.Vertex2(0, text.Height);
            GL.End();
            GL.PopAttrib();
        }

        // White text on a transparent bitmap, so that the colour given to Print tints it
        private TextTexture GetTexture(string Text, Font Font)
        {
            Tuple<string, Font> key = Tuple.Create(Text, Font);
            TextTexture text;
            if (Cache.TryGetValue(key, out text))
            {
                return text;
            }
            if (Cache.Count >= MaxCachedTexts)
            {
                Clear();
            }
            SizeF size;
            using (Bitmap measure = new Bitmap(1, 1))
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(measure))
            {
                size = graphics.MeasureString(Text, Font);
            }
            text = new TextTexture { Width = Math.Max(1, (int)Math.Ceiling(size.Width)), Height = Math.Max(1, (int)Math.Ceiling(size.Height)) };
            using (Bitmap bitmap = new Bitmap(text.Width, text.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.Transparent);
                    graphics.TextRenderingHint = Hint;
                    graphics.DrawString(Text, Font, Brushes.White, 0, 0);
                }
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, text.Width, text.Height), ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                text.Texture = GL.GenTexture();
                GL.BindTexture(TextureTarget.Texture2D, text.Texture);
                GL.PixelStore(PixelStoreParameter.UnpackAlignment, 4);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
                GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
                GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, text.Width, text.Height, 0,
                    OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
                bitmap.UnlockBits(data);
            }
            Cache[key] = text;
            return text;
        }

        /// <summary>
        /// Forgets the texts printed so far and frees their textures.
        /// </summary>
        public void Clear()
        {
            foreach (TextTexture text in Cache.Values)
            {
                GL.DeleteTexture(text.Texture);
            }
            Cache.Clear();
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
