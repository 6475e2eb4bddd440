using Calretec.BusinessLogic.FaceEngine;
using Calretec.Models;

// Started by CalvazoViewModel.LoadLibrary on a worker thread: the faces engine that
// ApplicationModel.FaceDetector holds (made by the start; paused and stopped on closing, restarted
// after a library move) and the scheduler that hands it the photos not processed yet.

/// <summary>The background work started once the library is loaded.</summary>
internal static class BackgroundWorker2
{
    private static FacesScheduler facesScheduler;

    /// <summary>Face recognition of the library's photos: the engine is started and fed by its scheduler.</summary>
    internal static void StartFaceRecognition()
    {
        ApplicationModel model = ApplicationModel.CurrentModel;
        model.FaceDetector.Start();
        facesScheduler ??= new FacesScheduler(model.FaceDetector);
        facesScheduler.Start();
    }
}
