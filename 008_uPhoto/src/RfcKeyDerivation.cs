/*
 * Derives key bytes from a password and a salt. Pbkdf2Generator copies its inputs and keys the
 * CipherBuffers helper with the password on each GetBytes call. It then fills the output one
 * hash-sized block at a time from a 4-byte big-endian block counter and trims the result to the
 * requested length.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class CipherBuffers
{
  private readonly Sha1Hasher hasher = new Sha1Hasher();
  private readonly int hashSize;
  private readonly int blockSize;
  private Sha1Hasher innerHasher;
  private Sha1Hasher outerHasher;
  private readonly byte[] innerPad;
  private readonly byte[] outerBuffer;

  public CipherBuffers()
  {
    hashSize = hasher.GetHashSize();
    blockSize = hasher.GetBlockSize();
    innerPad = new byte[blockSize];
    // Sized to hold one full block followed by one hash output.
    outerBuffer = new byte[blockSize + hashSize];
  }
}

internal sealed partial class Pbkdf2Generator : DeriveBytes
{
  private readonly CipherBuffers hmac = new CipherBuffers();
  private byte[] passwordBytes;
  private byte[] saltBytes;
  private int iterationCount;
  private readonly byte[] blockBuffer;

  public Pbkdf2Generator(byte[] password, byte[] salt, int iterations)
  {
    if (password == null)
      throw new ArgumentNullException("password");
    if (salt == null)
      throw new ArgumentNullException("salt");
    if (iterations < 1)
      throw new ArgumentException("iterations < 1");
    // The clones mean later edits to the caller's arrays do not change the derived bytes.
    passwordBytes = (byte[])password.Clone();
    saltBytes = (byte[])salt.Clone();
    iterationCount = iterations;
    blockBuffer = new byte[hmac.GetOutputSize()];
  }

  public override byte[] GetBytes(int cb)
  {
    byte[] output;
    int blockSize = hmac.GetOutputSize();
    // Ceiling division: with a 20-byte block, cb = 50 gives 3 blocks and 60 bytes, trimmed to 50,
    // while cb = 0 gives an empty array.
    int blockCount = (cb + blockSize - 1) / blockSize;
    int offset = 0;
    byte[] counter = new byte[4];
    output = new byte[blockCount * blockSize];
    hmac.SetKey(passwordBytes);
    for (int block = 1; block <= blockCount; ++block)
    {
      int position = 3;
      // The counter is local, so each call restarts at block 1: it goes 00 00 00 01, then 02, and
      // a byte at 255 wraps to 0 and carries left.
      while (position >= 0 && ++counter[position] == 0)
        --position;
      ComputeBlock(saltBytes, iterationCount, counter, output, offset);
      offset += blockSize;
    }
    if (cb < output.Length)
    {
      byte[] trimmed = new byte[cb];
      Buffer.BlockCopy(output, 0, trimmed, 0, cb);
      output = trimmed;
    }
    return output;
  }

  public override void Reset() => throw new NotSupportedException();
}
