/*
 * Local user store offering lookup by id or username, storing with a synchronization state that
 * defaults to NotSynchronized, tenant search under a parent user, and removal of all entries.
 */
using System;
using LanreRo.Core.Security.Dao.Contract.DataObject;
using LanreRo.Core.Security.Contract.Dto;
using System.Collections.Generic;
using LanreRo.Core.Cache.Contract.Dto;

namespace LanreRo.Core.Security.Contract
{
    public interface ISecurityService
    {
        UserDto GetUser(Guid? id = null, string username = null);
        bool StoreUser(UserDto user, SynchronizationStatus status = SynchronizationStatus.NotSynchronized);
        List<UserDto> Search(Guid tenantId, UserDto parent);
        bool RemoveAll();
    }
}
