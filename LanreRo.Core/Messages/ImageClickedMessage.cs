/*
 * Messenger message carrying the sender and the media item whose image was clicked.
 */
using LanreRo.Core.Report.Contract.Dto;
using Calnetro.Core.Messages;

namespace LanreRo.Core.Messages
{
    public class ImageClickedMessage : BaseMessage
    {
        public MediaDto Media { get; set; }
        public ImageClickedMessage(object sender, MediaDto media) : base(sender)
        {
            Media = media;
        }
    }
}
