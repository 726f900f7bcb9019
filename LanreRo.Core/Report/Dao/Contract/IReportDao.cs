/*
 * Report data access that adds a status update by id, a full search, and lookups by integer status
 * and by string state.
 */
using System.Collections.Generic;
using Calnetro.Core.Core.Dao;
using LanreRo.Core.Report.Dao.Contract.DataObject;

namespace LanreRo.Core.Report.Dao.Contract
{
    public interface IReportDao : IDao<DataObject.Report>
    {
        bool UpdateStatus(string id, int state);
        IList<DataObject.Report> Search();
        IList<DataObject.Report> ListOrdersByStatus(int state);
        IList<DataObject.Report> ListOrdersByState(string state);
    }
}
