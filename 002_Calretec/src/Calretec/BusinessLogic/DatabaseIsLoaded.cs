/*
 * Positional record with no data; only its type tells receivers anything.
 */
namespace Calretec.BusinessLogic;

public record DatabaseIsLoaded();
