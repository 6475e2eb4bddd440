/// <summary>
/// One entry of <see cref="ResourceIdTable"/>: a signed 32-bit resource identifier and the small
/// kind number that tells what sort of resource it names.
/// </summary>
internal readonly struct uo
{
    public readonly int Id;
    public readonly int Kind;

    public uo(int id, int kind)
    {
        Id = id;
        Kind = kind;
    }
}
