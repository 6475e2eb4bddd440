/*
 * Immutable record carrying a single ZoomCommand value, compared by value.
 */
namespace Calretec.BusinessLogic;

public record Zoom(uPhoto.Controls.ZoomCommand zoom);
