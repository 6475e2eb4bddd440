internal sealed partial class FileDescriptor
{
    /// <summary>Keeps the descriptor's bytes.</summary>
    private void adh(byte[] array)
    {
        data = array;
    }

    /// <summary>Keeps the serial of the disk the file lies on.</summary>
    private void adh(string serial)
    {
        diskSerial = serial;
    }

    /// <summary>Keeps the file's id.</summary>
    private void adi(string value)
    {
        id = value;
    }
}
