/*
 * Represents a box bounded by a pair of coordinates on each axis, with a visual mode that defaults
 * to Solid. Copy extends the base copy with the bounds and the mode.
 */
namespace ShapePrimitives._3D
{
	public class Cube3D : OpenGLDrawable
	{
		public enum VisualModes { Solid, WireFrame, None};

		protected double x1, x2, y1, y2, z1, z2;

		public VisualModes VisualMode;

		public Cube3D()
		{
			VisualMode = VisualModes.Solid;
		}


		public double X1
		{
			get
			{
				return this.x1;
			}
			set
			{
				// Assigning only when the value differs has the same effect as plain assignment.
				if(value!=x1)
				{
					this.x1 = value;
				}
			}
		}
		public double X2
		{
			get
			{
				return this.x2;
			}
			set
			{
				if(value!=x2)
				{
					this.x2 = value;
				}
			}
		}
		public double Y1
		{
			get
			{
				return this.y1;
			}
			set
			{
				if(value!=y1)
				{
					this.y1 = value;
				}
			}
		}
		public double Y2
		{
			get
			{
				return this.y2;
			}
			set
			{
				if(value!=y2)
				{
					this.y2 = value;
				}
			}
		}
		public double Z1
		{
			get
			{
				return this.z1;
			}
			set
			{
				if(value!=z1)
				{
					this.z1 = value;
				}
			}
		}
		public double Z2
		{
			get
			{
				return this.z2;
			}
			set
			{
				if(value!=z2)
				{
					this.z2 = value;
				}
			}
		}


		/// <summary>
		/// Base Copy returns the same object it receives, so the cast back to Cube3D cannot fail.
		/// </summary>
		public Cube3D Copy(Cube3D cube)
		{
			cube=(Cube3D)base.Copy(cube);
			cube.x1 = this.x1;
			cube.x2 = this.x2;
			cube.y1 = this.y1;
			cube.y2 = this.y2;
			cube.z1 = this.z1;
			cube.z2 = this.z2;

			cube.VisualMode = this.VisualMode;

			return cube;
		}
	}
}
