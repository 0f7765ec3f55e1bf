namespace JalvaTec.eForms.VO.EntryDestConsult.DFeConsult
{
    /// <summary>
    /// Enumerador com os tipos de consulta disponíveis
    /// TORRELIO-TK15181 - Criação da consulta por primeira vez pela data de emissão
    /// </summary>
    public enum DFeConsultKindEnum
    {
        /// <summary>
        /// Primeira consulta (conforme obtenção do último NSU salvo no arquivo .data)
        /// </summary>
        FirstNSU,

        /// <summary>
        /// Obtenção do último NSU disponível
        /// </summary>
        LastNSU,

        /// <summary>
        /// Obtenção por data de autorização do documento
        /// </summary>
        ConsultByAuthDate//TK15181
    }
}
