/*
 * Carries a filmstrip target thumbnail and whether scrolling to it should animate.
 */
namespace Calretec.BusinessLogic;

public record FilmstripScrollTo(uPhoto.Controls.ThumbInfo target, bool animate);
