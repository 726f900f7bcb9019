/*
 * Asynchronous report operations: listing by creation date and author, loading a report with an
 * optional template, updating, fetching a user's templates, and sending an otp value to a phone
 * number.
 */
using System.Threading.Tasks;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Security.Contract.Dto;
using System;

namespace LanreRo.Core.Report.Contract
{
    public interface IReportDelegate
    {
        Task<ReportSearchResultDto> List(DateTime? createdDate = null, UserDto author = null, bool isSync = false);
        Task<ReportCompleteDto> Detail(Guid id, Guid? selectedTemplateId = null);
        Task<ReportActionResultDto> Update(ReportCompleteDto entry);
        Task<ReportTemplateSearchResultDto> GetTemplates(UserDto user);
        Task<SendMessageResultDto> SendMessage(string phonenumber, string otp);
    }
}
