/*
 * Two-state flag recording whether a locally stored item has been synchronized or not.
 */
using Calnetro.Core.CommonBusiness.Dto;
using Calnetro.Core.Core.Dto;

namespace LanreRo.Core.Cache.Contract.Dto
{
	public enum SynchronizationStatus
	{
		Synchronized,
		NotSynchronized
	}
}
