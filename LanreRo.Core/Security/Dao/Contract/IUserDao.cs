/*
 * User data access that adds a status update, a search by optional id, email and username, and a
 * tenant search under a parent.
 */
using System;
using System.Collections.Generic;
using Calnetro.Core.Core.Dao;
using LanreRo.Core.Security.Dao.Contract.DataObject;
using LanreRo.Core.Security.Contract.Dto;

namespace LanreRo.Core.Security.Dao.Contract
{
	public interface IUserDao : IDao<User>
	{
        bool UpdateStatus(string id, int state);
		List<User> Search(Guid? uid, string email, string username);
        List<User> SearchUsers(Guid tenantId, UserDto parent);
    }
}
