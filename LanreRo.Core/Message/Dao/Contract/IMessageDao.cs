/*
 * Message data access that adds a status update by id, a full search and a lookup by integer
 * status to the generic DAO.
 */
using System.Collections.Generic;
using Calnetro.Core.Core.Dao;
using LanreRo.Core.Message.Dao.Contract.DataObject;

namespace LanreRo.Core.Message.Dao.Contract
{
    public interface IMessageDao : IDao<DataObject.Message>
    {
        bool UpdateStatus(string id, int state);
        IList<DataObject.Message> Search();
        IList<DataObject.Message> ListOrdersByStatus(int state);
    }
}
