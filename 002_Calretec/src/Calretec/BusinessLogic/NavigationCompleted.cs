/*
 * Has no members, so every instance equals every other and only the type itself carries meaning.
 */
namespace Calretec.BusinessLogic;

public record NavigationCompleted;
