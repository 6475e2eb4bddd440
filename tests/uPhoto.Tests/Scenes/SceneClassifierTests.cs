using System.Linq;
using Xunit;

namespace uPhoto.Tests.Scenes
{
	public class SceneClassifierTests
	{
		[Fact]
		public void TopScenesAreTheLargestOutputsAsSoftmaxProbabilitiesInRankOrder()
		{
			var top = new SceneClassifier().GetTopPlaces(new[] { 1f, 3f, 2f, 3f }, 3).ToList();

			// Equal outputs keep their input order.
			Assert.Equal(new[] { 1, 3, 2 }, top.Select(r => r.ClassId));
			float e1 = (float)System.Math.Exp(-2), e2 = (float)System.Math.Exp(-1), sum = e1 + e2 + 1f + 1f;
			Assert.Equal(1f / sum, top[0].Score, 5);
			Assert.Equal(1f / sum, top[1].Score, 5);
			Assert.Equal(e2 / sum, top[2].Score, 5);
			// Asking for more scenes than there are gives them all.
			Assert.Equal(4, new SceneClassifier().GetTopPlaces(new[] { 1f, 3f, 2f, 3f }, 10).Count());
		}
	}
}
