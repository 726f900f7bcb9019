/*
 * Data access for stored User rows on top of BaseDao: existence checks, bulk delete, status
 * updates, filtered lookup and a two-level parent/child listing. Each method wraps its work in its
 * own DBTransactionScope and marks it complete before returning. SecurityService calls these
 * methods from inside its own scopes.
 */
using LanreRo.Core.Security.Contract.Dto;
using LanreRo.Core.Security.Dao.Contract;
using LanreRo.Core.Security.Dao.Contract.DataObject;
using System;
using System.Collections.Generic;
using System.Linq;
using Calnetro.Core.CommonBusiness.Dao;
using Calnetro.Core.Core.Cross.Db;

namespace LanreRo.Core.Security.Dao
{
    public class UserDao : BaseDao<User>, IUserDao
    {

        /// <summary>
        /// The entity counts as transient when Find returns no row for its Id, so a user that is
        /// already saved reports false.
        /// </summary>
        public override bool IsTransient(User entity)
        {
            using (DBTransactionScope scope = new DBTransactionScope())
            {
                User user = this.GetConnection().Find<User>(entity.Id);
                scope.Complete();
                return object.Equals(user, null);
            }
        }

        public virtual void Delete()
        {
            using (DBTransactionScope scope = new DBTransactionScope())
            {
                // Removes every User row, not just the rows of one tenant or parent.
                GetConnection().DeleteAll<User>();
                scope.Complete();
            }
        }

        public virtual bool UpdateStatus(string id, int state)
        {

            using (DBTransactionScope scope = new DBTransactionScope())
            {
                // Execute returns the affected row count, so true means at least one row with that
                // Id received the new Status and false means no row matched.
                var changed = GetConnection().Execute("update USER set Status = ? where Id = ?", state, id) > 0;
                scope.Complete();
                return changed;
            }
        }

        /// <summary>
        /// Each supplied filter narrows the query further, so the filters combine with AND. A null
        /// or empty Guid and null or empty strings add no filter, and a call with none of them
        /// returns every user.
        /// </summary>
        public List<User> Search(Guid? uid, string email, string username)
        {
            using (DBTransactionScope scope = new DBTransactionScope())
            {
                var query = GetConnection().Table<User>();
                if (uid != null && uid != Guid.Empty)
                {
                    var suid = uid.Value.ToString();
                    query = query.Where(x => x.Id == suid);
                }
                if (!String.IsNullOrEmpty(email))
                {
                    query = query.Where(x => x.Email.ToLower() == email.ToLower());
                }
                if (!String.IsNullOrEmpty(username))
                {
                    query = query.Where(x => x.Username.ToLower() == username.ToLower());
                }
                scope.Complete();
                return query.ToList();
            }
        }

        /// <summary>
        /// Returns the parent's direct children and their children, two levels only, from a full
        /// table load that is filtered in memory.
        /// </summary>
        public List<User> SearchUsers(Guid tenantId, UserDto parent)
        {
            using (DBTransactionScope scope = new DBTransactionScope())
            {
                List<User> dbUsers = GetConnection().Table<User>().ToList();
                // ParentId holds the Guid in string form, so the parent's Id is converted the same
                // way before comparing.
                List<User> children = dbUsers.Where(x => x.ParentId == parent.Id.ToString()).ToList();
                List<User> users = new List<User>();
                foreach (User child in children)
                {
                    users.Add(child);
                    foreach (User grandchild in dbUsers.Where(x => x.ParentId == child.Id).ToList())
                    {
                        users.Add(grandchild);
                    }
                }
                // Example: children B and A, where A has the child A1, are collected as B, A, A1
                // and come out as A, A1, B after ordering by Name.
                users = users.OrderBy(x => x.Name).ToList();
                scope.Complete();
                return users;
            }
        }
    }
}
