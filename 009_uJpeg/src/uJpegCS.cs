/*
 * Bridges a managed view of JPEG decoder settings to native structures and carries decode output.
 * MJCS mirrors selected fields of a native jpeg_decompress_struct: CopyFromNative pulls values in,
 * while the GetUm_ methods and private converters turn its managed enums back into native
 * J_COLOR_SPACE and J_DCT_METHOD values. Each conversion matches members by name through a switch,
 * so the numeric order of either enum does not matter. DecodeResult holds the output of one
 * decode, and Codec keeps per-instance colour-management handles plus one sRGB profile that every
 * instance shares through a static field.
 */
using System.Reflection;

[assembly: AssemblyVersion("1.0.0.0")]
namespace uJpeg
{
    /// <summary>
    /// Holds plain managed copies of decoder fields so callers can read or set them without
    /// touching the native struct; the class is unsafe because CopyFromNative takes a raw pointer.
    /// </summary>
    public unsafe class MJCS
    {
        /// <summary>
        /// Managed twin of the native colour-space enum; members are translated by name in
        /// GetNativeColor and GetManagedColor, so a new member needs a matching case in both
        /// switches or it falls through to the default result.
        /// </summary>
        public enum MJ_COLOR_SPACE
        {
            JCS_UNKNOWN,
            JCS_GRAYSCALE,
            JCS_RGB,
            JCS_YCbCr,
            JCS_CMYK,
            JCS_YCCK,
            JCS_EXT_RGB,
            JCS_EXT_RGBX,
            JCS_EXT_BGR,
            JCS_EXT_BGRX,
            JCS_EXT_XBGR,
            JCS_EXT_XRGB,
        }

        /// <summary>
        /// Translated by name in GetUm_dct_method, GetNativeMethod and GetManagedMethod, so a new
        /// member needs a case in each of those switches.
        /// </summary>
        public enum MJ_DCT_METHOD
        {
            JDCT_ISLOW,
            JDCT_IFAST,
            JDCT_FLOAT,
        }

        public int image_width;
        public int image_height;
        public int num_components;
        public MJ_COLOR_SPACE jpeg_color_space;
        public int out_color_components;
        public int output_components;
        public int actual_number_of_colors;
        public MJ_COLOR_SPACE out_color_space;
        public MJ_DCT_METHOD dct_method;
        public bool do_fancy_upsampling;
        public bool do_block_smoothing;
        /// <summary>
        /// CopyFromNative never writes scale_num, scale_denom or do_block_smoothing, so they keep
        /// their defaults (0, 0, false) or whatever the caller assigned.
        /// </summary>
        public int scale_num;
        public int scale_denom;

        /// <summary>
        /// Goes through GetNativeColor, so a value outside the twelve named members yields native
        /// value 0.
        /// </summary>
        public J_COLOR_SPACE GetUm_jpeg_color_space()
        {
            return this.GetNativeColor(this.jpeg_color_space);
        }

        public J_COLOR_SPACE GetUm_out_color_space()
        {
            return this.GetNativeColor(this.out_color_space);
        }

        /// <summary>
        /// Uses its own switch, giving the same result as GetNativeMethod; a value outside the
        /// three named members returns native value 0.
        /// </summary>
        public J_DCT_METHOD GetUm_dct_method()
        {
            J_DCT_METHOD result = 0;
            switch (this.dct_method)
            {
                case MJ_DCT_METHOD.JDCT_ISLOW:
                    result = J_DCT_METHOD.JDCT_ISLOW;
                    break;
                case MJ_DCT_METHOD.JDCT_IFAST:
                    result = J_DCT_METHOD.JDCT_IFAST;
                    break;
                case MJ_DCT_METHOD.JDCT_FLOAT:
                    result = J_DCT_METHOD.JDCT_FLOAT;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Overwrites the mirrored fields from the native struct; umJDS is dereferenced with no
        /// null check, so it must point to a live, readable struct.
        /// </summary>
        public void CopyFromNative(jpeg_decompress_struct* umJDS)
        {
            this.actual_number_of_colors = umJDS->actual_number_of_colors;
            // No default case: if the native method is none of the three, dct_method keeps its
            // previous value instead of being reset.
            switch (umJDS->dct_method)
            {
                case J_DCT_METHOD.JDCT_ISLOW:
                    this.dct_method = MJ_DCT_METHOD.JDCT_ISLOW;
                    break;
                case J_DCT_METHOD.JDCT_IFAST:
                    this.dct_method = MJ_DCT_METHOD.JDCT_IFAST;
                    break;
                case J_DCT_METHOD.JDCT_FLOAT:
                    this.dct_method = MJ_DCT_METHOD.JDCT_FLOAT;
                    break;
            }
            // Only an exact 1 becomes true; any other nonzero value gives false.
            this.do_fancy_upsampling = (umJDS->do_fancy_upsampling == 1);
            this.image_height = umJDS->image_height;
            this.image_width = umJDS->image_width;
            // Unmatched native colour spaces come back as JCS_UNKNOWN through GetManagedColor.
            this.jpeg_color_space = this.GetManagedColor(umJDS->jpeg_color_space);
            this.num_components = umJDS->num_components;
            this.out_color_components = umJDS->out_color_components;
            this.out_color_space = this.GetManagedColor(umJDS->out_color_space);
            this.output_components = umJDS->output_components;
        }

        /// <summary>
        /// Name-for-name translation; e.g. JCS_CMYK, which is 4 in the managed enum, returns
        /// J_COLOR_SPACE.JCS_CMYK whatever number the native enum gives it.
        /// </summary>
        private J_COLOR_SPACE GetNativeColor(MJCS.MJ_COLOR_SPACE mColor)
        {
            J_COLOR_SPACE result = 0;
            switch (mColor)
            {
                case MJ_COLOR_SPACE.JCS_UNKNOWN:
                    result = J_COLOR_SPACE.JCS_UNKNOWN;
                    break;
                case MJ_COLOR_SPACE.JCS_GRAYSCALE:
                    result = J_COLOR_SPACE.JCS_GRAYSCALE;
                    break;
                case MJ_COLOR_SPACE.JCS_RGB:
                    result = J_COLOR_SPACE.JCS_RGB;
                    break;
                case MJ_COLOR_SPACE.JCS_YCbCr:
                    result = J_COLOR_SPACE.JCS_YCbCr;
                    break;
                case MJ_COLOR_SPACE.JCS_CMYK:
                    result = J_COLOR_SPACE.JCS_CMYK;
                    break;
                case MJ_COLOR_SPACE.JCS_YCCK:
                    result = J_COLOR_SPACE.JCS_YCCK;
                    break;
                case MJ_COLOR_SPACE.JCS_EXT_RGB:
                    result = J_COLOR_SPACE.JCS_EXT_RGB;
                    break;
                case MJ_COLOR_SPACE.JCS_EXT_RGBX:
                    result = J_COLOR_SPACE.JCS_EXT_RGBX;
                    break;
                case MJ_COLOR_SPACE.JCS_EXT_BGR:
                    result = J_COLOR_SPACE.JCS_EXT_BGR;
                    break;
                case MJ_COLOR_SPACE.JCS_EXT_BGRX:
                    result = J_COLOR_SPACE.JCS_EXT_BGRX;
                    break;
                case MJ_COLOR_SPACE.JCS_EXT_XBGR:
                    result = J_COLOR_SPACE.JCS_EXT_XBGR;
                    break;
                case MJ_COLOR_SPACE.JCS_EXT_XRGB:
                    result = J_COLOR_SPACE.JCS_EXT_XRGB;
                    break;
            }
            return result;
        }

        private J_DCT_METHOD GetNativeMethod(MJCS.MJ_DCT_METHOD mMethod)
        {
            J_DCT_METHOD result = 0;
            switch (mMethod)
            {
                case MJ_DCT_METHOD.JDCT_ISLOW:
                    result = J_DCT_METHOD.JDCT_ISLOW;
                    break;
                case MJ_DCT_METHOD.JDCT_IFAST:
                    result = J_DCT_METHOD.JDCT_IFAST;
                    break;
                case MJ_DCT_METHOD.JDCT_FLOAT:
                    result = J_DCT_METHOD.JDCT_FLOAT;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Reverse of GetNativeColor; result starts at JCS_UNKNOWN, so an unrecognised native value
        /// ends up as unknown rather than as some other member.
        /// </summary>
        private MJ_COLOR_SPACE GetManagedColor(J_COLOR_SPACE nColor)
        {
            MJ_COLOR_SPACE result = MJ_COLOR_SPACE.JCS_UNKNOWN;
            switch (nColor)
            {
                case J_COLOR_SPACE.JCS_UNKNOWN:
                    result = MJ_COLOR_SPACE.JCS_UNKNOWN;
                    break;
                case J_COLOR_SPACE.JCS_GRAYSCALE:
                    result = MJ_COLOR_SPACE.JCS_GRAYSCALE;
                    break;
                case J_COLOR_SPACE.JCS_RGB:
                    result = MJ_COLOR_SPACE.JCS_RGB;
                    break;
                case J_COLOR_SPACE.JCS_YCbCr:
                    result = MJ_COLOR_SPACE.JCS_YCbCr;
                    break;
                case J_COLOR_SPACE.JCS_CMYK:
                    result = MJ_COLOR_SPACE.JCS_CMYK;
                    break;
                case J_COLOR_SPACE.JCS_YCCK:
                    result = MJ_COLOR_SPACE.JCS_YCCK;
                    break;
                case J_COLOR_SPACE.JCS_EXT_RGB:
                    result = MJ_COLOR_SPACE.JCS_EXT_RGB;
                    break;
                case J_COLOR_SPACE.JCS_EXT_RGBX:
                    result = MJ_COLOR_SPACE.JCS_EXT_RGBX;
                    break;
                case J_COLOR_SPACE.JCS_EXT_BGR:
                    result = MJ_COLOR_SPACE.JCS_EXT_BGR;
                    break;
                case J_COLOR_SPACE.JCS_EXT_BGRX:
                    result = MJ_COLOR_SPACE.JCS_EXT_BGRX;
                    break;
                case J_COLOR_SPACE.JCS_EXT_XBGR:
                    result = MJ_COLOR_SPACE.JCS_EXT_XBGR;
                    break;
                case J_COLOR_SPACE.JCS_EXT_XRGB:
                    result = MJ_COLOR_SPACE.JCS_EXT_XRGB;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Unmatched native methods fall back to JDCT_ISLOW, the value result starts with.
        /// </summary>
        private MJ_DCT_METHOD GetManagedMethod(J_DCT_METHOD nMethod)
        {
            MJ_DCT_METHOD result = MJ_DCT_METHOD.JDCT_ISLOW;
            switch (nMethod)
            {
                case J_DCT_METHOD.JDCT_ISLOW:
                    result = MJ_DCT_METHOD.JDCT_ISLOW;
                    break;
                case J_DCT_METHOD.JDCT_IFAST:
                    result = MJ_DCT_METHOD.JDCT_IFAST;
                    break;
                case J_DCT_METHOD.JDCT_FLOAT:
                    result = MJ_DCT_METHOD.JDCT_FLOAT;
                    break;
            }
            return result;
        }
    }

    /// <summary>
    /// Plain data holder for one decode's output; it has room for pixels both as a managed array
    /// and as a raw pointer, and nothing here ties the two together, so whoever fills it decides
    /// which one is valid.
    /// </summary>
    public class DecodeResult
    {
        public int h;
        public int w;
        public int decodetime;
        public byte[] frameBuffer;

        /// <summary>
        /// A raw pointer is not tracked by the garbage collector, so the memory behind framePtr
        /// must stay alive as long as anything reads it through this object.
        /// </summary>
        public unsafe byte* framePtr;
        public int out_color;
        public int stride;
        
    }

    /// <summary>
    /// Keeps colour-management state as unmanaged pointers, which is why the class is unsafe.
    /// </summary>
    public unsafe class Codec
    {
        private byte* mProfile;
        private uint mProfileLength;
        private _qcms_profile* mInProfile;
        private _qcms_transform* mTransform;
        private uint mCMSMode;
        /// <summary>
        /// Static, so the sRGB profile is created once and shared by every Codec instance.
        /// </summary>
        private static _qcms_profile* gCMSsRGBProfile;

        /// <summary>
        /// Creates the shared profile on the first call and returns the cached pointer afterwards;
        /// if Module1.qcms_profile_sRGB returns null, nothing is cached and the next call tries
        /// again.
        /// </summary>
        public _qcms_profile* GetCMSsRGBProfile()
        {
            _qcms_profile* result;
            if (gCMSsRGBProfile == null)
            {
                result = Module1.qcms_profile_sRGB();
                gCMSsRGBProfile = result;
            }
            else
            {
                result = gCMSsRGBProfile;
            }
            return result;
        }

        /// <summary>
        /// mProfile and mProfileLength are not set here and keep their defaults of null and 0, so a
        /// new codec starts with no input profile, no transform and mode 0.
        /// </summary>
        public Codec()
        {
            this.mInProfile = null;
            this.mTransform = null;
            this.mCMSMode = 0u;
        }
    }
}
