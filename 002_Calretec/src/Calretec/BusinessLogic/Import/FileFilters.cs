using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using uCoreServices;
using uCoreServices.FAL;

namespace Calretec.BusinessLogic.Import
{
	/// <summary>
	/// The search step of Job_Import: the files of a request that the library can hold.
	/// </summary>
	internal static class FileFilters
	{
		/// <summary>
		/// Folders are searched with their subfolders (FileImporter.CollectFiles, which skips the
		/// recycle bins and system folders); a file given on its own is kept when its extension is
		/// one the library reads. A file reached twice counts once. The counts go into the job's
		/// ImportResult: collected files, and how many lie on network, removable or other drives.
		/// </summary>
		internal static List<FileInfoExt> SearchForFilesForImport( ImportJobState ctx, CancellationToken cancellationToken )
		{
			var files = new List<FileInfoExt>();
			var seen  = new HashSet<string>( System.StringComparer.OrdinalIgnoreCase );
			// With nothing selected, the whole root folder of the request is searched.
			var elements = ctx.Request.ElementsInDirectory;
			if( elements.Count == 0 && !string.IsNullOrEmpty( ctx.Request.RootImportFolderPath ) )
				elements = new List<FileSystemInfoExt> { new DirectoryInfoExt( ctx.Request.RootImportFolderPath ) };
			foreach( var element in elements )
			{
				cancellationToken.ThrowIfCancellationRequested();
				IEnumerable<FileInfoExt> found = element switch
				{
					DirectoryInfoExt dir => global::uCoreServices.FileImporter.CollectFiles( dir, cancellationToken, global::uCoreServices.FileImporter.ExcludedFolderNames ),
					FileInfoExt file when !string.IsNullOrEmpty( file.Extension ) && uPhoto.BasicConstant.ExtensionsMap.Contains( file.Extension.ToLower() ) => new[] { file },
					_ => Enumerable.Empty<FileInfoExt>(),
				};
				foreach( var file in found )
				{
					if( seen.Add( file.FullName ) )
						files.Add( file );
				}
			}

			var result = ctx.Result;
			result.CollectedFiles = files.Count;
			foreach( var file in files )
			{
				ctx.discoveredFiles.Add( file );
				switch( file.DriveType )
				{
					case DriveType.Network:
						result.NetworkFiles++;
						break;
					case DriveType.Removable:
						result.RemovableFiles++;
						break;
					default:
						result.RegularFiles++;
						break;
				}
			}
			ctx.totalCount = files.Count;
			return files;
		}
	}
}
