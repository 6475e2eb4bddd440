/*
 * Message carrying a list of thumbnail objects; equality compares list references, not contents.
 */
using System.Collections.Generic;
using uCoreServices.Interfaces;

namespace Calretec.BusinessLogic {
	public record RemoveThumbnails(List<IThumbObject> objects);
}
