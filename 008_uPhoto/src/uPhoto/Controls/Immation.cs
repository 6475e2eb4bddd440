using System;

namespace uPhoto.Controls
{
    /// <summary>
    /// Tells the video playing in the photo viewer to stop: the viewer raises VideoEndEvent when it
    /// leaves a photo (another photo shown, viewing left); whatever plays a video adds its stop to it.
    /// </summary>
    internal static class Immation
    {
        internal static Action VideoEndEvent = delegate { };
    }
}
