/*
 * Serializable integer rectangle stored as a corner position plus width and height.
 */
using ProtoBuf;
using System;

namespace uStorage
{
    [Serializable]
    public struct Rect
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
    }
}
