using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.Linq;
using Calretec.UI.ApplicationInitializer;
using Calretec.UI.Controller;
using uPhoto.Tests.Storage;
using uStorage;
using Xunit;

namespace uPhoto.Tests.Start
{
	[Collection("Library")]
	public class StartTests
	{
		/// <summary>
		/// The start hands ApplicationInitializer a task that DatabaseIsLoaded completes; the
		/// initializer opens the library on a worker (OpenLibrary) and raises it.
		/// </summary>
		[Fact]
		public void TheLibraryOpenedByTheInitializerCompletesTheStartsTask()
		{
			TestLibrary.OpenNew();
			TestLibrary.Drop();
			Task<DBInitResult> loaded = AppStartup.WhenLibraryLoaded();

			Assert.False(loaded.IsCompleted);
			ApplicationInitializer.OpenLibrary();

			Assert.True(loaded.Wait(5000));
			Assert.True(loaded.Result.Success);
			Assert.True(DB.IsLoaded);
			Assert.Null(ApplicationInitializer.LoadError);
		}

		/// <summary>Every leaf of the shipped menu templates reaches a handler through the dispatcher.</summary>
		[Fact]
		public void EveryMenuTemplateItemReachesAHandler()
		{
			string lang = Path.Combine(RepoRoot(), "008_uPhoto", "lang", "en");
			var missing = new List<string>();
			// The licence agreement's text (RTF) ships beside the menus.
			foreach (string file in Directory.GetFiles(lang).Where(f => Path.GetFileName(f) != "1614667059"))
			{
				foreach (XElement item in XDocument.Load(file).Root.Descendants().Where(e => !e.HasElements))
				{
					// Edit_ExtEditor is a submenu that Menu fills with the album's folders.
					if (item.Attribute(Calretec.UI.Controller.Attribute.Rank) == null && item.Name.LocalName is not ("Separator" or "Edit_ExtEditor") && MenuHandlers.Resolve(item.Name.LocalName) == null)
						missing.Add(Path.GetFileName(file) + ": " + item.Name.LocalName);
				}
			}

			Assert.Empty(missing);
			Assert.Null(MenuHandlers.Resolve("Menu_NoSuchItem"));
		}

		private static string RepoRoot([CallerFilePath] string path = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", "..", ".."));
		}
	}
}
