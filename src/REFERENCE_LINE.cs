/*
 * Pairs an int item number with its text; text starts null.
 */
namespace DA68Sharp
{
	public class REFERENCE_LINE
	{
		public int listViewItemNumber;

		public string itemText;
	}
}
