/*
 * Account kinds, with None as the zero value unset fields hold.
 */
namespace uPhoto.Settings
{
	public enum AccountType
	{
		None,
		Flickr,
		Google,
		Gmail,
		SmugMug,
	}
}
