using Calretec.BusinessLogic;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Import
{
	[Collection("Library")]
	public class ImportCapTests
	{
		// An unregistered library holds no stored size: the importer's cap stays at its small
		// default (the live-album import stops 89 files before it).
		[Fact]
		public void UnregisteredLibraryKeepsTheSmallImportCap()
		{
			OpenNew();
			DistanceService.MachineId = "test-machine";

			Assert.Equal(5185, DistanceService.ReadStoredSize());
		}
	}
}
