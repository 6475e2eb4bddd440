sealed partial class EnumWrapper : ItemBase
{
	private System.Enum value;

	public EnumWrapper(System.Enum value) : this()
	{
		// A null argument falls back to EnumDefaults.Value, so value is never null.
		this.value = value ?? EnumDefaults.Value;
	}

	private enum EnumDefaults
	{
		Value = 0
	}
}
