/// <summary>
/// Contract for types that expose one parameterless Initialize call.
/// </summary>
internal interface IInitializable
{
    void Initialize();
}
