/*
 * Record holding one Tag string, compared by value.
 */
namespace Calretec.BusinessLogic;

public record ThumbnailsSetFacesViewMode(string Tag);
