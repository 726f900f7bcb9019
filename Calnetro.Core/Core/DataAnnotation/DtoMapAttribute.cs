using System;

namespace Calnetro.Core.Core.DataAnnotation
{
    /// <summary>
    /// The short key a DTO property is stored under locally.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DtoMapAttribute : Attribute
    {
        public string LocalName { get; set; }
    }
}
