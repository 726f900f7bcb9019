/*
 * A member-less exception; the synchronization steps rethrow it instead of recording an error.
 */
using System;

namespace LanreRo.Core.Cache.Contract
{
	public class SyncCancelException : Exception
	{

	}
}
