/*
 * An exception type with no members beyond the base exception.
 */
using System;

namespace LanreRo.Core.Cache.Contract
{
	public class NoConnectionException : Exception
	{

	}
}
