/*
 * Has no members, so every instance compares equal to every other.
 */
namespace Calretec.BusinessLogic;

public record FacesNavigateToUnnamed;
