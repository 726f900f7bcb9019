/*
 * Asynchronous message operations: getting and saving a filter, paged listing, detail lookup,
 * update and delete.
 */
using System;
using System.Threading.Tasks;
using LanreRo.Core.Message.Contract.Dto;

namespace LanreRo.Core.Message.Contract
{
    public interface IMessageDelegate
    {
        Task<MessageFilterDto> GetFilter();
        Task<bool> SetFilter(MessageFilterDto filter);
        /// <summary>
        /// Defaults are no start date, isSync false, useFilter true, offset 0 and a count of 12.
        /// </summary>
        Task<MessageSearchResultDto> List(DateTime? from = null, bool isSync = false, bool useFilter = true, int offset = 0, int count = 12);
        Task<MessageDto> Detail(Guid? id = null);
        Task<MessageActionResultDto> Update(MessageDto message);
        Task<Calnetro.Core.Core.Dto.ActionResultDto> Delete(Guid id);
    }
}
