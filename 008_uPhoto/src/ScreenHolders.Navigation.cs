using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.BusinessLogic.Windows.State;
using Calretec.Models;
using Calretec.UI.Controller;
using uCoreServices.Logger;
using uCoreServices;
using uPhoto;
using uPhoto.Controls;
using static uCoreServices.Settings;

internal sealed partial class ScreenHolders
{
    /// <summary>The security identifier of the signed-in Windows user.</summary>
    internal static string GetCurrentSid() => System.Security.Principal.WindowsIdentity.GetCurrent().User?.Value;

    /// <summary>
    /// Set up once the window is built: an opened thumbnail (double click, Enter, Space) is shown
    /// (a photo in the image view, an album, event or folder as the next screen), and going back
    /// returns to the screen before.
    /// </summary>
    internal static void InitOpenAndBack()
    {
        Messages.Instance.Observe<ThumbsViewEnterHitImage>().Subscribe(m => OpenThumb(m.thumb));
        Messages.Instance.Observe<NavigationGoBack>().Subscribe(_ => GoBack());
    }

    private static void OpenThumb(ThumbInfo thumb)
    {
        if (thumb?.DBObject is not uCoreServices.Interfaces.IPictureFile)
        {
            if (thumb?.DBObject != null)
                AlbumSourceRegistry.Navigate(new uState(thumb.DBObject));
            return;
        }
        uState current = DataContext.Instance.CurrentState;
        DataContext.Instance.CurrentFrame = thumb;
        var state = new uState(current.SelectedObject, current.TreeNode);
        var viewModel = new Calretec.WinUI.ViewModels.ImageViewModel(state);
        state.ViewModel = viewModel;
        state.View = new OrthoViewGL(viewModel);
        AlbumSourceRegistry.Navigate(state);
    }

    private static void GoBack()
    {
        if (!DataContext.Instance.CanGoBack)
            return;
        DataContext.Instance.PopLastState();
        object view = DataContext.Instance.CurrentState.View;
        if (view != null)
            ApplicationModel.CurrentModel.Frame?.Navigate(view);
    }
}
