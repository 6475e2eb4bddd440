internal sealed partial class FileDescriptor
{
    /// <summary>Keeps the descriptor's bytes.</summary>
    private void SetData(byte[] array)
    {
        data = array;
    }

    /// <summary>Keeps the serial of the disk the file lies on.</summary>
    private void SetDiskSerial(string serial)
    {
        diskSerial = serial;
    }

    /// <summary>Keeps the file's id.</summary>
    private void SetId(string value)
    {
        id = value;
    }
}
