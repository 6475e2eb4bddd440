/*
 * An empty record: all instances compare equal, and its type alone distinguishes it from others.
 */
namespace Calretec.BusinessLogic;

public record NavigationGoBack;
