/*
 * Declares an empty Purchase class in the OnePF namespace.
 */
namespace OnePF
{
	public class Purchase
	{
	}
}
