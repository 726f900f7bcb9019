/*
 * Maps a row of the REPORT table: a text primary key, an integer status and the report body as one
 * string column.
 */
using System;
using SQLite;
using Calnetro.Core.CommonBusiness.Dao.Contract;

namespace LanreRo.Core.Report.Dao.Contract.DataObject
    {
    [Table("REPORT")]
    public class Report : IDataObject
        {
        [Column("Id")]
        [PrimaryKey]
        public string Id { get; set; }
        [Column("Status")]
        public int Status { get; set; }
        [Column("Value")]
        public string Value { get; set; }
        /// <summary>
        /// Guid view of Id that is not mapped to a column; reading it throws if Id does not hold
        /// GUID text.
        /// </summary>
        [Ignore]
        public Guid ObjectId
            {
            get { return new Guid(Id); }
            set { Id = value.ToString(); }
            }
        }
    }
