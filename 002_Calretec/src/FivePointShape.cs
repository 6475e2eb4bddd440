/*
 * Holds exactly five System.Drawing points: the constructor throws ArgumentException for any other
 * length and keeps the caller's own array.
 */
using System;
using System.Drawing;

public sealed class FivePointShape
{
    private readonly Point[] points;

    public FivePointShape(Point[] points)
    {
        if (points.Length != 5)
        {
            throw new ArgumentException(StringDecoder.Decode(-1501276524));
        }

        this.points = points;
    }
}
