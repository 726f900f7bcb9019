/*
 * Keeps the local cache in step with the server. Synchronize fetches settings and the user list,
 * then templates, then reports, all inside one network scope. Each step catches its own failures
 * and turns them into error entries in the returned list. SyncCancelException is the exception: it
 * propagates up to Synchronize. Every run is recorded under "lastsync", and it is also recorded
 * under "lastsyncsuccess" only when no error entries were collected. That success timestamp sets
 * the starting point for the next incremental fetch. Reset clears the cached reports and security
 * data along with the stored sync entries.
 */
using System;
using LanreRo.Core.Cache.Contract;
using LanreRo.Core.Cache.Contract.Dto;
using LanreRo.Core.Message.Contract;
using LanreRo.Core.Security.Contract;
using LanreRo.Core.Security.Contract.Dto;
using LanreRo.Core.ViewModels.Common;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using Plugin.VersionTracking;
using Calnetro.Core;
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.Core;
using Calnetro.Core.ExceptionHandling;
using Calnetro.Core.Messages;
using Calnetro.Core.Network;
using Calnetro.Core.Session;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace LanreRo.Core.Cache
{
	public class SynchronizationDelegate : BaseDelegate, ISynchronizationDelegate
	{
		private IMessageService MessageService { get; set; }
		private IMessageDelegate MessageDelegate { get; set; }
		private ISecurityService SecurityService { get; set; }
		private ISecurityDelegate SecurityDelegate { get; set; }
		private IReportService ReportService { get; set; }
		private IReportDelegate ReportDelegate { get; set; }
		private IMaintainConfigurationService ConfigurationService { get; set; }
		private IImageHelper ImageHelper { get; set; }

		/// <summary>
		/// Only stores the collaborators; no calls are made until a synchronization method runs.
		/// </summary>
		public SynchronizationDelegate(IMessageDelegate md, IMessageService ms, ISecurityService ss, ISecurityDelegate sd, IReportService rs, IReportDelegate rd, IMaintainConfigurationService mcs, IImageHelper ih)
		{
			MessageDelegate = md;
			MessageService = ms;
			SecurityService = ss;
			SecurityDelegate = sd;
			ReportService = rs;
			ReportDelegate = rd;
			ConfigurationService = mcs;
			ImageHelper = ih;
		}

		/// <summary>
		/// Returns only error entries, so an empty list means every step succeeded.
		/// </summary>
		public async Task<IList<SynchronizationResultDto>> Synchronize()
		{
			List<SynchronizationResultDto> res = new List<SynchronizationResultDto>();

			try
			{
				using (BaseNetworkScopeFactory.Factory.CreateScope(NetworkScopeOption.StoreError))
				{
				    await SecurityDelegate.GetSettings(new VersionResultDto() {
				        Version = new VersionDto() {
				            Version = CrossVersionTracking.Current.CurrentVersion } });
				    await SecurityDelegate.UserList(BaseAppSession.Current.Get<Guid>("CurrentUserTenant"),
				        BaseAppSession.Current.Get<UserDto>("CurrentUser"));
				    // Templates are synchronized before reports. Each call returns an empty list
				    // on success or one error entry on failure.
				    res.AddRange(await DoSynchronizeTemplates());
				    res.AddRange(await DoSynchronizeReports());
				}
				return res;
			}
			catch (Exception ex)
			{
				// A cancellation still becomes an error entry below, so the run is recorded as
				// incomplete, but it skips the general exception handling.
				if (!(ex is SyncCancelException))
				{
					ex.HandleException();
				}

				var syncDto = new SynchronizationResultDto();
				syncDto.Messages.Add(new SynchronizationMessageDto()
				{
					Text = ex.Message,
					Type = SynchronizationMessageDto.Error
				});

				res.Add(syncDto);
				return res;
			}
			finally
			{
				// This runs on success, on failure and on cancellation alike. Because res holds
				// error entries only, a single one leaves "lastsyncsuccess" untouched, and the
				// next run fetches from the older successful date.
				SetLastSyncInfo(new SynchronizationInfoDto()
				{
					Date = DateTime.Now,
					IsCompleted = res.Count == 0
				});
			}
		}

		/// <summary>
		/// Fetches messages changed since the last successful sync, or passes null when none is
		/// recorded, and stores each one locally as synchronized while publishing progress.
		/// </summary>
		protected async Task<IList<SynchronizationResultDto>> DoSynchronizeMessages()
		{
			List<SynchronizationResultDto> res = new List<SynchronizationResultDto>();

			try
			{
				Messenger.Publish(new BackgroundActivityMessage(this)
				{
					IsActive = true,
					Message = "Receiving Message List",
					MessageType = default(MessageType),
				});

				var info = await GetLastSyncInfo(true);
				var lastSync = info == null ? (DateTime?) null : info.Date;
				var response = await MessageDelegate.List(lastSync, true);

				int total = response.Messages.Count;

				for (int i = 0; i < total; i++)
				{   
					Messenger.Publish(new BackgroundActivityMessage(this)
					{
						IsActive = true,
						Message = string.Format("Receiving Message {0} of {1}", i + 1, total),
						MessageType = default(MessageType),
					});

					var messageDto = response.Messages[i];
					MessageService.Store(messageDto, SynchronizationStatus.Synchronized);
				}
			}
			catch (Exception ex)
			{
				// Cancellation must escape so that the caller stops the whole run instead of
				// carrying on.
				if (ex is SyncCancelException)
				{
					throw ex;
				}

				ex.HandleException();

				var syncDto = new SynchronizationResultDto();
				syncDto.Messages.Add(new SynchronizationMessageDto()
				{
					Text = ex.Message,
					Type = SynchronizationMessageDto.Error
				});

				res.Add(syncDto);
			}

			return res;
		}

		/// <summary>
		/// Works in two phases: it first uploads locally queued reports, then downloads the user's
		/// reports changed since the last successful sync. Any failure ends both phases and yields
		/// a single error entry.
		/// </summary>
		protected async Task<IList<SynchronizationResultDto>> DoSynchronizeReports()
		{
			List<SynchronizationResultDto> res = new List<SynchronizationResultDto>();

			try
			{
                // firstly post all unposted reports..
			    var offlineReports = ReportService.GetReportsToBeSynchronized();
			    for (int i = 0; i < offlineReports.Count; i++)
			    {
			        var report = offlineReports[i];
			        // Offline, Update would only save it locally again: it stays queued and this run fails.
			        if (!await GetNetworkStatus(true))
			            throw new System.Net.WebException("No connection to the server.", System.Net.WebExceptionStatus.ConnectFailure);
			        await ReportDelegate.Update(report);
			        // A report is marked synchronized only after its upload returns, so a failed
			        // upload leaves it queued for the next run.
			        ReportService.Store(report, SynchronizationStatus.Synchronized);
			    }
                // now we should fetch all user reports
                Messenger.Publish(new BackgroundActivityMessage(this)
				{
					IsActive = true,
					Message = "Receiving Report List",
					MessageType = MessageType.Fetching,
				});

				// Uses the last fully successful run, not the last attempt, so data missed by a
				// failed run is fetched again.
				var info = await GetLastSyncInfo(true);
                var lastSync = info == null ? (DateTime?)null : info.Date;
                // For example, a last success recorded at 08:00 on the 10th fetches from 08:00 on
                // the 9th.
                if (lastSync != null)
                    lastSync = lastSync.Value.AddDays(-1);  // x dana je bon interval dodatnog vremena za sync, u slucaju mozda rasinhronizacije na serveru i service timezone, da uvijek povuce barem x dana, da ne bi propustili..
                // When no successful sync has been recorded, null is passed in place of a date.
                var repSearch = info != null ? await ReportDelegate.List(lastSync, BaseAppSession.Current.Get<UserDto>("CurrentUser"), true) 
                    : await ReportDelegate.List(null, BaseAppSession.Current.Get<UserDto>("CurrentUser"), true);

                // resave all reports that are fetched with all documents...
			    int total = repSearch.Reports.Count;
			    for (int i = 0; i < total; i++)
			    {
			        var report = repSearch.Reports[i];
			        // Each listed report is fetched again by Id to get its full detail before it
			        // is stored.
			        var detReport = await ReportDelegate.Detail(report.Id);
			        ReportService.Store(detReport, SynchronizationStatus.Synchronized);
			    }
			}
			catch (Exception ex)
			{
                if (ex is SyncCancelException)
                    throw ex;
                // Failures here are tracked through the event handler rather than passed to the
                // exception handling policies.
                CalnetroEventHandler.CurrentHandler.Track(ex);
				var syncDto = new SynchronizationResultDto();
				syncDto.Messages.Add(new SynchronizationMessageDto()
				{
					Text = ex.Message,
					Type = SynchronizationMessageDto.Error
				});
				res.Add(syncDto);
			}

			return res;
		}

		protected async Task<IList<SynchronizationResultDto>> DoSynchronizeTemplates()
		{
			List<SynchronizationResultDto> res = new List<SynchronizationResultDto>();

			try
			{
				Messenger.Publish(new BackgroundActivityMessage(this)
				{
					IsActive = true,
					Message = "Synchronizing Templates",
					MessageType = MessageType.Fetching,
				});
				// The call is awaited only for its effect; its return value is discarded.
				await ReportDelegate.GetTemplates(BaseAppSession.Current.Get<UserDto>("CurrentUser"));
			}
			catch (Exception ex)
			{
                // da nam se ne bi sad prekinuv sync vrtil u pozadiiniiiii.
                if (ex is SyncCancelException)
                    throw ex;
                CalnetroEventHandler.CurrentHandler.Track(ex);
				var syncDto = new SynchronizationResultDto();
				syncDto.Messages.Add(new SynchronizationMessageDto()
				{
					Text = ex.Message,
					Type = SynchronizationMessageDto.Error
				});

				res.Add(syncDto);
			}

			return res;
		}

		/// <summary>
		/// Reads the stored entry on a background task. Passing true selects the last fully
		/// successful run instead of the last attempt. Callers treat a null result as no run
		/// recorded.
		/// </summary>
		public async Task<SynchronizationInfoDto> GetLastSyncInfo(bool successful = false)
		{
			return await Task.Factory.StartNew(() =>
			{
				return !successful
					? ConfigurationService.GetParsedConfig<SynchronizationInfoDto>("lastsync")
					: ConfigurationService.GetParsedConfig<SynchronizationInfoDto>("lastsyncsuccess");
			});
		}

		public void SetLastSyncInfo(SynchronizationInfoDto info)
		{
			ConfigurationService.Store(JsonConvert.SerializeObject(info), "lastsync");
			// Only completed runs advance the success entry, which therefore always holds the
			// latest run without errors.
			if (info.IsCompleted)
			{
				ConfigurationService.Store(JsonConvert.SerializeObject(info), "lastsyncsuccess");
			}
		}

		/// <summary>
		/// Clears the report and security caches, then removes each stored sync and template entry
		/// that is present.
		/// </summary>
		public void Reset()
		{
			//remove sync dates for reset
			var lastSync = ConfigurationService.GetParsedConfig<SynchronizationInfoDto>("lastsync");
			var lastSyncSuccess =
				ConfigurationService.GetParsedConfig<SynchronizationInfoDto>("lastsyncsuccess");
			var template = ConfigurationService.GetParsedConfig<ReportTemplateDto>("template");

			//clear cache
			ReportService.RemoveAll();
			SecurityService.RemoveAll();
			
			if (lastSync != null)
				ConfigService.Remove("lastsync");
			if (lastSyncSuccess != null)
				ConfigService.Remove("lastsyncsuccess");
			if (template != null)
				ConfigService.Remove("template");
		}
	}
}
