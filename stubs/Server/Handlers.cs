// Stand-in backend server replacement: one handler per service name that the app's delegates call
// (SecurityDelegate, ReportDelegate, MessageDelegate), each working on the server's own data.
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace Stubs.Server
{
	public class Handlers
	{
		readonly Store _store;
		ServerData D => _store.Data;
		public readonly Dictionary<string, Func<string, object>> Services;

		public Handlers(Store store)
		{
			_store = store;
			Services = new Dictionary<string, Func<string, object>>(StringComparer.OrdinalIgnoreCase)
			{
				["User.Login"] = Login, ["User.Settings"] = Settings, ["User.List"] = UserList,
				["User.ForgotPassword"] = ForgotPassword, ["User.GetRequiredAppVer"] = b => new { Version = D.RequiredVersion, Status = ResultStatus.OK },
				["Report.GetTemplates"] = GetTemplates, ["Report.Detail"] = ReportDetail, ["Report.Update"] = ReportUpdate,
				["Report.List"] = ReportList, ["Report.SendMessage"] = SendMessage,
				["Message.Update"] = MessageUpdate, ["Message.List"] = MessageList, ["Message.Detail"] = MessageDetail, ["Message.Delete"] = MessageDelete,
			};
		}

		static T Read<T>(string body) => string.IsNullOrWhiteSpace(body) ? default : JsonConvert.DeserializeObject<T>(body, Store.Json);

		// As the app's CryptoProvider: SHA-512 of the UTF-8 bytes, two lowercase hex digits per byte.
		public static string Hash(string s) => Convert.ToHexString(SHA512.HashData(Encoding.UTF8.GetBytes(s ?? ""))).ToLowerInvariant();

		object Login(string body)
		{
			var q = Read<LoginDto>(body);
			var u = D.Users.Find(x => string.Equals(x.Username, q?.Username, StringComparison.OrdinalIgnoreCase));
			if (u == null || u.Status == UserStatus.Inactive || Hash(u.Password) != q.PasswordHash)
			{
				return new { Status = ResultStatus.ValidationError };
			}
			// The password goes back only as its hash, which the app's offline login compares.
			return new { Status = ResultStatus.OK, User = _store.Expand(u) };
		}

		object Settings(string body)
		{
			Console.WriteLine("  app version: " + Read<VersionResultDto>(body)?.Version?.Version);
			return new { };
		}

		public class VersionResultDto { public VersionDto Version; }

		object UserList(string body)
		{
			var q = Read<UserListRequest>(body);
			var users = q.Parent == null ? D.Users.Where(u => u.TenantId == q.TenantId) : _store.Below(q.Parent.Id).Where(u => u.TenantId == q.TenantId);
			var list = users.Select(_store.Expand).ToList();
			var roles = D.TemplateRoles.Select(r => new ReportTemplateRoleDto
			{
				Id = r.Id, Template = D.Templates.Find(t => t.Id == r.Template.Id), AuthorRole = _store.FindRole(r.AuthorRole.Id),
				UserRoles = r.UserRoles.Select(x => _store.FindRole(x.Id)).ToList()
			}).Where(r => r.Template.TenantId == q.TenantId && r.Template.Status == TemplateStatus.Active).ToList();
			return new { Users = list, Templates = roles, IsFilterActive = false, Offset = list.Count, Total = list.Count };
		}

		object ForgotPassword(string body)
		{
			var email = Read<UserDto>(body)?.Email?.Trim();
			var u = D.Users.Find(x => !string.IsNullOrEmpty(email) && string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase));
			if (u == null)
			{
				return new { Id = Guid.Empty, IsValid = false };
			}
			Console.WriteLine($"--- e-mail to {u.Email}\nSubject: Reset your LanreRo password\n\nHello {u.Name},\na password reset was requested for your user {u.Username}.\n---");
			return new { Id = u.Id, IsValid = true };
		}

		object GetTemplates(string body)
		{
			var u = Read<UserDto>(body);
			var list = D.Templates.Where(t => t.Status == TemplateStatus.Active && (u == null || t.TenantId == u.TenantId)).OrderBy(t => t.Sorder).ToList();
			return new { Templates = list, Status = ResultStatus.OK, Offset = list.Count, Total = list.Count };
		}

		// A report as the requesting user sees it: only its author may edit or delete it.
		static ReportCompleteDto ForUser(ReportCompleteDto r, Guid? userId)
		{
			var c = Store.Clone(r);
			c.AllowEdit = c.AllowDelete = c.Status != ReportStatus.Deleted && c.Author?.Id == userId;
			return c;
		}

		object ReportDetail(string body)
		{
			var q = Read<ReportDetailRequest>(body);
			var r = D.Reports.Find(x => q.Id != Guid.Empty && x.Id == q.Id);
			if (r != null)
			{
				return ForUser(r, q.User?.Id);
			}
			// The new-report screen sends the template id as report id; editing sends it as CustomTemplate.
			var t = D.Templates.Find(x => x.Id == q.Id) ?? D.Templates.Find(x => x.Id == q.CustomTemplate?.Id);
			if (t == null)
			{
				return null;
			}
			var now = DateTime.UtcNow;
			return new ReportCompleteDto { Template = t, CreatedDate = now, ModifiedDate = now, Author = q.User, Status = ReportStatus.Draft, AllowEdit = true };
		}

		object ReportUpdate(string body)
		{
			var r = Read<ReportCompleteDto>(body);
			if (r?.Template == null)
			{
				return new { Id = Guid.Empty, IsValid = false };
			}
			var old = D.Reports.Find(x => r.Id != Guid.Empty && x.Id == r.Id);
			if (r.Id == Guid.Empty)
			{
				r.Id = Guid.NewGuid();
			}
			if (r.CreatedDate == default)
			{
				r.CreatedDate = old?.CreatedDate ?? DateTime.UtcNow;
			}
			r.ModifiedDate = DateTime.UtcNow;
			Score(r);
			D.Reports.Remove(old);
			D.Reports.Add(r);
			_store.Save();
			return new { Id = r.Id, IsValid = true, Report = ForUser(r, r.Author?.Id) };
		}

		// As the app scores a Report-type template: over the categories of the first Skill group, the
		// selected level's score per skill against the best level's, each category rounded to two decimals.
		static void Score(ReportCompleteDto r)
		{
			var g = r.Template.Groups?.FirstOrDefault(x => x.Type == ReportFieldGroupType.Skill);
			if (r.Template.Type != TemplateType.Report || g == null)
			{
				return;
			}
			float Sum(ReportCategoryDto c, Func<ReportSkillDto, float> f) { float s = 0; c.Skills.ForEach(k => s += f(k)); return (float)Math.Round(s, 2); }
			r.Score = g.Categories.Sum(c => Sum(c, k => k.SkillLevels.FirstOrDefault(l => l.Selected)?.LevelScore() ?? 0));
			r.MaxScore = g.Categories.Sum(c => Sum(c, k => k.SkillLevels.Max(l => l.LevelScore())));
		}

		object ReportList(string body)
		{
			var q = Read<ReportSearchDto>(body) ?? new ReportSearchDto();
			// The author's own reports and those by or about the users below the author.
			var ids = q.Author == null ? null : _store.Below(q.Author.Id).Select(u => u.Id).Append(q.Author.Id).ToHashSet();
			var reports = D.Reports.Where(r => ids == null || ids.Contains(r.Author?.Id ?? Guid.Empty) || ids.Contains(r.User?.Id ?? Guid.Empty));
			// Syncing takes every change since the date (deletions too); the list takes one day's reports.
			reports = q.IsSync ? reports.Where(r => q.CreatedDate == null || r.ModifiedDate >= q.CreatedDate)
				: reports.Where(r => r.Status != ReportStatus.Deleted && (q.CreatedDate == null || r.CreatedDate.Date == q.CreatedDate.Value.Date));
			var list = reports.OrderByDescending(r => r.CreatedDate).Select(r => ForUser(r, q.Author?.Id)).ToList();
			return new { Reports = list, IsFilterActive = false, Offset = list.Count, Total = list.Count };
		}

		object SendMessage(string body)
		{
			var q = Read<SendMessageRequest>(body);
			if (q == null || !Regex.IsMatch(q.Phonenumber ?? "", @"^\d{10}$") || !Regex.IsMatch(q.Otp ?? "", @"^\d{6}$"))
			{
				return new { Status = ResultStatus.Error };
			}
			// A number already verified in a stored report counts as registered.
			var used = D.Reports.Where(r => r.Status != ReportStatus.Deleted).SelectMany(r => r.Template.Groups).SelectMany(g => g.Fields)
				.Any(f => f.Type == ReportFieldType.Otp && (f.Value ?? "").StartsWith(q.Phonenumber + "|||"));
			if (used)
			{
				return new { Status = ResultStatus.ValidationError };
			}
			Console.WriteLine($"--- SMS to {q.Phonenumber}\nThank you for registering with us. Your One Time Password is :- {q.Otp}\n---");
			return new { Status = ResultStatus.OK };
		}

		object MessageUpdate(string body)
		{
			var m = Read<MessageDto>(body);
			var old = D.Messages.Find(x => m.Id != Guid.Empty && x.Id == m.Id);
			if (m.Id == Guid.Empty)
			{
				m.Id = Guid.NewGuid();
			}
			if (m.CreatedDate == default)
			{
				m.CreatedDate = old?.CreatedDate ?? DateTime.UtcNow;
			}
			m.ModifiedDate = DateTime.UtcNow;
			D.Messages.Remove(old);
			D.Messages.Add(m);
			_store.Save();
			return new { Id = m.Id, IsValid = true, Message = m };
		}

		object MessageList(string body)
		{
			var q = Read<MessageListRequest>(body) ?? new MessageListRequest();
			var all = D.Messages.Where(m => m.Status != MessageStatus.Removed && (q.From == null || m.ModifiedDate >= q.From)).OrderByDescending(m => m.CreatedDate).ToList();
			var page = all.Skip(q.Offset).Take(q.Count > 0 ? q.Count : all.Count).ToList();
			return new { Messages = page, IsFilterActive = false, Offset = q.Offset + page.Count, Total = all.Count };
		}

		object MessageDetail(string body) => D.Messages.Find(m => m.Id == Read<IdRequest>(body)?.Id);

		object MessageDelete(string body)
		{
			var m = D.Messages.Find(x => x.Id == Read<IdRequest>(body)?.Id && x.Status != MessageStatus.Removed);
			if (m != null)
			{
				m.Status = MessageStatus.Removed;
				m.ModifiedDate = DateTime.UtcNow;
				_store.Save();
			}
			return new { Id = m?.Id ?? Guid.Empty, IsValid = m != null };
		}
	}
}
