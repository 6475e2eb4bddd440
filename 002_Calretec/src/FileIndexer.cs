/*
 * Binds an indexer to one import job state, held directly and wrapped in a service context holder,
 * alongside a class-wide throttle and name set.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed partial class FileIndexer
{
	private readonly ImportJobState jobState;
	private readonly ServiceContextHolder context;

	public FileIndexer(ImportJobState jobState)
	{
		this.jobState = jobState;
		context = new ServiceContextHolder(jobState);
	}

	/// <summary>
	/// Static, so the limit of eight concurrent holders spans every FileIndexer instance.
	/// </summary>
	private static readonly SemaphoreSlim scanThrottle = new SemaphoreSlim(8, 8);
	/// <summary>
	/// Membership tests ignore case, using ordinal comparison.
	/// </summary>
	private static readonly HashSet<string> knownNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "", "", "", "", "", "", "", "", "" };
}
