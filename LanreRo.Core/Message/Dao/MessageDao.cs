/*
 * SQLite data access for MESSAGE rows built on BaseDao. Its methods run their queries on
 * GetConnection() inside a DBTransactionScope using block, so the scope is disposed even when a
 * query throws.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using LanreRo.Core.Message.Dao.Contract;
using LanreRo.Core.Message.Dao.Contract.DataObject;
using Calnetro.Core.Core.Cross.Db;
using Calnetro.Core.CommonBusiness.Dao;
using System.Linq;
using SQLite;

namespace LanreRo.Core.Message.Dao
{
    public class MessageDao : BaseDao<Contract.DataObject.Message>, IMessageDao
    {
        public override bool IsTransient(Contract.DataObject.Message entity)
        {
            using (var scope = new DBTransactionScope())
            {
                // Find returns null when no row has this Id, and a missing row makes the entity
                // transient.
                var persistent = GetConnection().Find<Contract.DataObject.Message>(entity.Id);
                scope.Complete();

                return Equals(persistent, null);
            }
        }

        public virtual void Delete()
        {
            using (var scope = new DBTransactionScope())
            {
                // Removes every row in the table, not only a single message.
                GetConnection().DeleteAll<Contract.DataObject.Message>();
                scope.Complete();
            }
        }

        public virtual bool UpdateStatus(string id, int state)
        {
            using (var scope = new DBTransactionScope())
            {
                // Execute returns the number of affected rows, so false means no row had that Id.
                var changed = GetConnection().Execute("update MESSAGE set Status = ? where Id = ?", state, id ) > 0;
                scope.Complete();
                return changed;
            }
        }

        public IList<Contract.DataObject.Message> Search()
        {
            using (var scope = new DBTransactionScope())
            {

                // Table<T>() only builds a deferred query. The rows are read at ToList, which runs
                // after Complete but still inside the scope.
                var query = GetConnection().Table<Contract.DataObject.Message>();

                scope.Complete();

                return query.ToList();
            }
        }

        public virtual IList<Contract.DataObject.Message> ListOrdersByStatus(int state)
        {
            using (new DBTransactionScope())
            {
                // The status filter runs in the query, and ToList reads the rows before the scope
                // is disposed.
                return GetConnection().Table<Contract.DataObject.Message>().Where(x => x.Status == state).ToList();
            }
        }
    }
}
