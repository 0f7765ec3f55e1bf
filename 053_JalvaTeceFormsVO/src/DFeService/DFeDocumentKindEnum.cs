namespace JalvaTec.eForms.VO.DFeService
{
    /// <summary>
    /// Enumerado do tipo de documento da consulta dfe.
    /// </summary>
    public enum DFeDocumentKindEnum
    {
        /// <summary>
        /// Implicit values 0..2, distinct from DocumentKindEnum, which starts at 1.
        /// </summary>
        NFe,
        CTe,
        MDFe,
        // Every document kind at once, as the NF-e distribution consult stores it; its stored value is not known from the code.
        ALL,
        // Manifestation results read from the DFe service (only NSUs above the one asked for); its stored value is not known from the code.
        Manifestacao,
    }
}
