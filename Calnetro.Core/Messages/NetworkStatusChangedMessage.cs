/*
 * Message carrying one online-mode flag, which is false unless the sender sets IsOnlineMode.
 */
namespace Calnetro.Core.Messages
{
   public class NetworkStatusChangedMessage : BaseMessage
    {
       public NetworkStatusChangedMessage(object sender)
            : base(sender)
        {
        }

       public bool IsOnlineMode {
           get; 
           set;
       }
   }
}
