/// <summary>
/// Contract pairing a HasValue check, an object-typed GetValue and a Release call.
/// </summary>
internal interface IValueProvider
{
    bool HasValue();

    object GetValue();

    void Release();
}
