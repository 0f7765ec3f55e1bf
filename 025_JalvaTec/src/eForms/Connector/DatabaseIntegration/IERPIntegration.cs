
namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    /// <summary>
    /// Interface que devem ser implementada todas os Integradores ao eForms   
    /// </summary>
    public interface IERPIntegration
    {

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e 
        /// Envio - Autorização - ou CTe - Envio - Autorizacao
        /// </summary>
        void CallReturnSend(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e 
        /// Envio - Cancelamento - ou CTe - Envio - Cancelamento
        /// </summary>
        void CallReturnCancel(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e  
        /// Envio - Inutilizacao - ou CTe - Envio - Inutilizacao
        /// </summary>
        void CallReturnInut(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar abortar um documento
        /// </summary>
        void CallAbort(string key, long integrationID);

        /// <summary>
        /// Método da interface que será chamada em qualquer momento após inicialização do sistema  
        /// teste de conexão
        /// </summary>
        void CallConnection(long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar atualizar o status da impressão
        /// de um documento de Edição do DANFE ou DACTE tambem.
        /// </summary>
        void CallPrint(string key, bool printed, int tpImp, int tpOp, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e 
        /// Envio - DPEC - OFFLINE
        /// </summary>
        void CallReturnDPEC(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e 
        /// Envio - EPEC - ONLINE
        /// </summary>
        void CallReturnEPEC(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e 
        /// Envio - Retorno do erro
        /// </summary>
        void CallReturnError(string txt, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e 
        /// Envio - Retorno da Substituicao
        /// </summary>
        void CallSubstitute(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e 
        /// Envio - Retorno da Consulta de Evento
        /// </summary>
        void CallReturnEvent(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar salvar uma NF-e 
        /// Envio - Retorno da Consulta de Processamento de Evento
        /// </summary>
        void CallReturnProcEvent(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar integrar o XML de retorno de consulta rejeição ADe.
        /// Envio - Retorno da Consulta de rejeição ADe
        /// </summary>
        void CallReturnRejectionADe(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar integrar o XML de retorno de consulta auditor NFe.
        /// Envio - Retorno da Consulta auditor NFe
        /// </summary>
        void CallReturnAuditorNFe(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar integrar o XML de retorno de consultar operações não encerradas.
        /// Envio - Retorno da Consultar operações não encerradas NFe
        /// </summary>
        void CallReturnConsNotClosed(string xml, long integrationID);

        /// <summary>
        /// Método da interface que será chamada quando o Sistema desejar integrar o XML de retorno de PIX.
        /// Envio - Retorno de PIX
        /// </summary>
        void CallReturnPix(string xml, long integrationID);
    }
}
