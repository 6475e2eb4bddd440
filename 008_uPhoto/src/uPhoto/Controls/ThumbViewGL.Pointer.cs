using System;
using Microsoft.UI.Xaml.Input;

namespace uPhoto.Controls
{
    public partial class ThumbViewGL
    {
        /// <summary>
        /// The pointer left the grid: handled as a mouse leave, like the other pointer events of
        /// SwapChainHost (OnGridPointerPressed, OnGridPointerMoved, ...) that hand on to the mouse
        /// handlers.
        /// </summary>
        private void MasterGrid_PointerExited(object sender, PointerRoutedEventArgs args)
        {
            OnMouseLeave(EventArgs.Empty);
        }
    }
}
