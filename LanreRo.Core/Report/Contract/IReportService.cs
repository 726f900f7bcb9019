/*
 * Local store covering reports, templates and template roles. It offers search, lookup by id,
 * storing, listing reports still to synchronize, and removal by id or in full.
 */
using System;
using System.Collections.Generic;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Cache.Contract.Dto;

namespace LanreRo.Core.Report.Contract
{
    public interface IReportService
    {
        List<ReportCompleteDto> Search();
        List<ReportTemplateDto> SearchTemplates();
        List<ReportTemplateRoleDto> SearchTemplateRoles();
        ReportCompleteDto Get(Guid id);
        ReportTemplateDto GetTemplate(Guid id);
        /// <summary>
        /// Store and StoreTemplate default to NotSynchronized unless the caller marks the item
        /// synchronized; StoreTemplateRoles takes no status.
        /// </summary>
        bool Store(ReportCompleteDto message, SynchronizationStatus status = SynchronizationStatus.NotSynchronized);
        bool StoreTemplate(ReportTemplateDto message, SynchronizationStatus status = SynchronizationStatus.NotSynchronized);
        bool StoreTemplateRoles(ReportTemplateRoleDto dto);
        IList<ReportCompleteDto> GetReportsToBeSynchronized();
        bool Remove(Guid id);
        bool RemoveAll();
    }
}
