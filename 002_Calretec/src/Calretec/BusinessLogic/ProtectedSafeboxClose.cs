/*
 * Memberless record; all instances compare equal, so only its type carries meaning.
 */
namespace Calretec.BusinessLogic {
	public record ProtectedSafeboxClose;
}
