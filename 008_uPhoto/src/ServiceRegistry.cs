/// <summary>
/// Holds shared static state: public exponent 65537 and one EntryCache instance.
/// </summary>
internal static class ServiceRegistry
{
    private static readonly BigNumber s_PublicExponent = BigNumber.FromUInt64(65537ul);
    private static readonly EntryCache s_EntryCache = new EntryCache();
}
