/*
 * Template role data access that adds only a full search to the generic DAO.
 */
using System.Collections.Generic;
using LanreRo.Core.Report.Dao.Contract.DataObject;
using Calnetro.Core.Core.Dao;

namespace LanreRo.Core.Report.Dao.Contract
{
    public interface ITemplateRoleDao : IDao<TemplateRole>
    {
        IList<TemplateRole> Search();
    }
}
