/// <summary>
/// Byte-source model holding text, loading flags, per-item states, and index and counter both
/// starting at -1.
/// </summary>
internal sealed class ItemSelectionModel : ByteSource
{
    private string currentText;

    private bool isLoading;

    private bool wasLoading;

    private ByteSourceState[] states = [];

    private int selectedIndex = -1;

    private int updateCounter = -1;

    public ItemSelectionModel()
    {
    }
}
