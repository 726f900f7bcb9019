/*
 * Pairs a phone number and an Otp value for sending, plus a separate result type that carries only
 * a status.
 */
namespace LanreRo.Core.Report.Contract.Dto
{
    public class SendMessageDto
    {
        public string Phonenumber { get; set; }

        public string Otp { get; set; }
    }

    public class SendMessageResultDto
    {
        /// <summary>
        /// Fully qualified because ResultStatus is taken from the security contract namespace,
        /// which this file does not import.
        /// </summary>
        public LanreRo.Core.Security.Contract.Dto.ResultStatus Status { get; set; }
    }
}
