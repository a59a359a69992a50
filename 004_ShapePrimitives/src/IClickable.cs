/*
 * Declares a single parameterless Click action for objects that can be clicked.
 */
namespace ShapePrimitives
{
	public interface IClickable
	{
		void Click();
		
	}
}
