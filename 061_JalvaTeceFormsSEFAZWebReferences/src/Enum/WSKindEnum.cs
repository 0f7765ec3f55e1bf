namespace JalvaTec.eForms.SEFAZ.WebReferences.Enum
{
    /// <summary>
    /// Enumeração dos tipos de WebService disponíveis.
    /// </summary>
    public enum WSKindEnum
    {
        /// <summary>
        /// WebService de Autorização.
        /// </summary>
        WSAuthorize,
        /// <summary>
        /// WebService de Retorno da Autorização.
        /// </summary>
        WSRetAuthorize,
        /// <summary>
        /// WebService de Recepção de Lote.
        /// </summary>
        WSReceipt,
        /// <summary>
        /// WebService de Retorno da Recepção de Lote.
        /// </summary>
        WSRetReceipt,
        /// <summary>
        /// WebService de Cancelamento
        /// </summary>
        WSCancel,
        /// <summary>
        /// WebService de Consulta
        /// </summary>
        WSConsult,
        /// <summary>
        /// WebService de Inutilização
        /// </summary>
        WSNullify,
        /// <summary>
        /// WebService de Consulta Cadastro
        /// </summary>
        WSRegisterConsult,
        /// <summary>
        /// WebService de Status do Serviço
        /// </summary>
        WSServiceStatus,
        /// <summary>
        /// WebService de Recepção de Evento
        /// </summary>
        WSEventReceipt,
        /// <summary>
        /// WebService de Download de XML de NF-e 
        /// </summary>
        WSDownload,
        /// <summary>
        /// WebService de Consulta Destinados da NF-e 
        /// </summary>
        WSDestConsult,
        /// <summary>
        /// WebService de Distribuição Consulta NF-e 
        /// </summary>
        WSDFeConsult,
        /// <summary>
        /// WebService de Consulta RECOPI da NF-e 
        /// </summary>
        WSRecopi,
        /// <summary>
        /// WebService de Recepção de Lote CT-e
        /// </summary>
        WSCTeReceipt,
        /// <summary>
        /// WebService de Retorno de Recepção de Lote CT-e
        /// </summary>
        WSCTeRetReceipt,
        /// <summary>
        /// WebService de Inutilização CT-e
        /// </summary>
        WSCTeNullify,
        /// <summary>
        /// WebService de Consulta CT-e
        /// </summary>
        WSCTeConsult,
        /// <summary>
        /// WebService de Status do Serviço CT-e
        /// </summary>
        WSCTeServiceStatus,
        /// <summary>
        /// WebService de Recepção Evento CT-e
        /// </summary>
        WSCTeEventReceipt,
        /// <summary>
        /// WebService de Distribuição DF-e CT-e
        /// </summary>
        WSCTeDFeConsult,
        /// <summary>
        /// WebService de Recepção MDF-e
        /// </summary>
        WSMDFeReceipt,
        /// <summary>
        /// WebService de Retorno da Recepção MDF-e
        /// </summary>
        WSMDFeRetReceipt,
        /// <summary>
        /// WebService de Consulta Documento de Transporte não Encerrado MDF-e
        /// </summary>
        WSMDFeConsultDocNotClosed,
        /// <summary>
        /// WebService de Distribuição DFe MDF-e
        /// </summary>
        WSMDFEDFe,
        /// <summary>
        /// WebService de Consulta MDF-e
        /// </summary>
        WSMDFeConsult,
        /// <summary>
        /// WebService de Status do Serviço MDF-e
        /// </summary>
        WSMDFeServiceStatus,
        /// <summary>
        /// WebService de Recepção de Evento MDF-e
        /// </summary>
        WSMDFeEventReceipt,
        /// <summary>
        /// WebService de Resgistro de Saída - REM
        /// </summary>
        WSCheckout,
        /// <summary>
        /// WebService de Cancelamento de Resgistro de Saída - REM
        /// </summary>
        WSCancCheckout,

        /// <summary>
        /// These kinds are declared but no facade method dispatches them, so passing one yields
        /// null.
        /// </summary>
        WSCTeEpecReceipt,

        WSCTeSynchronous,
        WSMDFeSynchronous,

        /// <summary>
        /// The connector's names for the same services.
        /// </summary>
        NfeReceiptRts = WSAuthorize,
        NfeReceiptPre = WSReceipt,
        NfeReceiptRetRts = WSRetAuthorize,
        NfeReceiptRetPre = WSRetReceipt,
        NfeCancel = WSCancel,
        NfeConsult = WSConsult,
        NfeConsulta = WSConsult,
        NFeConsultation = WSConsult,
        Consult = WSConsult,
        Consulta = WSConsult,
        NfeNullify = WSNullify,
        NfeRegisterConsult = WSRegisterConsult,
        NfeStatus = WSServiceStatus,
        NfeEvent = WSEventReceipt,
        NfeDFeConsult = WSDFeConsult,
        NfeRecopi = WSRecopi,
        CheckoutSend = WSCheckout,
        CancelCheckout = WSCancCheckout,
        CTeReceipt = WSCTeReceipt,
        CTeRegress = WSCTeRetReceipt,
        CTeSynchronous = WSCTeSynchronous,
        CTeConsultation = WSCTeConsult,
        CTeNullify = WSCTeNullify,
        CTeReceiptEvents = WSCTeEventReceipt,
        CTeDistributionDFe = WSCTeDFeConsult,
        DistDFeInt = WSCTeDFeConsult,
        MDFeReceipt = WSMDFeReceipt,
        MDFeSynchronous = WSMDFeSynchronous,
        MDFeRegress = WSMDFeRetReceipt,
        MDFeConsultation = WSMDFeConsult,
        consMDFe = WSMDFeConsult,
        MDFeEvent = WSMDFeEventReceipt,
        MDFeResultQueryClosed = WSMDFeConsultDocNotClosed,
        consMDFeNaoEnc = WSMDFeConsultDocNotClosed,
        MDFeDistributionDFe = WSMDFEDFe,
        distDFeInteresse = WSMDFEDFe,

        /// <summary>
        /// Kinds the connector names that no facade method dispatches.
        /// </summary>
        InutilizacaoNFe = WSMDFeSynchronous + 1,
        SupportAutXml
    }
}
