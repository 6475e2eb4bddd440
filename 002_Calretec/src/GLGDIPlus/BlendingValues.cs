/*
 * A four-byte colour whose sequential layout keeps the fields in R, G, B, A order.
 */
using System.Runtime.InteropServices;
namespace GLGDIPlus;

[StructLayout(LayoutKind.Sequential)]
public struct BlendingValues
{
    public byte R;
    public byte G;
    public byte B;
    public byte A;
    /// <summary>
    /// Gives white at the chosen alpha; the three-byte form gives an opaque colour.
    /// </summary>
    public BlendingValues(byte a)
    {
        this.G = this.R = this.B = (byte)255;
        A = a;
    }
    public BlendingValues(byte r, byte g, byte b)
    {
        R = r;
        G = g;
        B = b;
        A = 255;
    }
    public BlendingValues(byte r, byte g, byte b, byte a)
    {
        R = r;
        G = g;
        B = b;
        A = a;
    }
    public void Init(byte r, byte g, byte b, byte a)
    {
        R = r;
        G = g;
        B = b;
        A = a;
    }
}
