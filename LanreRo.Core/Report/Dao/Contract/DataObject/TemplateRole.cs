/*
 * Maps a row of the TEMPLATEROLE table, which has only a text key and one string value and, unlike
 * the other report tables, no status.
 */
using System;
using SQLite;
using Calnetro.Core.CommonBusiness.Dao.Contract;

namespace LanreRo.Core.Report.Dao.Contract.DataObject
    {
    [Table("TEMPLATEROLE")]
    public class TemplateRole : IDataObject
        {
        [Column("Id")]
        [PrimaryKey]
        public string Id { get; set; }

        [Column("Value")]
        public string Value { get; set; }

        [Ignore]
        public Guid ObjectId
            {
            get { return new Guid(Id); }
            set { Id = value.ToString(); }
            }
        }
    }
