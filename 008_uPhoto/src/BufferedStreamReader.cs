/*
 * Adapts a DisposableSource to IBlockTransform. The constructor rejects null and any source whose
 * SpanSafetyWrite returns true, sizes the buffer from KeySize, then computes both block sizes.
 * Dispose releases the source.
 */
using System;

internal sealed partial class BufferedStreamReader : IBlockTransform, IDisposable
{
    private DisposableSource source;

    private byte[] buffer;

    private readonly int inputBlockSize;

    private readonly int outputBlockSize;

    public BufferedStreamReader(DisposableSource baseStream)
    {
        if (baseStream == null)
        {
            throw new ArgumentNullException();
        }
        if (baseStream.SpanSafetyWrite())
        {
            throw new NotSupportedException();
        }
        this.source = baseStream;
        this.buffer = new byte[baseStream.KeySize()];
        this.inputBlockSize = this.GetInputBlockSize();
        this.outputBlockSize = this.GetOutputBlockSize();
    }

	public void Dispose()
	{
		if (this.source != null)
		{
			this.source.Dispose();
			// Nulling the field makes any later Dispose call do nothing.
			this.source = null;
		}
	}
}
