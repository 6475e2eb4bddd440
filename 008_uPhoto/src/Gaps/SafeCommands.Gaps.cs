using Calretec.Models;

internal sealed partial class SafeCommands
{
    private static ApplicationModel GetModel() => ApplicationModel.CurrentModel;
}
