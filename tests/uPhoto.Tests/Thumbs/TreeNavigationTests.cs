using System;
using System.Linq;
using Calretec.Models;
using uCoreServices;
using uCoreServices.TreeView;
using Xunit;
using static uPhoto.Tests.Storage.TestLibrary;

namespace uPhoto.Tests.Thumbs
{
	// A click in the library tree (LibraryNavigationView.NodeActivated ->
	// CalvazoViewModel.OnNodeActivated -> AlbumSourceRegistry.OpenNode) shows the object its node holds as the screen.
	[Collection("Library")]
	public class TreeNavigationTests
	{
		[Fact]
		public void ClickingThePhotosNodeShowsEveryPhoto()
		{
			OpenNew();
			AddPhoto("a.jpg", new DateTime(2020, 1, 1));
			AddPhoto("b.jpg", new DateTime(2021, 1, 1));
			var photos = new Node_Photos();
			var node = new TreeNodeBase("Photos", uTreeNodeKind.Element, CollectionType.Photos, new Node_Base[] { photos });

			AlbumSourceRegistry.OpenNode(node);

			uState shown = DataContext.Instance.CurrentState;
			Assert.Same(photos, shown.SelectedObject);
			Assert.Same(node, shown.TreeNode);
			Assert.Equal(new[] { "a", "b" }, shown.Thumbs.Select(t => t.DBObject.GetName()).OrderBy(n => n));
		}
	}
}
