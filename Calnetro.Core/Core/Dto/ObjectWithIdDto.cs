using System;

namespace Calnetro.Core.Core.Dto
{
    /// <summary>
    /// Base of the DTOs that carry a Guid identity.
    /// </summary>
    public class ObjectWithIdDto
    {
        public virtual Guid Id { get; set; }
    }
}
