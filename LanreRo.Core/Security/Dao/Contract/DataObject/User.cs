/*
 * SQLite row mapping for the USER table in which ids, parent ids and role ids are stored as
 * strings, and status and role are stored as ints.
 */
using System;
using Calnetro.Core.CommonBusiness.Dao.Contract;

namespace LanreRo.Core.Security.Dao.Contract.DataObject
{
	[SQLite.Table("USER")]
    public class User: IDataObject
	{		
		[SQLite.PrimaryKey]		
		[SQLite.Column("Id")]
		public string Id { get; set; }

		[SQLite.Column("Name")]
		public string Name { get; set; }

		[SQLite.Column("Email")]
		public string Email { get; set; }
	
		[SQLite.Column("Username")]
		public string Username { get; set; }

		[SQLite.Column("Password")]
		public string Password { get; set; }

		[SQLite.Column("Status")]
		public int Status { get; set; }

		[SQLite.Column("ParentId")]
		public string ParentId { get; set; }

		[SQLite.Column("Role")]
		public int Role { get; set; }

		[SQLite.Column("RoleId")]
		public string RoleId { get; set; }

		[SQLite.Column("Value")]
		public string Value { get; set; }

		/// <summary>
		/// Excluded from storage by Ignore. The getter parses Id with new Guid(string), which
		/// throws on a null or badly formed Id. The setter writes Guid.ToString(), which gives the
		/// hyphenated 36-character form.
		/// </summary>
		[SQLite.Ignore]
		public Guid ObjectId { get { return new Guid (Id); } set{ Id = value.ToString();}}
	}
}
