// Stand-in backend server replacement: its data (users, roles, templates, reports, messages), loaded
// from data.json at start and kept in memory; written back only to the file given with --data.
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stubs.Server
{
	public class Store
	{
		// Dates are read in the client's JSON forms (ISO with Z, offset or none) and kept as UTC.
		public static readonly JsonSerializerSettings Json = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Utc };

		public ServerData Data;
		readonly string _savePath;

		public Store(string defaultPath, string savePath, string baseUrl)
		{
			_savePath = savePath;
			var path = savePath != null && File.Exists(savePath) ? savePath : defaultPath;
			Data = JsonConvert.DeserializeObject<ServerData>(File.ReadAllText(path), Json);
			foreach (var t in Data.Templates)
			{
				Complete(t, baseUrl);
			}
		}

		// Gives every nested item without an id a stable one derived from the template id, points
		// constraints and categories at their owners and makes relative media urls absolute.
		static void Complete(ReportTemplateDto t, string baseUrl)
		{
			int n = 0;
			Guid Next(Guid id) => id != Guid.Empty ? id : new Guid(MD5.HashData(Encoding.UTF8.GetBytes(t.Id + "/" + n++)));
			foreach (var g in t.Groups)
			{
				g.Id = Next(g.Id);
				foreach (var f in g.Fields)
				{
					f.Id = Next(f.Id);
					f.Constraints.ForEach(c => { c.Id = Next(c.Id); c.ReportField = f.Id; });
					f.Validations.ForEach(v => v.Id = Next(v.Id));
					f.Medias.ForEach(m => { m.Id = Next(m.Id); m.Url = m.Url.StartsWith("/") ? baseUrl + m.Url : m.Url; });
				}
				foreach (var c in g.Categories)
				{
					c.Id = Next(c.Id);
					c.TemplateId = t.Id;
					foreach (var s in c.Skills)
					{
						s.Id = Next(s.Id);
						s.SkillLevels.ForEach(l => { l.Id = Next(l.Id); l.LevelInfo.Id = Next(l.LevelInfo.Id); });
					}
				}
			}
		}

		public void Save()
		{
			if (_savePath != null)
			{
				var settings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Utc, Formatting = Formatting.Indented };
				settings.Converters.Add(new StringEnumConverter());
				File.WriteAllText(_savePath, JsonConvert.SerializeObject(Data, settings));
			}
		}

		public static T Clone<T>(T o) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(o, Json), Json);

		public UserDto FindUser(Guid? id) => Data.Users.Find(u => u.Id == id);

		public RoleDto FindRole(Guid? id) => Data.Roles.Find(r => r.Id == id);

		// The user as the app receives it: password as its hash, parent (without its password or parents), role and permissions filled in.
		public UserDto Expand(UserDto u)
		{
			var c = Clone(u);
			c.Password = Handlers.Hash(u.Password);
			var p = FindUser(u.Parent?.Id);
			c.Parent = p == null ? null : new UserDto { Id = p.Id, Name = p.Name, Email = p.Email, Username = p.Username, TenantId = p.TenantId, Role = p.Role, RoleId = p.RoleId, Status = p.Status };
			c.UserRole = FindRole(u.RoleId);
			return c;
		}

		// Children and grandchildren of a user, as the app's offline user search lists them.
		public List<UserDto> Below(Guid id)
		{
			var children = Data.Users.Where(u => u.Parent?.Id == id).ToList();
			return children.Concat(children.SelectMany(c => Data.Users.Where(u => u.Parent?.Id == c.Id))).ToList();
		}
	}
}
