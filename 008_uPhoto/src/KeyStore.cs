/*
 * Static key holder with an exponent of 65537, key bytes built once by CreateKey, and a sync
 * object for its shared state.
 */
using System.Windows.Forms;
using uStorage;
using uStorage.Command;
using uStorage.Data;

internal static partial class KeyStore
{
	private static DisposableSource source;

	private static bool initialized;

	private static readonly BigNumber exponent = BigNumber.ccw(65537uL);

	private static readonly byte[] keyData = CreateKey();

	private static readonly object syncRoot = new object();
}
