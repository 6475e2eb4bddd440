namespace uStorage.Legacy.uStorage1
{
    //Link to Folder object (FS Folder) and all parent list of relations (ALBUM) if exist
    public class Link_Album_To_Folder : Link
    {
        /// <summary>
        /// No members of its own beyond the base, and no ProtoContract attribute, so protobuf-net
        /// does not handle it as a contract type.
        /// </summary>
        public Link_Album_To_Folder(){}
    }
}
