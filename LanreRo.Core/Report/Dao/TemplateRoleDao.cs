/*
 * Data access for TEMPLATEROLE rows, offering only an existence check, a read of all rows and a
 * delete of all rows, each inside a DBTransactionScope. There is no status filter because the
 * table has no Status column.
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
    public class TemplateRoleDao : BaseDao<TemplateRole>, ITemplateRoleDao
        {
        public override bool IsTransient(TemplateRole entity)
            {
            using (var tr = new DBTransactionScope())
                {
                // A null result from Find means the Id is not stored, so the entity is reported as
                // transient.
                var templateRole = GetConnection().Find<TemplateRole>(entity.Id);
                tr.Complete();
                return object.Equals(templateRole, null);
                }
            }

        public IList<TemplateRole> Search()
            {
            using (var tr = new DBTransactionScope())
                {
                var result = GetConnection().Table<TemplateRole>();
                tr.Complete();
                return result.ToList();
                }
            }

        public virtual void Delete()
            {
            using (var tr = new DBTransactionScope())
                {
                GetConnection().DeleteAll<TemplateRole>();
                tr.Complete();
                }
            }
        }
    }
