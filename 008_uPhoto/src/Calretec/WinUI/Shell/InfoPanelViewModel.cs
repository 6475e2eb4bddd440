using System.Collections.ObjectModel;
using uStorage.ViewModel;

namespace Calretec.WinUI.ViewModels
{
    /// <summary>
    /// The right info panel's state: the faces it lists for the photo shown. A face deleted in the
    /// photo viewer leaves the list (FaceRemove).
    /// </summary>
    public class InfoPanelViewModel
    {
        public ObservableCollection<FaceViewModel> Faces { get; } = new ObservableCollection<FaceViewModel>();

        public void FaceRemove(FaceViewModel face)
        {
            if (face != null)
                Faces.Remove(face);
        }
    }
}
