/*
 * Generic sqlite-net access for one entity type. Each public call wraps its work in a
 * DBTransactionScope, so it shares the connection of a scope the caller already opened, or opens
 * and closes its own when there is none. IsTransient, supplied by subclasses, decides whether Save
 * inserts or updates.
 */
using System.Collections.Generic;
using System.Linq;
using Calnetro.Core.Core.Cross.Db;
using Calnetro.Core.Core.Dao;
using SQLite;

namespace Calnetro.Core.CommonBusiness.Dao
{
    /// <summary>
    /// sqlite-net access for one entity type. Every call joins the caller's DBTransactionScope or
    /// opens its own; Save inserts or updates as IsTransient decides.
    /// </summary>
    public abstract class BaseDao<T> : IDao<T> where T : class, new()
    {
        /// <summary>
        /// True makes Save insert the entity, and false makes it update the existing row.
        /// </summary>
        public abstract bool IsTransient(T entity);

        protected SQLiteConnection GetConnection()
        {
            // Current is null outside any scope, so calling this without one fails on the null
            // reference.
            return DBTransactionScope.Current.GetOpenConnection();
        }

        public void Delete(object id)
        {
            using (new DBTransactionScope())
            {
                GetConnection().Delete<T>(id);
            }
        }

        public virtual void Delete()
        {
            using (new DBTransactionScope())
            {
                GetConnection().DeleteAll<T>();
            }
        }

        public void Delete(T entity)
        {
            using (new DBTransactionScope())
            {
                GetConnection().Delete(entity);
            }
        }

        public T Find(object id)
        {
            using (new DBTransactionScope())
            {
                return GetConnection().Find<T>(id);
            }
        }

        public IList<T> List(bool flagfilter = true)
        {
            using (new DBTransactionScope())
            {
                // ToList runs the query before the scope is disposed, because an outermost scope
                // closes the connection on Dispose.
                return GetConnection().Table<T>().ToList();
            }
        }

        public T Save(T entity)
        {
            using (new DBTransactionScope())
            {
                // The check runs inside the same scope, so it uses the same connection as the
                // write that follows.
                if (IsTransient(entity))
                {
                    GetConnection().Insert(entity);
                }
                else
                {
                    GetConnection().Update(entity);
                }
            }
            return entity;
        }
    }
}
