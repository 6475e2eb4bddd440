/*
 * Record holding one thumbnail object, compared by value.
 */
using uCoreServices.Interfaces;

namespace Calretec.BusinessLogic;

public record ThumbnailsSetFirstVisibleThumbnail(IThumbObject thumb);
