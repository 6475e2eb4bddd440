/*
 * Static state for a face recognition run: a scheduler, progress counters and a completion
 * handler.
 */
using System;
using System.Collections.Generic;
using Calretec.BusinessLogic.FaceEngine;

internal static class FaceRecognitionState {
	private static FacesScheduler scheduler;
	private static int processedCount;
	private static int totalCount;
	public static EventHandler Completed;
	private static int pendingCount = 0;
	/// <summary>
	/// A HashSet, so each date is kept at most once.
	/// </summary>
	private static readonly HashSet<DateTime> processedDates = new HashSet<DateTime>();
}
