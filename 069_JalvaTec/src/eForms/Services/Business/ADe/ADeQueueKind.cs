namespace JalvaTec.eForms.Services.Business.ADe
{
    /// <summary>
    /// Values are implicit, so Send is 0, Consult is 1 and Return is 2.
    /// </summary>
    internal enum ADeQueueKind
    {
        /// <summary>
        /// Operação de envio dos PDF e XML para a manifestação ADe
        /// </summary>
        Send,
        /// <summary>
        /// Consulta do status da manifestação ADe na SEFAZ
        /// </summary>
        Consult,
        /// <summary>
        /// Registrar o status que foi encontrado no SEFAZ (Autorizado, Rejeitado, Encerrado).
        /// </summary>
        Return
    }
}
