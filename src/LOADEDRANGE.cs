/*
 * Pairs two unsigned 16-bit values, start and end, each 0 to 65535.
 */
namespace DA68Sharp
{
	public class LOADEDRANGE
	{
		public ushort start;

		public ushort end;
	}
}
