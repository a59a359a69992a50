/*
 * Declares a read-write Tooltip string that implementing types expose.
 */
namespace ShapePrimitives
{
	public interface ITooltip
	{
		string Tooltip { get; set; }
	}
}
