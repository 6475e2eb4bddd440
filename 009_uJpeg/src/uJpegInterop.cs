using System.Runtime.InteropServices;

namespace uJpeg
{
    // Declarations of the native JPEG decoder (libjpeg API) and of the qcms colour management
    // library that MJCS and Codec use. The native library is a host library of the Windows
    // program; it is not present on this machine.

    /// <summary>
    /// libjpeg's colour spaces, in the native numbering. The EXT_*A and RGB565 members have no
    /// managed counterpart in MJCS.
    /// </summary>
    public enum J_COLOR_SPACE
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
        JCS_EXT_RGBA,
        JCS_EXT_BGRA,
        JCS_EXT_ABGR,
        JCS_EXT_ARGB,
        JCS_RGB565,
    }

    public enum J_DCT_METHOD
    {
        JDCT_ISLOW,
        JDCT_IFAST,
        JDCT_FLOAT,
    }

    /// <summary>
    /// The leading part of libjpeg's jpeg_decompress_struct, field for field up to
    /// actual_number_of_colors; it is only ever read through a pointer the decoder hands out.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct jpeg_decompress_struct
    {
        public void* err;
        public void* mem;
        public void* progress;
        public void* client_data;
        public int is_decompressor;
        public int global_state;
        public void* src;
        public int image_width;
        public int image_height;
        public int num_components;
        public J_COLOR_SPACE jpeg_color_space;
        public J_COLOR_SPACE out_color_space;
        public uint scale_num;
        public uint scale_denom;
        public double output_gamma;
        public int buffered_image;
        public int raw_data_out;
        public J_DCT_METHOD dct_method;
        public int do_fancy_upsampling;
        public int do_block_smoothing;
        public int quantize_colors;
        public int dither_mode;
        public int two_pass_quantize;
        public int desired_number_of_colors;
        public int enable_1pass_quant;
        public int enable_external_quant;
        public int enable_2pass_quant;
        public int output_width;
        public int output_height;
        public int out_color_components;
        public int output_components;
        public int rec_outbuf_height;
        public int actual_number_of_colors;
    }

    /// <summary>
    /// qcms's profile and transform: opaque, handled by pointer only.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _qcms_profile
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct _qcms_transform
    {
    }

    /// <summary>
    /// The native functions Codec calls.
    /// </summary>
    internal static unsafe class Module1
    {
        [DllImport("qcms", CallingConvention = CallingConvention.Cdecl)]
        public static extern _qcms_profile* qcms_profile_sRGB();
    }
}
