/*
 * Thumbnail view presenter built on ThumbsViewBase: it passes its view model to the base and adds
 * a padding scaled for the display and a thumbnail size taken from the favourite people size.
 */
using System.Drawing;
using System.Windows.Forms;
using Calretec.BusinessLogic;
using Calretec.ViewModels;
using Calretec.WinUI;
using uPhoto;
using uPhoto.Controls;

internal sealed class ThumbsLayoutPresenter : ThumbsViewBase
{
    #region Private Fields

    /// <summary>
    /// 40 before scaling for the display.
    /// </summary>
    private int      padding    = FontManager.ScaleInteger(40);
    private Size     thumbsSize = BasicConstant.PeopleSizeFavorite;
    #endregion Private Fields

    #region Public Constructors

    public ThumbsLayoutPresenter(ThumbsViewModel adapter)
        : base(adapter) { }

    #endregion Public Constructors
}
