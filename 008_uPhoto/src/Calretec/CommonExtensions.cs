/*
 * Adds a ForEach that runs an action on each item of any non-generic sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace Calretec;
public static class CommonExtensions
{
	public static void ForEach(this IEnumerable items, System.Action<Object> action)
	{
		foreach (object item in items)
		{
			// An exception thrown by the action ends the loop early.
			action(item);
		}
	}
}
