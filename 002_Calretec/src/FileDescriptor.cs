internal sealed partial class FileDescriptor
{
    private byte[] data;

    private string diskSerial;

    private string id;

    /// <summary>
    /// Hands the three arguments to SetData, SetDiskSerial and SetId, in that order.
    /// </summary>
    public FileDescriptor(byte[] array, string diskSerial, string Id)
    {
        SetData(array);
        SetDiskSerial(diskSerial);
        SetId(Id);
    }
}
