using System;
using System.Threading.Tasks;

namespace Calretec.WinUI.SettingsUI
{
	/// <summary>
	/// One web account (Flickr, Google Photos, Gmail, SmugMug) as the Accounts section of the
	/// settings shows it: its status, sign-in and removal.
	/// </summary>
	public interface IAccountConnector
	{
		AccountKind Kind { get; }

		string Title { get; }

		string RemoveConfirmation { get; }

		bool UsesVerifierCode { get; }

		event EventHandler<AccountChangedEventArgs> Changed;

		event EventHandler Activate;

		AccountStatus GetStatus();

		Task StartAuthenticationAsync();

		Task<string> CompleteAsync(string verifierCode);

		void Cancel();

		void Remove();
	}

	public enum AccountKind
	{
		Flickr,
		GooglePhotos,
		Gmail,
		SmugMug
	}

	/// <summary>
	/// What the Accounts section shows for one account.
	/// </summary>
	public class AccountStatus
	{
		public bool Connected { get; set; }

		public string State { get; set; }

		public string Info { get; set; }

		public string Hint { get; set; }
	}

	public class AccountChangedEventArgs : EventArgs
	{
	}
}
