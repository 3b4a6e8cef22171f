/*
 * Declares an empty Options class in the OnePF namespace.
 */
namespace OnePF
{
	public class Options
	{
	}
}
