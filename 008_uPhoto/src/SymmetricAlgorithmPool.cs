/*
 * Builds five cipher instances. Each one draws its key and then its IV bytes in turn from one
 * FallbackDeriveBytes created over the given key and IV.
 */
using System.Security.Cryptography;

internal abstract class SymmetricAlgorithmPool
{
    private readonly SymmetricAlgorithm[] algorithms;
    public SymmetricAlgorithmPool(byte[] key, byte[] iv)
    {
        FallbackDeriveBytes deriveBytes = new FallbackDeriveBytes(key, iv, 1);
        algorithms = new SymmetricAlgorithm[5];
        for (int i = 0; i < 5; i++)
        {
            oq sa = new oq(new SymmetricAlgorithm[] { new SimpleBlockCipher() });
            sa.Key = deriveBytes.GetBytes(sa.KeySize / 8);
            sa.IV = deriveBytes.GetBytes(sa.doc() / 8);
            algorithms[i] = sa;
        }
    }
}
