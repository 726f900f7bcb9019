namespace Calnetro.Core.CommonBusiness.Contract.Dto
{
    /// <summary>
    /// Extends WorkplaceDto with employer, position and organisational unit details; the identity
    /// fields come from the base class.
    /// </summary>
    public class WorkplaceCompleteDto : WorkplaceDto
    {
        /// <summary>
        /// Funkce zaměstnance
        /// </summary>
        public virtual Core.Dto.OrderedKeyNameDto Position { get; set; }

        /// <summary>
        /// Id zaměstnavatele
        /// </summary>
        public virtual System.Guid InstitutionId { get; set; }

        /// <summary>
        /// Jméno zaměstnavatele
        /// </summary>
        public virtual string InstitutionName { get; set; }

        /// <summary>
        /// Oddělení
        /// </summary>
        public virtual Core.Dto.OrderedKeyNameDto Spec1 { get; set; }

        /// <summary>
        /// Úsek
        /// </summary>
        public virtual Core.Dto.OrderedKeyNameDto Spec2 { get; set; }

        /// <summary>
        /// Provoz
        /// </summary>
        public virtual Core.Dto.OrderedKeyNameDto Spec3 { get; set; }

        /// <summary>
        /// No DtoMap local name is given here, unlike the mapped fields in the base class.
        /// </summary>
        public virtual AddressDto Address { get; set; }

        /// <summary>
        /// Holds a full institution record alongside InstitutionId and InstitutionName, so the same
        /// employer data can arrive twice.
        /// </summary>
        public virtual InstitutionDto Institution { get; set; }

        /// <summary>
        /// Ico zaměstnavatele
        /// </summary>
        public virtual string Ico { get; set; }

        /// <summary>
        /// Iban zaměstnavatele
        /// </summary>
        public virtual string Iban { get; set; }

        /// <summary>
        /// Dic zaměstnavatele
        /// </summary>
        public virtual string Dic { get; set; }
    }
}
