namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Tipo dos Engines
    /// </summary>
    public enum TransformEngineEnum
    {
        /// <summary>
        /// Envio
        /// </summary>
        Send,
        /// <summary>
        /// Cancelamento
        /// </summary>
        Canc,
        /// <summary>
        /// Cancelamento e Inutilização simultaneos 
        /// </summary>
        CanInu,
        /// <summary>
        /// Inutilização
        /// </summary>
        Inut,
        /// <summary>
        /// Abortar
        /// </summary>
        Abort,
        /// <summary>
        /// Ajuste
        /// </summary>
        Adjust,
        /// <summary>
        /// Evento do Contribuinte (TEnvEvento)
        /// </summary>
        Event,
        /// <summary>
        /// Consulta
        /// </summary>
        Consult,
        /// <summary>
        /// Consulta de Destinatário
        /// </summary>
        ConsultDest,
        /// <summary>
        /// Donwload de NF-es
        /// </summary>
        Download,
        /// <summary>
        /// Distribuição de DF-e de interesse de um ator (autor ou destinatário) da NF-e ou de seu emissor.
        /// </summary>
        DFe,
        /// <summary>
        /// Consulta de documentos NF-es não terminados.
        /// </summary>
        ConsultDocNotClosed,
        /// <summary>
        /// Boleto
        /// </summary>
        Boleto,
        /// <summary>
        /// Recopi
        /// </summary>
        Recopi,
        /// <summary>
        /// Impressão DAMDFE
        /// </summary>
        Print,
        // Names the engine callers pass (assinatura, retornos, conversões genéricas para a SEFAZ)
        NFeEnvAssinar,
        XML,
        XMLCAN,
        XMLEVENT,
        XMLINU,
        XMLCONS,
        XMLCANINU,
        XMLABT,
        XMLRECOPI,
        XMLADJ,
        XMLPRINT,
        XMLLIST,
        XMLDOWN,
        XMLDFE,
        XMLCONSNAOENC,
        XMLBoleto,
        TransformToGenericSefaz,
        TransformCancToGenericSefaz,
        TransformInuToGenericSefaz,
        TransformCancInutToGenericSefaz,
        TransformToGenericEvent,
        TransformToGenericAjusteSefaz,
        TransformToGenericAbortSefaz,
        TransformConsultToGenericSefaz,
        TransformReturnTxt,
        TransformToXml,
        VerifyFile,
        Generate,
        Sign,
        Homolog
    }
}
