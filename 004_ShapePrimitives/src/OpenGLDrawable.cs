/*
 * Serves as the base for drawable shapes: each instance stores its display color as 0–1 floats,
 * and drawing is delegated to a function supplied from outside. The constructor also hands every
 * new instance a distinct test color from counters shared across all instances. Draw passes a flag
 * to that function saying whether color testing is in progress. Clicked subscribers are notified
 * through Click.
 */
using System;
namespace ShapePrimitives
{
	public abstract class OpenGLDrawable : IClickable, IAnimatable, ITooltip
	{
		public delegate void ClickHandler(OpenGLDrawable Sender);
		public event ClickHandler Clicked;

		public delegate void DrawFunction(OpenGLDrawable Drawable, bool IsColorTesting);
		protected DrawFunction drawFunc;

		/// <summary>
		/// Shared counters for the next test color; red advances fastest, then green, then blue.
		/// </summary>
		static byte RedColorNumber = 0;
		static byte GreenColorNumber = 0;
		static byte BlueColorNumber = 0;

		/// <summary>
		/// Raw 0–255 channel values, unlike r, g and b, which are 0–1.
		/// </summary>
		protected float testR;
		protected float testG;
		protected float testB;

		public float r, g, b, a;
		private System.Windows.Media.Color toColor;
		private System.Windows.Media.Color fromColor;

		public System.Windows.Media.Color ToColor
		{
			get
			{
				return toColor;
			}
			set
			{
				toColor = value;
			}
		}
		public System.Windows.Media.Color FromColor
		{
			get
			{
				return fromColor;
			}
			set
			{
				fromColor = value;
			}
		}
		

		public OpenGLDrawable()
		{
			testR = RedColorNumber;
			testG = GreenColorNumber;
			testB = BlueColorNumber;


			// Odometer-style increment: the 256th instance takes (255,0,0), then the counters
			// become (0,1,0) for the 257th. Past (255,255,255) the constructor throws.
			if (RedColorNumber == 255)
			{
				RedColorNumber = 0;
				if (GreenColorNumber == 255)
				{
					GreenColorNumber = 0;
					if (BlueColorNumber == 255)
					{
						throw new Exception("Ran out of unique colors");
					}
					BlueColorNumber++;
				}
				else
				{
					GreenColorNumber++;
				}
			}
			else
			{
				RedColorNumber += 1;
			}
			this.a = 1;
			this.r = this.g = this.b = 0;
		}

		
		public float TestB
		{
			get
			{
				return testB;
			}
		}
		public float TestG
		{
			get
			{
				return testG;
			}
		}
		public float TestR
		{
			get
			{
				return testR;
			}
		}
		
		
		public void SetDrawFunction(DrawFunction DrawFunc)
		{
			this.drawFunc = DrawFunc;
		}
		/// <summary>
		/// Throws if SetDrawFunction has not been called.
		/// </summary>
		public void Draw(bool IsColorTesting)
		{
			if (drawFunc!=null)
			{
				drawFunc(this, IsColorTesting);
			}
			else
			{
				throw new Exception("No Draw funtion defined for this object.");
			}
		}

		public System.Windows.Media.Color GetColor()
		{
			// Convert.ToByte rounds each scaled channel and throws if the result falls outside
			// 0–255.
			return System.Windows.Media.Color.FromArgb(Convert.ToByte(a * 255), Convert.ToByte(r * 255), Convert.ToByte(g * 255), Convert.ToByte(b * 255));
		}
		public void SetColor(System.Windows.Media.Color NewColor)
		{
			this.a = NewColor.A / 255f;
			this.r = NewColor.R / 255f;
			this.g = NewColor.G / 255f;
			this.b = NewColor.B / 255f;
		}


		/// <summary>
		/// Fills the passed object rather than creating one. It copies only the color and draw
		/// function; the target keeps its own test color, tooltip and handlers.
		/// </summary>
		public OpenGLDrawable Copy(OpenGLDrawable od)
		{
			od.a = a;
			od.b = b;
			od.g = g;
			od.r = r;

			od.drawFunc = this.drawFunc;

			return od;
		}
		public virtual void Click()
		{
			if (Clicked!=null)
			{
				Clicked(this);
			}
		}
		private string tooltip;
		public string Tooltip
		{
			get
			{
				return tooltip;
			}
			set
			{
				tooltip = value;
			}
		}
	}
}
