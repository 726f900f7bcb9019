/*
 * Maps a row of the REPORTTEMPLATE table: a text key, an integer status, the template body as one
 * string and a separate Label column, so the label can be read without parsing the body.
 */
using System;
using SQLite;
using Calnetro.Core.CommonBusiness.Dao.Contract;

namespace LanreRo.Core.Report.Dao.Contract.DataObject
    {
    [Table("REPORTTEMPLATE")]
    public class ReportTemplate : IDataObject
        {
        [Column("Id")]
        [PrimaryKey]
        public string Id { get; set; }

        [Column("Status")]
        public int Status { get; set; }

        [Column("Value")]
        public string Value { get; set; }

        [Column("Label")]
        public string Label { get; set; }

        /// <summary>
        /// Not stored; converts between a Guid and the text Id.
        /// </summary>
        [Ignore]
        public Guid ObjectId
            {
            get { return new Guid(Id); }
            set { Id = value.ToString(); }
            }
        }
    }
