/*
 * Data access for REPORTTEMPLATE rows that mirrors the report DAO. Methods run inside a
 * DBTransactionScope on the base class connection. They offer an existence check, a status update,
 * full and status-filtered reads, and a delete of every template.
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
    public class ReportTemplateDao : BaseDao<ReportTemplate>, IReportTemplateDao
        {
        /// <summary>
        /// Returns true when no template with this Id is stored yet.
        /// </summary>
        public override bool IsTransient(ReportTemplate entity)
            {
            using (var tr = new DBTransactionScope())
                {
                var template = GetConnection().Find<ReportTemplate>(entity.Id);
                tr.Complete();
                return object.Equals(template, null);
                }
            }

        public bool UpdateStatus(string id, int state)
            {
            using (var tr = new DBTransactionScope())
                {
                // True only if some row with the given Id had its Status set; an unknown Id
                // changes nothing and yields false.
                var changed = GetConnection().Execute("update REPORTTEMPLATE set Status = ? where Id = ?", state, id) > 0;
                tr.Complete();
                return changed;
                }
            }

        public IList<ReportTemplate> Search()
            {
            using (var tr = new DBTransactionScope())
                {
                var result = GetConnection().Table<ReportTemplate>();
                tr.Complete();
                // Loads every template row; the query runs at ToList.
                return result.ToList();
                }
            }

        public IList<ReportTemplate> ListOrdersByStatus(int state)
            {
            using (var tr = new DBTransactionScope())
                {
                var result = GetConnection().Table<ReportTemplate>();
                // Filters on an exact Status match in SQL and returns an empty list when nothing
                // matches.
                return result.Where(x => x.Status == state).ToList();
                }
            }

        public IList<ReportTemplate> ListOrdersByState(string state)
            {
            using (var tr = new DBTransactionScope())
                {
                throw new NotImplementedException();
                }
            }

        public virtual void Delete()
            {
            using (var tr = new DBTransactionScope())
                {
                // Empties the whole REPORTTEMPLATE table.
                GetConnection().DeleteAll<ReportTemplate>();
                tr.Complete();
                }
            }
        }
    }
