/*
 * Serializable record for one account. Its ProductId becomes AccountsData's cache type id.
 */
using System;
using System.Xml.Serialization;

namespace uCoreServices
{
	[Serializable]
	[XmlSerializerAssembly("uCoreServices.XmlSerializers")]
	public class Account
	{
		public string Email;
		public string PasswordHash;
		public string Salt;
		public int State;
		public int ProductId;
	}
}
