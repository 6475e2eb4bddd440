internal sealed partial class LongValueWrapper : ItemBase
{
	private long value;

	/// <summary>
	/// Runs the parameterless constructor first, then stores the value.
	/// </summary>
	public LongValueWrapper(long value)
		: this()
	{
		this.value = value;
	}
}
