using System;
using System.IO;
using System.Reflection;
using Calretec.BusinessLogic.GeoApi;
using uCommunication.Models;
using Xunit;

namespace uPhoto.Tests.Places
{
	public class GeoEngineTests
	{
		/// <summary>
		/// The place cache GeoApiClient.LookupPlace answers from before it asks the service.
		/// </summary>
		[Fact]
		public void PlaceCacheFindsAPlaceByItsIdWithColonsReadAsDashes()
		{
			// The cache folder is set by GeoEngine's constructor, which starts the service client;
			// the client's address is a hidden string here, so the folder is set alone.
			string folder = Path.Combine(Path.GetTempPath(), "uPhoto-geocache-" + Guid.NewGuid().ToString("N"));
			typeof(GeoEngine).GetField("cacheFolder", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, folder);

			GeoEngine.WriteCachedPlace(new GeoHerePlaceDto { id = "here:pds:place:276u33db" }, "{\"title\":\"Berlin\"}");

			Assert.Equal("{\"title\":\"Berlin\"}", GeoEngine.ReadCachedPlace("here:pds:place:276u33db"));
			Assert.Equal("{\"title\":\"Berlin\"}", GeoEngine.ReadCachedPlace("here-pds-place-276u33db"));
			Assert.Null(GeoEngine.ReadCachedPlace("here:pds:place:other"));
		}
	}
}
