/*
 * Carries a single integer field, ViewShift, and nothing else.
 */
namespace uPhoto.Controls
{
	public class GeometryDescriptor
	{
		public int ViewShift;
	}
}
