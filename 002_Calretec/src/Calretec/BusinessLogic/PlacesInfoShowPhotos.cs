/*
 * Message record holding a single integer category, compared by value.
 */
using System;

namespace Calretec.BusinessLogic {
	public record PlacesInfoShowPhotos(Int32 category);
}
