/*
 * Three alignment options pairing top and center positions; TopToTop is zero, the default.
 */
using uStorage.Data;
using Calretec.BusinessLogic.Notifications;

using Calretec.UI;
using uStorage.Data.Albums;
using uStorage.ViewModel;

namespace Calretec.UI
{
    public enum ScrollToGroup
    {
        TopToTop,
        TopToCenter,
        CenterToCenter
    }
}
