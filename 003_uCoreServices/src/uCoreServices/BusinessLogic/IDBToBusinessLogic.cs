using System.Collections.Generic;
using uCoreServices.FAL;

namespace uCoreServices.BusinessLogic
{
	public interface IDBToBusinessLogic
	{
		IRecreateThumbnailAndMetadataResult RecreateThumbnailAndMetadata( FileInfoExt fullPath );

		System.IO.MemoryStream GDI_GetAlbumThumb( byte[] array );

		void SquareThumbSized( string FilePath, int ThumbnailSize, out bool Result, out System.IO.MemoryStream Stream );

		void WriteKeywords( string fullPath, List<string> keywords );
		void WriteRatings( string fullPath, int rating );
	}

	public interface IRecreateThumbnailAndMetadataResult
	{
		System.IO.MemoryStream MemoryStream { get; set; }
		GraphicProcessor.MetaData_GeneralItem Metadata { get; set; }
        GraphicProcessor.MetaData_VideoItem VideoMetadata { get; set; }
	}
}
