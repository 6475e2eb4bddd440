using uStorage.Data;
using uStorage.SmartAlbums;
using Xunit;

namespace uPhoto.Tests.Dialogs
{
	// The smart-album editor's condition row (ucView_SmartAlbum_Condition) shows the value input
	// that the provider names for the chosen attribute and operation.
	public class SmartAlbumRuleTests
	{
		[Theory]
		[InlineData(SAAttribute.Keyword, SAOperation.Is, ValueStyle.ComboText)]
		[InlineData(SAAttribute.Keyword, SAOperation.Contains, ValueStyle.Text)]
		[InlineData(SAAttribute.Place, SAOperation.IsInRadius, ValueStyle.GPSPoint)]
		[InlineData(SAAttribute.CameraModel, SAOperation.IsEmpty, ValueStyle.None)]
		[InlineData(SAAttribute.Rating, SAOperation.GreaterThan, ValueStyle.Combo)]
		[InlineData(SAAttribute.Date, SAOperation.IsInTheRange, ValueStyle.DateRange)]
		[InlineData(SAAttribute.DateAdded, SAOperation.IsInTheLast, ValueStyle.DateInTheLast)]
		public void ConditionGetsTheValueInputOfItsAttributeAndOperation(SAAttribute attribute, SAOperation operation, ValueStyle expected)
		{
			Assert.Equal(expected, SmartAlbumProvider.GetConditionStyle(attribute, operation));
		}

		[Fact]
		public void EachAttributeOffersOnlyItsOwnOperations()
		{
			// Place alone can be searched by radius; ratings compare but are never searched as text.
			Assert.Contains(SmartAlbumProvider.GetOperations(SAAttribute.Place), o => o.operation == SAOperation.IsInRadius);
			Assert.DoesNotContain(SmartAlbumProvider.GetOperations(SAAttribute.Keyword), o => o.operation == SAOperation.IsInRadius);
			Assert.DoesNotContain(SmartAlbumProvider.GetOperations(SAAttribute.Rating), o => o.operation == SAOperation.Contains);
		}
	}
}
