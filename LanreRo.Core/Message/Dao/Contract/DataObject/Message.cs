/*
 * SQLite row for a message in the MESSAGE table, keyed by a string id, with status held as an
 * integer and content in Value.
 */
using System;
using SQLite;
using Calnetro.Core.CommonBusiness.Dao.Contract;

namespace LanreRo.Core.Message.Dao.Contract.DataObject
{
	[Table("MESSAGE")]
	public class Message : IDataObject
	{
		public Message () {}

		[Column("Id")]
		[PrimaryKey]
		public string Id { get; set; }

		[Column("Status")]
		public int Status { get; set; }

		[Column("Value")]
		public string Value { get; set; }

		[Ignore]
		public Guid ObjectId
		{
			// new Guid throws when Id is null or not in a Guid format.
			get { return new Guid(Id); }
			set { Id = value.ToString(); }
		}
	}
}
