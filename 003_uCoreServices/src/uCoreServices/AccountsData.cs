/*
 * Keeps at most one Account in a single string field. The account list is XML-serialized, and the
 * text is DES-encrypted with the machine id as key. Every read decodes that string again, and
 * every write re-encodes the whole list. The product id and a lazily created Guid are kept next to
 * the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using uCoreServices.Cryptography;
using uCoreServices.Logger;

namespace uCoreServices
{
	[Serializable]
	[XmlSerializerAssembly("uCoreServices.XmlSerializers")]
	public class AccountsData
	{
		string moAccountsBlock;
		int moTestType;
        Guid moTestGuid = Guid.Empty;

		public AccountsData()
		{
			ClearAllAccounts();
		}

		static List<Account> Deserialize( string value )
		{
			MemoryStream ms = new MemoryStream( Encoding.UTF8.GetBytes( Cryptography.Cryptography.DES_Decrypt( value, uStorage.AppSettings.AppSetting.MachineId ) ) );
			XmlSerializer o = new XmlSerializer( typeof( List<Account> ) );
			return ( List<Account> ) o.Deserialize( ms );
		}

		static string Serialize( List<Account> accounts )
		{
			MemoryStream ms = new MemoryStream();
			XmlSerializer o = new XmlSerializer( typeof( List<Account> ) );
			o.Serialize( ms, accounts );
			return Cryptography.Cryptography.DES_Encrypt( Encoding.UTF8.GetString( ms.ToArray() ), uStorage.AppSettings.AppSetting.MachineId );
		}

		/// <summary>
		/// A block that cannot be decrypted or deserialized is logged, treated as empty and then
		/// overwritten. So a damaged block is replaced by one that holds only acc, while a readable
		/// block that already holds an account makes this throw.
		/// </summary>
		void AddAccount( Account acc )
		{
			List<Account> arr = null;
			try
			{
				arr = Deserialize( moAccountsBlock );
			}
			catch ( Exception e )
			{
				Logger.Logger.Append( "AccountsData.AddAccount: " + e.ToString() );
			}
			if ( arr == null )
				arr = new List<Account>();
			if ( arr.Count() > 0 )
			{
                throw new ArgumentException("Cannot add more than one account");
			}
			arr.Add( acc );
			moAccountsBlock = Serialize( arr );
			moTestType = acc.ProductId;
			// The Guid is created only on the first add or edit after a clear. Later edits keep
			// it, and ClearAllAccounts resets it to empty.
			if ( moTestGuid == Guid.Empty )
				moTestGuid = Guid.NewGuid();
		}

		public void Add_Account( Account acc )
		{
			AddAccount( acc );
		}

		void EditAccount( Account acc )
		{
			// Unlike AddAccount, errors from decoding reach the caller here. An edit replaces only
			// the first entry.
			List<Account> arr = Deserialize( moAccountsBlock );
			if ( arr.Count() == 0 )
			{
				throw new System.ArgumentException( "No account to edit" );
			}
			arr[0] = acc;
			moAccountsBlock = Serialize( arr );
			moTestType = acc.ProductId;
			if ( moTestGuid == Guid.Empty )
				moTestGuid = Guid.NewGuid();
		}

		public void Edit_Account( Account acc )
		{
			EditAccount( acc );
		}

		public Account GetAccount()
		{
			// Decoding errors reach the caller. An empty list gives null.
			List<Account> arr = Deserialize( moAccountsBlock );
            if (arr.Count() <= 0)
            {
                return null;
            }
            else
            {
                return arr[0];
            }
		}

		public void ClearAllAccounts()
		{
			List<Account> empty = new List<Account>();
			moAccountsBlock = Serialize( empty );
			moTestGuid = Guid.Empty;
			moTestType = 0;
		}

		/// <summary>
		/// Returns Guid.Empty until the first successful add or edit. For example, after
		/// Add_Account with ProductId 3, this returns a new Guid and GetCacheTypeID returns 3.
		/// </summary>
		public Guid GetJobManagerID()
		{
			return moTestGuid;
		}

		public int GetCacheTypeID()
		{
			return moTestType;
		}
	}
}
