/*
 * Contract for a value that can be read both as a double and as a string.
 */
namespace GraphicProcessor.Exif;

public interface ExifRational
{
    double ToDouble();
    string ToString();
}
