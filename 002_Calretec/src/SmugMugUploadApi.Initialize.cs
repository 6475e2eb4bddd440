using System;

internal sealed partial class SmugMugUploadApi
{
	/// <summary>
	/// SmugMug's OAuth 1.0a access tokens do not expire, so there is no token to refresh before
	/// uploading (as in SmugMugAPI.RefreshToken); nothing is set up here.
	/// </summary>
	private void Initialize()
	{
	}
}
