namespace uPhoto.Controls
{
	/// <summary>
	/// Direction to scale text; NoScale is the default value.
	/// </summary>
	public enum FontScale
	{
		NoScale,
		ScaleUp,
		ScaleDown
	}

    public enum WButtonState
    {
        None,
        Pressed,
        Down
    }

    public enum MoveToPosition
    {
        Forward,
        Backward,
        Home,
        End
    }
}
