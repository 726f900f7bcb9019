/*
 * Template data access with the same shape as the report DAO: status update, full search, and
 * status or state lookups.
 */
using System.Collections.Generic;
using Calnetro.Core.Core.Dao;
using LanreRo.Core.Report.Dao.Contract.DataObject;

namespace LanreRo.Core.Report.Dao.Contract
{
    public interface IReportTemplateDao : IDao<ReportTemplate>
    {
        bool UpdateStatus(string id, int state);
        IList<ReportTemplate> Search();
        IList<ReportTemplate> ListOrdersByStatus(int state);
        IList<ReportTemplate> ListOrdersByState(string state);
    }
}
