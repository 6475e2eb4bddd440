/*
 * Custom SymmetricAlgorithm with a 32-bit block and an 80-bit key, fixed to ECB mode with no
 * padding. The encryptor and decryptor are the same nested transform and differ only in a
 * direction flag. The transform walks the input four bytes at a time and passes each block, with
 * the key, to ProcessBlock. The IV argument is ignored.
 */
using System;
using System.Security.Cryptography;

internal sealed partial class SimpleBlockCipher : SymmetricAlgorithm
{
	private static byte[] table;

	public SimpleBlockCipher()
	{
		this.LegalBlockSizesValue = new KeySizes[] { new KeySizes(32, 32, 0) };
		this.LegalKeySizesValue = new KeySizes[] { new KeySizes(80, 80, 0) };
		this.BlockSizeValue = 32;
		this.KeySizeValue = 80;
		this.ModeValue = CipherMode.ECB;
		this.PaddingValue = PaddingMode.None;
	}

	public override ICryptoTransform CreateDecryptor(byte[] key, byte[] iv)
	{
		return new SimpleBlockTransform(key, false);
	}

	public override ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
	{
		return new SimpleBlockTransform(key, true);
	}

	private sealed class SimpleBlockTransform : ICryptoTransform, IDisposable
	{
		private byte[] key;
		private bool encrypt;

		public SimpleBlockTransform(byte[] key, bool encrypt)
		{
			this.key = key;
			this.encrypt = encrypt;
		}

		public int InputBlockSize
		{
			get { return 4; }
		}

		public int OutputBlockSize
		{
			get { return 4; }
		}

		public bool CanTransformMultipleBlocks
		{
			get { return true; }
		}

		public bool CanReuseTransform
		{
			// Apart from the key and the direction, the transform keeps no state between calls, so
			// one instance can process several buffers.
			get { return true; }
		}

		public void Dispose()
		{
		}

		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			// With no padding, the input must be whole 4-byte blocks: 10 bytes throws, while 12
			// bytes gives three ProcessBlock calls.
			if (inputCount % 4 != 0)
				throw new ArgumentOutOfRangeException();
			for (int i = 0; i < inputCount; i += 4)
			{
				SimpleBlockCipher.ProcessBlock(this.key, inputBuffer, inputOffset + i, outputBuffer, outputOffset + i, this.encrypt);
			}
			return inputCount;
		}

		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			// The final block takes the same path, so it too must be a multiple of four bytes;
			// zero bytes returns an empty array.
			byte[] output = new byte[inputCount];
			TransformBlock(inputBuffer, inputOffset, inputCount, output, 0);
			return output;
		}
	}
}
