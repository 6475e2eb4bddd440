using System.Linq;
using GraphicProcessor.JpegProcessor;
using Xunit;

namespace uPhoto.Tests.Dialogs
{
	// The size list of the export and e-mail dialogs (ExportPhotosForm.Setup, EmailImagesForm.Setup)
	// is JpegResize's presets; the chosen one reaches the export as its bounds.
	public class ExportSizeTests
	{
		[Fact]
		public void EveryPresetGivesItsExportBounds()
		{
			var options = JpegResize.GetOptions();

			Assert.True(options[0].Original);
			Assert.True(options[1].Web);
			Assert.Equal((1024, 1024), (options[1].X, options[1].Y));
			Assert.True(options[2].Optimized);
			Assert.Equal((3060, 3060), (options[2].X, options[2].Y));
			// A preset's use after '_' ("625x469_visuel") is no part of its size.
			Assert.Equal(new[] { "160x106", "160x120", "625x415", "625x469", "625x417", "625x469", "800x532", "800x469", "438x291", "438x329", "600x399", "600x399", "736x490", "736x490", "600x750", "600x750", "600x900", "375x500", "800x600" },
				options.Skip(3).Select(o => $"{o.X}x{o.Y}"));
		}
	}
}
