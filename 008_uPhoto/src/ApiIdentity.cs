using System;

/// <summary>A registered account: its security id and the name shown for it.</summary>
internal sealed class ApiIdentity
{
    public Guid Sid;
    public string Notes;
}
