/*
 * Messenger message carrying the sender and the report field whose value changed.
 */
using LanreRo.Core.Report.Contract.Dto;
using Calnetro.Core.Messages;

namespace LanreRo.Core.Messages
{
    public class FieldValueChangedMessage : BaseMessage
    {
        public ReportFieldDto Field { get; set; }
        public FieldValueChangedMessage(object sender, ReportFieldDto field) : base(sender)
        {
			Field = field;
        }
    }
}
