/*
 * Plain holder pairing a count with a flag named Graphical.
 */
namespace uCoreServices;

public class TreeNodeNumber
{
	public int Count;

	public bool Graphical;
}
