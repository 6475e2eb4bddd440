/*
 * Keeps one static list of resize choices for JPEG output, built once in a fixed order by the
 * static constructor. Each JpegResizeOptions turns a code into a kind. An empty code means
 * original size, "web" and "optimized" set fixed bounds, and any other code is read as width x
 * height. ToString gives the label shown to the user.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace GraphicProcessor.JpegProcessor;

public class JpegResize
{
    static JpegResize()
    {
        int length = 22;
        var buffer = new List<JpegResizeOptions>(length);
        // SetCount gives the list its 22 slots so the span can fill them in place; length must
        // match the number of entries written below.
        CollectionsMarshal.SetCount(buffer, length);
        var arr = CollectionsMarshal.AsSpan(buffer);
        int i = 0;
        arr[i] = new(string.Empty); ++i;
        arr[i] = new("web"); ++i;
        arr[i] = new("optimized"); ++i;
        arr[i] = new("160x106"); ++i;
        arr[i] = new("160x120"); ++i;
        arr[i] = new("625x415"); ++i;
        arr[i] = new("625x469"); ++i;
        arr[i] = new("625x417"); ++i;
        arr[i] = new("625x469_visuel"); ++i;
        arr[i] = new("800x532"); ++i;
        arr[i] = new("800x469"); ++i;
        arr[i] = new("438x291"); ++i;
        arr[i] = new("438x329"); ++i;
        arr[i] = new("600x399"); ++i;
        arr[i] = new("600x399_form"); ++i;
        arr[i] = new("736x490"); ++i;
        arr[i] = new("736x490_form"); ++i;
        arr[i] = new("600x750"); ++i;
        arr[i] = new("600x750_form"); ++i;
        arr[i] = new("600x900"); ++i;
        arr[i] = new("375x500"); ++i;
        arr[i] = new("800x600");
        JpegResize.options = buffer;
    }
    /// <summary>
    /// Returns the same shared list every time, so any change a caller makes is seen by all later
    /// callers.
    /// </summary>
    public static List<JpegResizeOptions> GetOptions()
    {
        return JpegResize.options;
    }
    private static List<JpegResizeOptions> options;
}
public class JpegResizeOptions
{
    public bool Original = false;
    public bool Web = false;
    public bool Optimized = false;
    public int X;
    public int Y;
    public JpegResizeOptions(string code)
    {
        if (string.IsNullOrEmpty(code))
        {
            Original = true;
        }
        else if (code == "web")
        {
            Web = true;
            X = 1024;
            Y = 1024;
        }
        else if (code == "optimized")
        {
            Optimized = true;
            X = 3060;
            Y = 3060;
        }
        else
        {
            // A size code such as "160x106" gives X 160 and Y 106; what follows a '_' (as in
            // "600x399_form") is no part of the size.
            string[] arrVI = code.Split('x');
            X = int.Parse(arrVI[0]);
            // For "625x469_visuel" this gives X 625 and Y 469; a code with no 'x' or a non-numeric
            // part throws.
            Y = int.Parse(arrVI[1].Split('_')[0]);
        }
    }
    public override string ToString()
    {
        string ResizeOptionsStr;

        if (Original)
        {
            ResizeOptionsStr = uPhoto.TR.SharePhotos.Original;
        }
        else if (Web)
        {
            ResizeOptionsStr = uPhoto.TR.SharePhotos.Web;
        }
        else if (Optimized)
        {
            ResizeOptionsStr = uPhoto.TR.SharePhotos.Optimized;
        }
        else
        {
            // The suffix is lost here, so "600x399" and "600x399_form" show the same text.
            ResizeOptionsStr = $"{X}x{Y}";
        }
        return ResizeOptionsStr;
    }
}
