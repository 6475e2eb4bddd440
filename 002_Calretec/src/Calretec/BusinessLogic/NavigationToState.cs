using uCoreServices;

namespace Calretec.BusinessLogic;

/// <summary>
/// Equality depends on how uState defines its own equality.
/// </summary>
public partial record NavigationToState(uState state);
