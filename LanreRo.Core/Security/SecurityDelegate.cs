/*
 * Runs client-side security operations, choosing between local storage and a JSON server API.
 * Login checks a locally cached user first and calls the server's User.Login only when that user
 * or a completed last sync is missing and the network is up. Settings and user lists go to the
 * server when GetNetworkStatus reports a connection and are read locally otherwise. Remote results
 * are written back through SecurityService, ReportService and the configuration store so that
 * later offline calls can read them. A non-OK HTTP status from the server is raised as a
 * JsonClientException carrying the response text.
 */
using LanreRo.Core.Cache.Contract.Dto;
using LanreRo.Core.Report.Contract;
using LanreRo.Core.Report.Contract.Dto;
using LanreRo.Core.Security.Contract;
using LanreRo.Core.Security.Contract.Dto;
using LanreRo.Core.Security.Dao.Contract;
using LanreRo.Core.Security.Dao.Contract.DataObject;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calnetro.Core.CommonBusiness.Contract;
using Calnetro.Core.Core;
using Calnetro.Core.Core.Dto;
using Calnetro.Core.EnumerationTables;
using Calnetro.Core.Network;
using Calnetro.Core.Security;

namespace LanreRo.Core.Security
{
    public class SecurityDelegate : BaseDelegate, ISecurityDelegate
    {
        /// <summary>
        /// Resolved on every access rather than held in a field.
        /// </summary>
        public ISecurityService SecurityService
        {
            get { return Resolver.CurrentResolver.Resolve<ISecurityService>(); }
        }

        public IReportService ReportService
        {
            get { return Resolver.CurrentResolver.Resolve<IReportService>(); }
        }

        private IMaintainConfigurationService ConfigurationService
        {
            get { return Resolver.CurrentResolver.Resolve<IMaintainConfigurationService>(); }
        }

        public SecurityDelegate() : base()
        {
        }

        /// <summary>
        /// Always starts with the local check; DoLocallyLogin decides whether the server is
        /// contacted.
        /// </summary>
        public async Task<LoginResultDto> Login(string userName, string password)
        {
            return await DoLocallyLogin(userName, password);
        }

        private async Task<LoginResultDto> DoRemotelyLogin(string userName, string password)
        {
            ICryptoProvider cryptoProvider = Resolver.CurrentResolver.Resolve<ICryptoProvider>();
            // Only the hash produced by ICryptoProvider is sent, under PasswordHash.
            LoginDto data = new LoginDto { Username = userName, PasswordHash = cryptoProvider.ComputeHash(password) };
            Result<LoginResultDto> res = await JsonClient.RequestAsync<LoginResultDto>(data, "User.Login", Method.POST);
            if (res.HttpStatusCode == ActionResultCode.OK)
            {
                // A successful remote login caches the user as NotSynchronized, so GetUser can
                // find it during later local logins.
                if (res.Data.Status == ResultStatus.OK)
                {
                    SecurityService.StoreUser(res.Data.User, SynchronizationStatus.NotSynchronized);
                }
                return res.Data;
            }
            // Reached for any HTTP status other than OK. An OK HTTP reply whose Status reports
            // failure is returned, not thrown.
            throw new JsonClientException(res.TextData, res.HttpStatusCode);
        }

        private async Task<LoginResultDto> DoLocallyLogin(string userName, string password)
        {
            return await Task.Run(async () =>
            {
                LoginResultDto result = new LoginResultDto();
                // The "lastsyncsuccess" entry must exist and be completed before a cached user is
                // used for an offline password check.
                SynchronizationInfoDto syncInfo = this.ConfigurationService.GetParsedConfig<SynchronizationInfoDto>("lastsyncsuccess");
                UserDto userDto = this.SecurityService.GetUser(null, userName);
                // All three must hold: a cached user was found, its Permissions are set, and the
                // sync info is completed. Otherwise the call falls through to the server.
                if (userDto != null && userDto.Permissions != null && syncInfo != null &&
                    syncInfo.IsCompleted)
                {
                    // The stored Password is compared with the hash of the typed password, so
                    // stored passwords must be in the same form that ComputeHash produces.
                    if (userDto.Password == Resolver.CurrentResolver.Resolve<ICryptoProvider>().ComputeHash(password))
                    {
                        result.Status = ResultStatus.OK;
                        result.User = userDto;
                    }
                    else
                    {
                        // A wrong password against a valid cache is reported as ValidationError
                        // without trying the server.
                        result.Status = ResultStatus.ValidationError;
                    }
                }
                else
                {
                    // A fresh network scope is created only around the remote attempt and is
                    // disposed when that attempt ends.
                    using (BaseNetworkScopeFactory.Factory.CreateScope(NetworkScopeOption.RequiresNew))
                    {
                        // With no network, result stays the newly created LoginResultDto with its
                        // default Status and no User.
                        if (await this.GetNetworkStatus())
                        {
                            result = await this.DoRemotelyLogin(userName, password);
                        }
                    }
                }

                return result;
            });

        }

        /// <summary>
        /// The network check picks the source. A remote fetch also refreshes the local copy, while
        /// offline calls read the last stored "settings".
        /// </summary>
        public async Task<GeneralSettingsDto> GetSettings(VersionResultDto version)
        {
            if (await GetNetworkStatus())
            {
                return await DoRemotelyGetSettings(version);
            }
            else
            {
                return await DoLocallyGetSettings(version);
            }
        }

        private async Task<GeneralSettingsDto> DoRemotelyGetSettings(VersionResultDto version)
        {
            Result<GeneralSettingsDto> res = await JsonClient.RequestAsync<GeneralSettingsDto>(version, "User.Settings", Method.POST);
            if (res.HttpStatusCode == ActionResultCode.OK)
            {
                // Settings are persisted as JSON under "settings", the same key that
                // DoLocallyGetSettings reads.
                bool success = ConfigurationService.Store(JObject.FromObject(res.Data), "settings");
                if (success)
                {
                    // Cached enumeration tables are cleared only after the store succeeded. A
                    // failed store throws instead and leaves that cache as it was.
                    Resolver.CurrentResolver.Resolve<IEnumerationTableCache>().Clear();
                    return res.Data;
                }
                else
                {
                    throw new Exception("Error while saving settings.");
                }
            }

            throw new JsonClientException(res.TextData, res.HttpStatusCode);
        }

        private async Task<GeneralSettingsDto> DoLocallyGetSettings(VersionResultDto version)
        {
            return await Task.Factory.StartNew<GeneralSettingsDto>(() =>
            {
                return ConfigurationService.GetParsedConfig<GeneralSettingsDto>("settings");
            });
        }


        public async Task<UserSearchResultDto> UserList(Guid tenantId, UserDto parent = null)
        {
            if (await GetNetworkStatus())
            {
                return await DoRemotelyUserList(tenantId, parent);
            }
            else
            {
                return await DoLocallyUserList(tenantId, parent);
            }
        }

        private async Task<UserSearchResultDto> DoLocallyUserList(Guid tenantId, UserDto parent)
        {
            // Builds the result from the local user hierarchy and the stored template roles.
            return await Task.Run<UserSearchResultDto>(() =>
                {
                    return new UserSearchResultDto()
                    {
                        Users = SecurityService.Search(tenantId, parent),
                        Templates = this.ReportService.SearchTemplateRoles()
                    };
                });
        }

        private async Task<UserSearchResultDto> DoRemotelyUserList(Guid tenantId, UserDto parent)
        {
            var values = new
            {
                tenantId = tenantId,
                parent = parent,
            };
            Result<UserSearchResultDto> res = await JsonClient.RequestAsync<UserSearchResultDto>(values, "User.List", Method.POST);
            if (res.HttpStatusCode == ActionResultCode.OK)
            {
                // Any exception while caching users or template roles is discarded, so the server
                // data is still returned even if storing stops part way.
                try
                {
                    foreach (UserDto dto in res.Data.Users)
                    {
                        // Users coming from the server are stored as Synchronized, unlike users
                        // cached by a remote login.
                        this.SecurityService.StoreUser(dto, SynchronizationStatus.Synchronized);
                    }
                    foreach (ReportTemplateRoleDto dto in res.Data.Templates)
                    {
                        this.ReportService.StoreTemplateRoles(dto);
                    }
                }
                catch (Exception)
                {
                }
                return res.Data;
            }

            throw new JsonClientException(res.TextData, res.HttpStatusCode);
        }

        public async Task<ActionResultDto> ForgotPassword(string email)
        {
            UserDto dto = new UserDto()
            {
                Email = email
            };
            // Sends only the email, and this call has no offline path.
            Result<ActionResultDto> res = await JsonClient.RequestAsync<ActionResultDto>(dto, "User.ForgotPassword", Method.POST);
            if (res.HttpStatusCode == ActionResultCode.OK)
            {
                return res.Data;
            }
            throw new JsonClientException(res.TextData, res.HttpStatusCode);
        }

        /// <summary>
        /// Whether the signed-in user's role has this name.
        /// </summary>
        public bool IsUserInRole(string roleName)
        {
            // Reads the signed-in user from the app session under "CurrentUser"; when there is
            // none, the answer is false.
            var user = Calnetro.Core.Session.BaseAppSession.Current.Get<UserDto>("CurrentUser");
            // The comparison is exact and case-sensitive against the string form of Role.
            return user != null && user.Role.ToString() == roleName;
        }

        public async Task<VersionResultDto> GetRequiredAppVer()
        {
            // Posts no request body.
            Result<VersionResultDto> res = await JsonClient.RequestAsync<VersionResultDto>(null, "User.GetRequiredAppVer", Method.POST);
            if (res.HttpStatusCode == ActionResultCode.OK)
            {
                return res.Data;
            }
            throw new JsonClientException(res.TextData, res.HttpStatusCode);
        }

    }
}
