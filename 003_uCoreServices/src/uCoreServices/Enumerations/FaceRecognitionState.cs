using System;

namespace uCoreServices.Enumerations
{
    /// <summary>
    /// Serializable; stored values depend on this member order.
    /// </summary>
    [Serializable]
    public enum FaceRecognitionState
    {
        NonProcessed,   // not yet displayed in the grid
        Processed,      // has been displyed in the grid
        Skipped         // skipped by the automatic import due  to image size or duplicate found
    }
}
