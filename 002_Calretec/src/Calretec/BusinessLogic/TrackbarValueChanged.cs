/*
 * Immutable record carrying one integer value; equal values give equal instances.
 */
namespace Calretec.BusinessLogic;

public record TrackbarValueChanged(int value);
