/*
 * Groups a visibility flag with headline, subline and location strings into one immutable value.
 */
namespace Calretec.BusinessLogic;

public record NavigationBarToggleHeadlines(bool visible, string headline, string subline, string location);
