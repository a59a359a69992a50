/*
 * Declares the start and end colors of an animation, and a way to set the current color.
 */
namespace ShapePrimitives
{
	public interface IAnimatable
	{
		System.Windows.Media.Color ToColor
		{
			get;
			set;
		}

		System.Windows.Media.Color FromColor
		{
			get;
			set;
		}


		void SetColor(System.Windows.Media.Color newColor);
	}
}
