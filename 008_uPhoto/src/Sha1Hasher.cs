/*
 * Holds SHA-1 running state: five 32-bit chaining values, an 80-word schedule, a 4-byte
 * partial-word buffer and a total byte count. One constructor starts a fresh state; the other
 * builds from an existing hasher.
 */
using System.Security.Cryptography;

internal sealed partial class Sha1Hasher
{
    private byte[] wordBuffer;

    private int wordBufferOffset;

    private long byteCount;

    private uint h1;

    private uint h2;

    private uint h3;

    private uint h4;

    private uint h5;

    private uint[] words = new uint[80];

    private int wordOffset;

    public Sha1Hasher()
    {
        wordBuffer = new byte[4];
        hmh();
    }

    public Sha1Hasher(Sha1Hasher source)
    {
        agg(source);
    }
}
