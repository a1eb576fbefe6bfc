/*
 * Declares Message, an empty class with no fields or methods.
 */
namespace Myapp
{
	public class Message
	{
	}
}
