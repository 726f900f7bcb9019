/*
 * Data access for REPORT rows on top of the shared base DAO. Methods wrap their work on the SQLite
 * connection from GetConnection in a DBTransactionScope. Added here are an existence check, a
 * status update, a read of all rows, a status filter and a delete of every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanreRo.Core.Report.Dao.Contract;
using LanreRo.Core.Report.Dao.Contract.DataObject;
using Calnetro.Core.CommonBusiness.Dao;
using Calnetro.Core.Core.Cross.Db;

namespace LanreRo.Core.Report.Dao
    {
    public class ReportDao : BaseDao<Contract.DataObject.Report>, IReportDao
        {
        /// <summary>
        /// True when no row with the entity's Id exists, because sqlite-net Find returns null for a
        /// missing key.
        /// </summary>
        public override bool IsTransient(Contract.DataObject.Report entity)
            {
            using (var tr = new DBTransactionScope())
                {
                var report = GetConnection().Find<Contract.DataObject.Report>(entity.Id);
                tr.Complete();
                return object.Equals(report, null);
                }
            }

        public virtual void Delete()
            {
            using (var tr = new DBTransactionScope())
                {
                // Removes every report row, not just one; ReportService removes a single row
                // through the Delete(id) overload instead.
                GetConnection().DeleteAll<Contract.DataObject.Report>();
                tr.Complete();
                }
            }


        public virtual bool UpdateStatus(string id, int state)
            {
            using (var tr = new DBTransactionScope())
                {
                // The parameters bind to the ? marks in order, state then id. Execute returns the
                // number of changed rows, so false means no row had that Id.
                var changed = GetConnection().Execute (@"update REPORT set Status = ? where Id = ?", state, id) > 0;
                tr.Complete();
                return changed;
                }
            }

        public IList<Contract.DataObject.Report> Search()
            {
            using (var tr = new DBTransactionScope())
                {
                var result = GetConnection().Table<Contract.DataObject.Report>();
                tr.Complete();
                // Table returns a deferred query; the rows are only read here, at ToList.
                return result.ToList();
                }
            }

        public virtual IList<Contract.DataObject.Report> ListOrdersByStatus(int state)
            {
            using (var tr = new DBTransactionScope())
                {
                var result = GetConnection().Table<Contract.DataObject.Report>();
                // Where is translated into the query's SQL, so only rows whose Status equals state
                // are loaded.
                return result.Where(x => x.Status == state).ToList();
                }
            }

        public virtual IList<Contract.DataObject.Report> ListOrdersByState(string state)
            {
            using (var tr = new DBTransactionScope())
                {
                throw new NotImplementedException();
                }
            }
        }
    }
