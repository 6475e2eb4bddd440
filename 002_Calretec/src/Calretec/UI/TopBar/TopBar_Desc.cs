/*
 * Describes what a top bar shows: visibility, icon, caption and subtitle, button and hint texts,
 * and display flags. When SingleImage is set, it also carries one image with its parent and date.
 */
namespace Calretec.UI.TopBar
{
    public class TopBar_Desc
    {
        public bool Visible;
        public System.Drawing.Bitmap Icon;

        public string Caption;
        public string SubTitle;
        public string ButtonText;
        public string HintText;
        public object obj;
        public bool Knobble;
        public bool SubTitleClickable;
        public bool LargeCaption;

        public bool SingleImage;
        public uStorage.Data.PictureFileParent SingleImageParent;
        public uStorage.Data.PictureFile Image;
        public string Date;
    } // the end of the class

}
