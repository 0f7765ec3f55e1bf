using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.Connection.OutputConnection
{
    public class NfeConnectionVO : OutputConnectionVO
    {
        private int _numberLotsToOffline;

        public string NFeEvents { get; set; }

        public string CabEvents { get; set; }

        public bool FillDestFieldsNT { get; set; }

        public ConnectionStatus CurrentStatus { get; set; }

        public bool UseOnlyDefaultNamespace { get; set; }

        public bool ControlCancelTime { get; set; }

        public int TimeLimitCanc { get; set; }

        public int TimeZone { get; set; }

        public int NumberLotsToOffline
        {
            // A stored value of zero or less reads back as 1, so callers always see at least one
            // lot; the constructor's placeholder value is also subject to this.
            get { return _numberLotsToOffline > 0 ? _numberLotsToOffline : 1; }
            set { _numberLotsToOffline = value; }
        }

        public int NumberCstatTolerated { get; set; }

        /// <summary>
        /// URL dos Webservices da NFe de Login
        /// </summary>
        public string nfeReceipt { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Login
        /// </summary>
        public string CabReceipt { get; set; }

        /// <summary>
        /// URL dos Webservices da NFe de Regressão.
        /// </summary>
        public string nfeRegress { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Regressão
        /// </summary>
        public string CabRegress { get; set; }

        /// <summary>
        /// URL dos Webservices da NFe de Cancelamento.
        /// </summary>
        public string nfeCanceling { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Cancelamento
        /// </summary>
        public string CabCanceling { get; set; }

        /// <summary>
        /// URL dos Webservices da NFe de Consulta Situação.
        /// </summary>
        public string nfeConsultation { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Consulta Situação
        /// </summary>
        public string CabConsultation { get; set; }

        /// <summary>
        /// URL dos Webservices da NFe de Inutilizacao
        /// </summary>
        public string nfeNullify { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Inutilizacao
        /// </summary>
        public string CabNullify { get; set; }

        /// <summary>
        /// URL dos Webservices da NFe de Status de serviço.
        /// </summary>
        public string nfeStatus { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Status de serviço
        /// </summary>
        public string CabStatus { get; set; }

        /// <summary>
        /// URL dos webservices da NFe de consulta cadastro.
        /// </summary>
        public string NfeRegisterConsult { set; get; }

        /// <summary>
        /// OB de acesso dos webservices da NFe de consulta cadasttro.
        /// </summary>
        public string CabRegisterConsult { set; get; }

        /// <summary>
        /// URL dos webservices da NFe de consulta do recibo
        /// </summary>
        public string NfeRecopi { set; get; }

        /// <summary>
        /// Tipo de ambiente de transmissão <br/>
        /// 1 - Produção <br/>
        /// 2 - Homologação
        /// </summary>
        public int ambientType { get; set; }

        /// <summary>
        /// Codigo da UF autorizadora
        /// </summary>
        public int uf { get; set; }

        /// <summary>
        /// Compacta os XMLs do pacote
        /// </summary>
        public bool CompactedSending { get; set; }

        /// <summary>
        /// Exclui o cabeçalho de comunicação antes de realizar a conexão com SEFAZ, utilizado pela RJ.
        /// </summary>
        public bool DontUseSOAPHeader { get; set; }

        /// <summary>
        /// Mensagem para download em conjunto com NfeEvents [download_email|...] para armazenar no OfflineMsg em caso de operação offline
        /// </summary>
        public string OfflineMsg { get; set; }

        /// <summary>
        /// URL dos Webservices da NFe de Consulta Distribuição por DFe.
        /// </summary>
        public string NFeDFeConsultation { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Consulta Distribuição por DFe.
        /// </summary>
        public string CabDFeConsultation { get; set; }

        public bool UseEPECAuthorizationDate { get; set; }

        /// <summary>
        /// Irá alterar o status da conexão para offline quando método autorização retorna -1
        /// </summary>
        public bool ChangeStatusToOffline { get; set; }

        /// <summary>
        /// Hora inicial no formato 24h "HH:MM:SS" para alteração do status da conexão para offline.
        /// </summary>
        public DateTime ChangeStatusToOfflineStart { get; set; }

        /// <summary>
        /// Hora final do formato 24h "HH:MM:SS" para alteração do status da conexão para offline.
        /// </summary>
        public DateTime ChangeStatusToOfflineEnd { get; set; }

        /// <summary>
        /// Tempo de retorno para reativação da conexão online em minutos
        /// </summary>
        public int ConnectionOfflineTime { get; set; }

        /// <summary>
        /// Delay para requisição do checkout quando conexão está em OFFLINE.
        /// <para>Valor padrão é 500 milissungundos.</para>
        /// </summary>
        public int ConnectionOfflineDelay { get; set; } = 500;

        /// <summary>
        /// URL dos Webservices da NFe de Checkout.
        /// </summary>
        public string NFeCheckout { get; set; }

        /// <summary>
        /// URL dos Webservices da NFe de Cancelamento de checkout.
        /// </summary>
        public string NFeCancelCheckout { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Checkout.
        /// </summary>
        public string CabCheckout { get; set; }

        /// <summary>
        /// OB de acesso do Webservice da NFe de Cancelamento de Checkout.
        /// </summary>
        public string CabCancelCheckout { get; set; }

        /// <summary>
        /// Desabilita o envio em sincronia caso seja apenas um documento na thread de envio.
        /// </summary>
        public bool DisableSendSyncOnlyOneDoc { get; set; }

        /// <summary>
        /// Identifica se a conexão utiliza SVRS para contingencia.
        /// </summary>
        public bool IsSVRSEnabled { get; set; } = false;

        // ----------------------Parametros globais para conexão NFe-----------------------------

        /// <summary>
        /// Atributo colocar as tags que deseja remover.
        /// </summary>
        public List<string> TagsToRemove = new List<string>();

        /// <summary>
        /// Text endpoints and headers start as the shared optional-text placeholder instead of
        /// null, so string checks such as IsContingency do not throw on a fresh instance.
        /// </summary>
        public NfeConnectionVO()
        {
            uf = Util.InitField.iNumberOpt;
            ambientType = Util.InitField.iNumberOpt;
            NfeRecopi = Util.InitField.iTextOpt;
            CabStatus = Util.InitField.iTextOpt;
            nfeStatus = Util.InitField.iTextOpt;
            CabNullify = Util.InitField.iTextOpt;
            nfeNullify = Util.InitField.iTextOpt;
            CabRegisterConsult = Util.InitField.iTextOpt;
            NfeRegisterConsult = Util.InitField.iTextOpt;
            CabConsultation = Util.InitField.iTextOpt;
            nfeConsultation = Util.InitField.iTextOpt;
            CabCanceling = Util.InitField.iTextOpt;
            nfeCanceling = Util.InitField.iTextOpt;
            CabRegress = Util.InitField.iTextOpt;
            nfeRegress = Util.InitField.iTextOpt;
            CabReceipt = Util.InitField.iTextOpt;
            nfeReceipt = Util.InitField.iTextOpt;
            // Goes through the property setter; the getter still clamps non-positive values to 1.
            NumberLotsToOffline = Util.InitField.iNumberOpt;
            // Three tolerated cStat values before the status logic applies, unless configuration
            // overrides it.
            NumberCstatTolerated = 3;
            TimeZone = 0;
            // 1440 minutes is 24 hours.
            TimeLimitCanc = 1440;
            CurrentStatus = ConnectionStatus.Online;
            CabEvents = Util.InitField.iTextOpt;
            NFeEvents = Util.InitField.iTextOpt;
            // Fixes the type for this subclass; callers branch on ConnectionType rather than on
            // the runtime type.
            ConnectionType = OutputConnectionType.NFe;
            CompactedSending = false;
            CabDFeConsultation = Util.InitField.iTextOpt;
            NFeDFeConsultation = Util.InitField.iTextOpt;
            ChangeStatusToOffline = false;
            // Start is set one minute before End, so a fresh instance has a one-minute window
            // ending at construction time rather than an empty or inverted one.
            ChangeStatusToOfflineStart = DateTime.Now.AddMinutes(-1);
            ChangeStatusToOfflineEnd = DateTime.Now;
            CabCancelCheckout = Util.InitField.iTextOpt;
            CabCheckout = Util.InitField.iTextOpt;
            NFeCheckout = Util.InitField.iTextOpt;
            NFeCancelCheckout = Util.InitField.iTextOpt;
        }

        /// <summary>
        /// Matches by case-insensitive substring of the receipt URL, so any receipt address
        /// containing one of these fragments counts as contingency. Throws if nfeReceipt has been
        /// set to null.
        /// </summary>
        public bool IsContingency => nfeReceipt.ToLower().Contains("scan") 
            || nfeReceipt.ToLower().Contains("sefazvirtual.fazenda") 
            || nfeReceipt.ToLower().Contains("svc") 
            || nfeReceipt.ToLower().Contains("svrs") 
            || nfeReceipt.ToLower().Contains("sefazvirtual.rs");
    }
}
