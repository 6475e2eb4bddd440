/*
 * Contract to add, get, or add-or-replace thumbnail length and offset by object id.
 */
namespace uCoreServices.Interfaces
{
	public interface IThumbnailsProxy
	{
		void Thumbnails_Add( int objID, uint lenght, long offset );
        uStorage.Data.Thumbnail Thumbnails_Get(int objID);
        void Thumbnails_AddOrReplace(int objID, uint lenght, long offset);
	}
}
