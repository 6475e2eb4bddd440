internal sealed partial class ApiClient
{
    /// <summary>The machine's identifier, sent with the web requests (set at start).</summary>
    internal static string MachineId;

    /// <summary>
    /// The account registered with this installation. A registration is accepted only when its
    /// signature verifies, and that verification is not in this tree, so no account is: callers
    /// see "no registered account".
    /// </summary>
    internal static ApiIdentity GetCurrentIdentity() => null;
}
