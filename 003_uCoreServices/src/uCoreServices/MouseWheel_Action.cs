namespace uCoreServices
{
    /// <summary>
    /// Navigate is the zero value and so the default action.
    /// </summary>
    public enum MouseWheel_Action
    {
        Navigate = 0, // NAVIGATE - scroll to next photo in the grid
        Zoom
    }
}
