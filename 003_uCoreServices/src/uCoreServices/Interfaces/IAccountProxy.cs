/*
 * Contract for getting, setting and changing account data through proxy calls.
 */
namespace uCoreServices.Interfaces
{
	public interface IAccountProxy
	{
		object StoreProxy_GetAccount();

		object StoreProxy_SetAccount( string a, string b, string c );

		object StoreProxy_SetAccountW( string a, string b, string c, int type );

		void StoreProxy_ChangePassword();
	}
}
