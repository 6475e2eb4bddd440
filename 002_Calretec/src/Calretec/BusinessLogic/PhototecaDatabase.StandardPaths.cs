/*
 * Yields two candidate paths, one under the 32-bit Program Files folder and one under local
 * application data, each joined from two segments that StringDecoder.abk returns.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Calretec.BusinessLogic
{
	public sealed partial class PhototecaDatabase
	{
		/// <summary>
		/// As an iterator it runs lazily, so the second folder lookup happens only if the caller
		/// enumerates past the first path.
		/// </summary>
		private static IEnumerable<string> GetStandardPaths()
		{
			var programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
			yield return Path.Combine(programFiles, StringDecoder.abk(-1501266343), StringDecoder.abk(-1501266356));

			var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			yield return Path.Combine(localAppData, StringDecoder.abk(-1501266305), StringDecoder.abk(-1501266336));
		}
	}
}
