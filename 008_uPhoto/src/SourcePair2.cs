/*
 * Immutable holder of a parallel-run flag and two BigNumber values, which the constructor checks.
 */
using System;
using System.Collections.Concurrent;
using System.Linq.Expressions;

internal sealed class SourcePair2
{
	private readonly bool   cannotRunInParallel;
	private readonly BigNumber onProcess;
	private readonly BigNumber onRendered;

	public SourcePair2(bool 			cannotRunInParallel,
																		BigNumber onProcess, 
																 		BigNumber onRendered)
	{
		// Both numbers are required; a null one throws ArgumentNullException naming that
		// parameter.
		if (onProcess == null)
			throw new ArgumentNullException("onProcess");
		if (onRendered == null)
			throw new ArgumentNullException("onRendered");
		
		this.cannotRunInParallel 	= cannotRunInParallel;
		this.onProcess 						= onProcess;
		this.onRendered						= onRendered;
	} 
}
