/*
 * Immutable record with one boolean state; equal states give equal instances.
 */
namespace Calretec.BusinessLogic;

public record ToolbarToggleInfopanel(bool state);
