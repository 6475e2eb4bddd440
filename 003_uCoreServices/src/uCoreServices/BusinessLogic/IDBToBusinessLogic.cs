/*
 * Declares an empty partial interface and a result contract that pairs a thumbnail memory stream
 * with general and video metadata.
 */
using System.Collections.Generic;
using uCoreServices.FAL;

namespace uCoreServices.BusinessLogic
{
	public partial interface IDBToBusinessLogic
	{
	}

	public interface IRecreateThumbnailAndMetadataResult
	{
		System.IO.MemoryStream MemoryStream { get; set; }
		GraphicProcessor.MetaData_GeneralItem Metadata { get; set; }
        GraphicProcessor.MetaData_VideoItem VideoMetadata { get; set; }
	}
}
