using Calnetro.Core.Core.Resolver;

using Calnetro.Core.Messages;

namespace LanreRo.Core.ViewModels.Common
{
    /// <summary>
    /// Has no members of its own; it only marks the type as an IMediaHelper.
    /// </summary>
    public class MediaHelper : IMediaHelper
    {
    }
}
