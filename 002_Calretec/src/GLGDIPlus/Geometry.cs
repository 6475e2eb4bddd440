/*
 * Two float pairs: a texture coordinate U, V and a 2D vertex X, Y.
 */
namespace GLGDIPlus
{
    public struct TexCoord
    {
        public float U;
        public float V;
    }

    public struct Vertex
    {
        public float X;
        public float Y;
    }
}
