/*
 * Messenger payload describing a background activity with its text, message type and mask type;
 * the mask defaults to Black and IsNetwork to false.
 */
namespace Calnetro.Core.Messages
{
	public class BackgroundActivityMessage : BaseMessage
	{
        public bool IsActive
		{
			get;
			set;
		}

        public bool IsNetwork
        {
            get;
            set;
        }

        public string Message
		{
			get;
			set;
		}

        public MessageType MessageType
        {
            get;
            set;
        }

        public MaskType MaskType {
            get;
            set;
        }

		public BackgroundActivityMessage(object sender)
            : base(sender)
		{
		    MaskType = Messages.MaskType.Black;
		}
	}
}
