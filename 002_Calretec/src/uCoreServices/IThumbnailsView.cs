namespace uCoreServices
{
    /// <summary>
    /// The screen holding the thumbnail view; recreates its thumbnails
    /// and handles the loss of the GPU device.
    /// </summary>
    public interface IThumbnailsView
    {
        void RecreateThumbnails();
        /// <summary>
        /// Called when the GPU device is lost, separately from a plain thumbnail rebuild.
        /// </summary>
        void HandleDeviceLost();

    }

    /// <summary>
    /// Raised on a <see cref="uState"/> transition.
    /// </summary>
    public delegate void OnStateChangedDelegate(uState newState, uState oldState);


}
