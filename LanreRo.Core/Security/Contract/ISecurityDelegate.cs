/*
 * Asynchronous security operations: login, listing a tenant's users optionally under a parent,
 * loading settings for an app version, a forgot-password request by email, and fetching the
 * required app version. IsUserInRole is synchronous.
 */
using System;
using System.Threading.Tasks;
using LanreRo.Core.Security.Contract.Dto;

namespace LanreRo.Core.Security.Contract
{
	public interface ISecurityDelegate
	{
        Task<LoginResultDto> Login(string userName, string password);
        Task<UserSearchResultDto> UserList(Guid TenantId, UserDto parent = null);
        Task<GeneralSettingsDto> GetSettings(VersionResultDto version);
        bool IsUserInRole(string roleName);
        Task<Calnetro.Core.Core.Dto.ActionResultDto> ForgotPassword(string email);
        Task<VersionResultDto> GetRequiredAppVer();
	}
}
