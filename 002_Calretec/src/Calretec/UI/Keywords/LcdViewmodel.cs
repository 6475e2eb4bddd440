/*
 * Holds the text shown in metadata labels for a photo or video, along with a video flag and a
 * white-balance number. Each label property simply reads or writes its backing field. The class
 * implements no change-notification interface, so a bound view sees new values only when it reads
 * the properties again. Three read-only properties turn the state into XAML Visibility values.
 * IsVideo and IsStillPicture both depend on ThirdLines and are always opposite, so exactly one of
 * them is Visible. IsKindVisible depends on whether lblKind has text.
 */
using Microsoft.UI.Xaml;

namespace Calretec.UI.Keywords
{
    public class LcdViewmodel
    {
        string lblCameraV;
        string lblMakerV;
        string lblLensV;
        string lblSizeV;
        string lblLengthV;
        string lblVideoV;
        string lblFPSV;
        string lblExposureV;
        string lblDurationV;
        string lblApertureV;
        string lblFocalV;
        string lblISOV;
        string lblKindV;
        string lblShutterV;

        public string lblCamera
        {
            get { return lblCameraV; }
            set { lblCameraV = value; }
        }

        public string lblMaker
        {
            get { return lblMakerV; }
            set { lblMakerV = value; }
        }

        public string lblLens
        {
            get { return lblLensV; }
            set { lblLensV = value; }
        }

        public string lblSize
        {
            get { return lblSizeV; }
            set { lblSizeV = value; }
        }

        public string lblLength
        {
            get { return lblLengthV; }
            set { lblLengthV = value; }
        }

        public string lblVideo
        {
            get { return lblVideoV; }
            set { lblVideoV = value; }
        }

        public string lblFPS
        {
            get { return lblFPSV; }
            set { lblFPSV = value; }
        }

        public string lblExposure
        {
            get { return lblExposureV; }
            set { lblExposureV = value; }
        }

        public string lblDuration
        {
            get { return lblDurationV; }
            set { lblDurationV = value; }
        }

        public string lblAperture
        {
            get { return lblApertureV; }
            set { lblApertureV = value; }
        }

        public string lblFocal
        {
            get { return lblFocalV; }
            set { lblFocalV = value; }
        }

        public string lblISO
        {
            get { return lblISOV; }
            set { lblISOV = value; }
        }

        public string lblKind
        {
            get { return lblKindV; }
            set { lblKindV = value; }
        }

        public string lblShutter
        {
            get { return lblShutterV; }
            set { lblShutterV = value; }
        }

        /// <summary>
        /// Drives IsVideo and IsStillPicture; true selects the video layout.
        /// </summary>
        bool thirdLines;

        public bool ThirdLines
        {
            get { return thirdLines; }
            set { thirdLines = value; }
        }

        /// <summary>
        /// Stored as given; the class does not check or limit its range.
        /// </summary>
        int wbalance;

        public int WhiteBalance
        {
            get { return wbalance; }
            set { wbalance = value; }
        }

        /// <summary>
        /// Visible only when ThirdLines is true; otherwise Collapsed.
        /// </summary>
        public Visibility IsVideo
        {
            get
            {
                if (ThirdLines == true) return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The inverse of IsVideo: Visible only when ThirdLines is false.
        /// </summary>
        public Visibility IsStillPicture
        {
            get
            {
                if (ThirdLines == false) return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Collapsed when lblKind is null or empty, so an unset kind hides its label; any other
        /// text makes it Visible.
        /// </summary>
        public Visibility IsKindVisible
        {
            get
            {
                if (string.IsNullOrEmpty(lblKind)) return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }
    }
}
