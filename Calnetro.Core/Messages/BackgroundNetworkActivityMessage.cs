/*
 * The same message with IsNetwork preset to true by the constructor.
 */
namespace Calnetro.Core.Messages
{
	public class BackgroundNetworkActivityMessage : BackgroundActivityMessage
	{
		public BackgroundNetworkActivityMessage(object sender)
            : base(sender)
		{
            IsNetwork = true;
		}
	}
}
