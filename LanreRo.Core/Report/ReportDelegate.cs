/*
 * Routes each report operation either to a remote JSON endpoint or to the local ReportService
 * store. Every public method first awaits GetNetworkStatus(true): on false it takes the local
 * DoLocally path, otherwise the DoRemotely path, which posts to a "Report.*" endpoint through
 * JsonClient and throws JsonClientException on any non-200 reply. Offline writes are stored as
 * NotSynchronized, and the remote paths update that store as well: a successful draft update
 * removes the local copy, and fetched templates are cached locally for later offline use.
 */
using LanreRo.Core.Cache;
using LanreRo.Core.Cache.Contract.Dto;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Security.Contract.Dto;
using System;
using System.Threading.Tasks;
using Calnetro.Core.Core;
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.Network;
using Calnetro.Core.Session;
using SQLite;
using System.Linq;

namespace LanreRo.Core.Report
{
    public class ReportDelegate: BaseDelegate,IReportDelegate
	{
		public IReportService ReportService { get; set;}

		private IMaintainConfigurationService ConfigurationService { get; set; }

		/// <summary>
		/// Both services are injected here and kept for the life of the delegate; the remote paths
		/// and the local paths share the same ReportService.
		/// </summary>
		public ReportDelegate (IReportService reportService, IMaintainConfigurationService mcs)
		{
			ReportService = reportService;
			ConfigurationService = mcs;
		}

		public async Task<ReportSearchResultDto> List(DateTime? createdDate = null, UserDto author = null, bool isSync = false)
		{
			if(!await GetNetworkStatus(true)) {				
				return await DoLocallyList(createdDate, author); 
			}

			return await DoRemotelyList(createdDate, author, isSync);
		}

		private async Task<ReportSearchResultDto> DoRemotelyList(DateTime? createdDate, UserDto author, bool isSync)
		{
            ReportSearchDto search= new ReportSearchDto
		    {
				IsSync = isSync,
				CreatedDate = createdDate,
				Author = author            
			};
			
			var response = await JsonClient.RequestAsync<ReportSearchResultDto>(search, "Report.List", Method.POST, ContentType.JSON);
			
			// Only status 200 counts as success; any other code raises JsonClientException
			// carrying the raw response text and that code.
			if (response.HttpStatusCode == (int)System.Net.HttpStatusCode.OK)
			{
				return response.Data;
			}

			throw new JsonClientException(response.TextData, response.HttpStatusCode);
		}

		private async Task<ReportSearchResultDto> DoLocallyList(DateTime? createdDate, UserDto author)
		{
			return await Task.Run(() => {
				
				ReportSearchResultDto result = new ReportSearchResultDto {
					Reports = ReportService.Search()
				};

				// Keeps only reports with status Complete created on the same calendar day as
				// createdDate, with the time part ignored, and orders them newest first. For
				// example, createdDate 10:30 matches a report created at 08:00 that day. When
				// createdDate is null the predicate is false for every row, so the list comes back
				// empty.
				result.Reports = result.Reports.Where(x => createdDate.HasValue && ((x.CreatedDate.Date == createdDate.Value.Date) && x.Status == (int)ReportStatus.Complete)).OrderByDescending(x=> x.CreatedDate).ToList();		
				// The whole filtered local list is returned at once, so Offset and Total both
				// equal its count.
				result.Offset = result.Reports.Count;
				result.Total = result.Reports.Count;
				return result;
			});
		}

		public async Task<ReportActionResultDto> Update(ReportCompleteDto report)
		{                                    
			if(!await GetNetworkStatus(true)) { 
				return await DoLocallyUpdate(report);
			}
			
			return await DoRemotelyUpdate(report);
		}

		private async Task<ReportActionResultDto> DoRemotelyUpdate(ReportCompleteDto report)
		{
			var response = await JsonClient.RequestAsync<ReportActionResultDto>(report, "Report.Update", Method.POST, ContentType.JSON);
			
			if (response.HttpStatusCode == (int)System.Net.HttpStatusCode.OK)
			{
				// After the server accepts an update whose status is Draft, the local copy with
				// that Id is removed; a report with any other status keeps its local record.
				if(report.Status == (int)ReportStatus.Draft) {
					ReportService.Remove (report.Id);	
				}

				return response.Data;
			}

			throw new JsonClientException(response.TextData, response.HttpStatusCode);
		}

		private async Task<ReportActionResultDto> DoLocallyUpdate(ReportCompleteDto report)
		{
			// Offline updates go through Save, which recomputes scores and stores the report as
			// NotSynchronized.
			return await Task.Run(async () => {				
				return await Save(report);				
			});
		}

		public async Task<ReportCompleteDto> Detail (Guid id, Guid? selectedTemplateId = null)
		{
			if(!await GetNetworkStatus(true)) {				
				return await DoLocallyDetail (id, selectedTemplateId); 
			}

			return await DoRemotelyDetail(id, selectedTemplateId);
		}

		private async Task<ReportCompleteDto> DoRemotelyDetail (Guid id, Guid? selectedTemplateId = null)
        {									           			    			
			// The request body holds the report Id, the session's "CurrentUser" and a template
			// whose Id is Guid.Empty when no selectedTemplateId is given.
			var response = await JsonClient.RequestAsync<ReportCompleteDto>(new{ Id = id, User = BaseAppSession.Current.Get<UserDto>("CurrentUser"), CustomTemplate = new ReportTemplateDto{ Id = selectedTemplateId.HasValue ? selectedTemplateId.Value : Guid.Empty } }, "Report.Detail", Method.POST, ContentType.JSON);
			
			if (response.HttpStatusCode == (int)System.Net.HttpStatusCode.OK)
			{                
				return response.Data;
			}
			
			throw new JsonClientException(response.TextData, response.HttpStatusCode);                                                                             
		}

		private async Task<ReportCompleteDto> DoLocallyDetail (Guid? id, Guid? selectedTemplateId = null)
		{
			// A real id loads the stored report; a null or empty id builds a new, unsaved report
			// from a template instead.
			if (id.HasValue && id.Value != Guid.Empty)
			{
				return await Task.Factory.StartNew(() =>
				{
					return ReportService.Get(id.Value);
				});
			}

			// In this branch selectedTemplateId must be set, because .Value on a null Guid? throws
			// InvalidOperationException. The new report gets Guid.Empty as its Id and the current
			// UTC time as its creation date.
			return new ReportCompleteDto { Id = Guid.Empty, Template = ReportService.GetTemplate(selectedTemplateId.Value), CreatedDate = DateTime.UtcNow };
		}

		public async Task<ReportTemplateSearchResultDto> GetTemplates(UserDto user){						
			if(!await GetNetworkStatus(true)) {				
				return await DoLocallyGetTemplates(user); 
			}
			
			return await DoRemotelyGetTemplates(user);
		}    

		private async Task<ReportTemplateSearchResultDto>  DoRemotelyGetTemplates(UserDto user)
		{
			var response = await JsonClient.RequestAsync<ReportTemplateSearchResultDto>(user, "Report.GetTemplates", Method.POST, ContentType.JSON);

			if (response.HttpStatusCode == (int)System.Net.HttpStatusCode.OK)
			{
				// Each fetched template is stored locally as NotSynchronized, so
				// DoLocallyGetTemplates can return it through SearchTemplates while offline.
				foreach(ReportTemplateDto template in response.Data.Templates) {
					ReportService.StoreTemplate (template, SynchronizationStatus.NotSynchronized);
				}

				return response.Data;
			}

			throw new JsonClientException(response.TextData, response.HttpStatusCode);
		}

		private async Task<ReportTemplateSearchResultDto> DoLocallyGetTemplates(UserDto user)
		{
			return await Task.Run(() =>
			{
				return new ReportTemplateSearchResultDto() { Templates = ReportService.SearchTemplates() };
			});
		}

		private async Task<ReportActionResultDto> Save(ReportCompleteDto report)
		{
			// For Report-type templates, Score and MaxScore are sums over the categories of the
			// first Skill group. Category scores 3 and 4 with maxima 5 and 5 give Score 7 and
			// MaxScore 10. If no Skill group exists, FirstOrDefault returns null and .Categories
			// throws NullReferenceException.
			if(report.Template.Type == TemplateType.Report){
				report.Score = report.Template.Groups.FirstOrDefault(x => x.Type == ReportFieldGroupType.Skill).Categories.Sum(x => x.Score);
				report.MaxScore = report.Template.Groups.FirstOrDefault(x => x.Type == ReportFieldGroupType.Skill).Categories.Sum(x => x.MaxScore);
			}

			// The Store result decides IsValid; on failure the result carries neither an Id nor
			// the report.
			if(ReportService.Store(report, SynchronizationStatus.NotSynchronized)) {
				return new ReportActionResultDto { Id = report.Id, IsValid = true, Report = report };
			}

			return new ReportActionResultDto { IsValid = false };
		}

		public async Task<SendMessageResultDto> SendMessage (string phonenumber, string otp)

        {                                  
			if(!await GetNetworkStatus(true)) {				
				return await DoLocallySendMessage(phonenumber, otp);
			}

			return await DoRemotelySendMessage(phonenumber, otp);
		}    

		private async Task<SendMessageResultDto>  DoRemotelySendMessage (string phonenumber, string otp)
		{
			// These property names become the JSON field names sent to "Report.SendMessage".
			var values = new { phonenumber = phonenumber, otp = otp};
			
			var response = await JsonClient.RequestAsync<SendMessageResultDto>(values, "Report.SendMessage", Method.POST, ContentType.JSON);
			
			if (response.HttpStatusCode == (int)System.Net.HttpStatusCode.OK)
			{
				return response.Data;
			}
			
			throw new JsonClientException(response.TextData, response.HttpStatusCode);
		}  

		private async Task<SendMessageResultDto>  DoLocallySendMessage(string phonenumber, string otp)
		{
			// Offline, no message is sent, yet ResultStatus.OK is reported.
			return new SendMessageResultDto() { Status = ResultStatus.OK };                                         
		}        
	}
}
