using Calnetro.Core.Core.DataAnnotation;
using Calnetro.Core.Core.Dto;

namespace Calnetro.Core.CommonBusiness.Contract.Dto
{
    /// <summary>
    /// Person record for a workplace; each DtoMap LocalName gives the short key used for the field
    /// in local storage.
    /// </summary>
    public class WorkplaceDto : ObjectWithIdDto
    {
        /// <summary>
        /// Datum změny záznamu
        /// </summary>
        /// <value>The data.</value>
        [DtoMap(LocalName = "DT")]
        public virtual string Data { get; set; }

        /// <summary>
        /// Jméno
        /// </summary>
        [DtoMap(LocalName = "FI")]
        public virtual string FirstName { get; set; }

        /// <summary>
        /// Pohlaví
        /// </summary>
        [DtoMap(LocalName = "SX")]
        public virtual string Gender { get; set; }

        /// <summary>
        /// Rodné číslo
        /// </summary>
        [DtoMap(LocalName = "p1")]
        public virtual string Idno1 { get; set; }

        /// <summary>
        /// Číslo pasu
        /// </summary>
        [DtoMap(LocalName = "p2")]
        public virtual string Idno2 { get; set; }

        /// <summary>
        /// Číslo OP
        /// </summary>
        [DtoMap(LocalName = "p3")]
        public virtual string Idno3 { get; set; }

        /// <summary>
        /// Příjmení
        /// </summary>
        [DtoMap(LocalName = "LN")]
        public virtual string LastName { get; set; }

        /// <summary>
        /// Druhé jméno
        /// </summary>
        [DtoMap(LocalName = "MN")]
        public virtual string MiddleName { get; set; }

        /// <summary>
        /// Jméno pro tisk
        /// </summary>
        [DtoMap(LocalName = "PN")]
        public virtual string PrintName { get; set; }

        /// <summary>
        /// jméno pro seřazení
        /// </summary>
        /// <value>The name of the sort.</value>
        [DtoMap(LocalName = "SN")]
        public virtual string SortName { get; set; }

        /// <summary>
        /// Titul před jménem    
        /// </summary>
        [DtoMap(LocalName = "TI")]
        public virtual string Title1 { get; set; }

        /// <summary>
        /// Titul za jménem
        /// </summary>
        [DtoMap(LocalName = "T2")]
        public virtual string Title2 { get; set; }

        /// <summary>
        /// Typ zam
        /// </summary>
        public virtual OrderedKeyNameDto PersonType { get; set; }
    }
}
