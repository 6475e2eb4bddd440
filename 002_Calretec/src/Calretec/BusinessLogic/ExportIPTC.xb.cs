/*
 * Declares a single record type that wraps one ThumbInfo value.
 */
using uPhoto.Controls;

namespace Calretec.BusinessLogic;

public record FilmstripImageTapped(ThumbInfo thumb);
