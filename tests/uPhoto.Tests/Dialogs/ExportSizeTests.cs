using GraphicProcessor.JpegProcessor;
using Xunit;

namespace uPhoto.Tests.Dialogs
{
	// The size choice of the export and share dialogs (ExportPhotosForm, frmExportPhotos) reaches
	// the export as a JpegResizeOptions built from the chosen size code.
	public class ExportSizeTests
	{
		[Theory]
		[InlineData(null, true, false, false, 0, 0)]
		[InlineData("web", false, true, false, 1024, 1024)]
		[InlineData("optimized", false, false, true, 3060, 3060)]
		[InlineData("1600x1200", false, false, false, 1600, 1200)]
		public void SizeCodeGivesTheExportBounds(string code, bool original, bool web, bool optimized, int x, int y)
		{
			var options = new JpegResizeOptions(code);

			Assert.Equal(original, options.Original);
			Assert.Equal(web, options.Web);
			Assert.Equal(optimized, options.Optimized);
			Assert.Equal(x, options.X);
			Assert.Equal(y, options.Y);
		}
	}
}
