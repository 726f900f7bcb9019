using System;

namespace Calnetro.Core.Core.Dto
{
    /// <summary>
    /// Outcome of a server action: whether it was valid and the id of the entity it touched.
    /// </summary>
    public class ActionResultDto
    {
        public Guid Id { get; set; }

        public bool IsValid { get; set; }
    }
}
