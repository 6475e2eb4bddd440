/*
 * Immutable record with no data, so all its instances compare equal.
 */
namespace Calretec.BusinessLogic;

public record TrashCanEmpty();
