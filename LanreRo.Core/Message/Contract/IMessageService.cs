/*
 * Local message store offering search, lookup by id, storing with a synchronization state, listing
 * messages still to synchronize, and removal by id.
 */
using System;
using System.Collections.Generic;
using LanreRo.Core.Message.Contract.Dto;
using LanreRo.Core.Cache.Contract.Dto;

namespace LanreRo.Core.Message.Contract
{
    public interface IMessageService
    {
        List<MessageDto> Search();
        MessageDto Get(Guid id);
        /// <summary>
        /// The status defaults to NotSynchronized unless the caller marks the message synchronized.
        /// </summary>
        bool Store(MessageDto message, SynchronizationStatus status = SynchronizationStatus.NotSynchronized);
        IList<MessageDto> GetMessagesToBeSynchronized();
        bool Remove(Guid id);
    }
}
