namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Tipo de processo
    /// </summary>
    public enum ProcessType
    {
        /// <summary>
        /// Envio de NF
        /// </summary>
        ProcessTypeSend,
        /// <summary>
        /// Cancelamento de NF
        /// </summary>
        ProcessTypeCanc,
        /// <summary>
        /// Inutilização de NF
        /// </summary>
        ProcessTypeInut,
        /// <summary>
        /// Nenhum
        /// </summary>
        ProcessTypeNone,
        /// <summary>
        /// Cancelamento e inutilização simultaneos
        /// </summary>
        ProcessTypeCanInu,
        /// <summary>
        /// Evento do Contribuinte (TEnvEvento)
        /// </summary>
        ProcessTypeEvent,
        // Conversion steps the 069 conversion service reads from a request's process kind; no member above means them, and their stored values are not known from the code.
        Generation,
        Sign,
        Homologation,
        ReturnWebServ,
    }
}
