using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.eForms.VO.Util;
using System.Collections.Generic;
using JalvaTec.Services.Business.NFeSend;

namespace JalvaTec.Services.Business.TorrelioJob
{
    public class TorrelioNfeJobVO : TORRELIOEletronicJobVO
    {
        /// <summary>
        /// Defaults for a new configuration. Anything not set here keeps the type default: false, 0
        /// or null. So ContingencyType starts at 0, and SVCConnection and EventsExecutor start as
        /// null.
        /// </summary>
        public TorrelioNfeJobVO()
        {
            PrintCCe = false;
            IntegrateCancEventsAsCanc = true;
            CreateAllProductsLine = true;
            // The three B2B subject ids start at the InitField.iNumberOpt sentinel, meaning no
            // subject is chosen yet. Code reading them should check for the sentinel rather than
            // for 0.
            B2BBodySubjectId = InitField.iNumberOpt;
            B2BCancBodySubjectId = InitField.iNumberOpt;
            B2BTicketBodySubjectId = InitField.iNumberOpt;
            // The text sentinel marks that no events key has been set yet.
            EventsJobKey = InitField.iTextOpt;
            // Units follow the property comments: 30 seconds to wait for event replies, and event
            // files of at most 500 KB.
            TimeOutEvents = 30;
            FileSizeEvents = 500;
            // A lot size of 1 sends each event in its own batch unless this is configured higher.
            LotSizeEvents = 1;
            SvcKind = SVCKindEnum.SVCAN;
            // A newly built configuration is active by default.
            Active = true;
            // Stored as an int: one of the ERPStateNFe values (ERPState0: no ERP state,
            // document dates left as they are).
            ERPState = JalvaTec.eForms.VO.Schema.NFe.ERPState.ERPStateNFe.ERPState0;
            ReconsultInterval = 10;
            ResendInterval = 20;
            // Default auditor endpoint. It is filled even while UseAuditorNFe stays false.
            WSAuditorReceipt = "http://dfe.systax.com.br/WCFSystax_valid_NFe_basic/Systax_valid_NFe_basic.svc?wsdl";
            // Both lists start empty rather than null, so callers can add to them or loop over
            // them without a null check.
            CNPJs = new List<string>();
            CPFs = new List<string>();
            AuditorNFeBlockDocumentWithInconsistencies = false;
            // By default documents wait for the auditor; they are not blocked for inconsistencies.
            AuditorNFeContingencyOption = AuditorContingencyOptionEnum.WaitAuditor;
        }

        /// <summary>
        /// Armazena o NFe de eventos que deve ser usado na integração de eventos da NFe
        /// </summary>
        public EventsExecutorVO EventsExecutor { get; set; }

        /// <summary>
        /// Número máximo de eventos em um lote
        /// </summary>
        public int LotSizeEvents { get; set; }

        /// <summary>
        /// Tamanho máximo do arquivo de eventos em KB
        /// </summary>
        public int FileSizeEvents { get; set; }

        /// <summary>
        /// Tempo máximo que o NetDecicion aguardará a resposta dos eventos em segundos
        /// </summary>
        public int TimeOutEvents { get; set; }

        /// <summary>
        /// Chave de envio para SEFAZ de acordo com a UF do emitente escolhido na transmissão de eventos
        /// </summary>
        public string EventsJobKey { get; set; }


        /// <summary>
        /// Caso true o TORRELIO efetuará a cancelar/inutilizar/COngineção de documentos pendentes de EPEC.
        /// </summary>
        public bool AutomateNullifyEPEC { get; set; }

        /// <summary>
        ///	Caso true serão usadas as mesmas séries e número do documento da NFe transmitida que estava em contingência.
        /// </summary>
        public bool ReuseSerieAndNDocEPEC { get; set; }

        /// <summary>
        /// Se verdadeiro não imprime dados de lote de medicamentos
        /// </summary>
        public bool IgnoreMedicalData { get; set; }

        /// <summary>
        /// Faz impressão do pedido caso ele tenha sido cancelado.
        /// </summary>
        public bool AutomaticPrintForCancel { get; set; }

        /// <summary>
        /// Caso true o TORRELIO criará os documentos de contingência em caso de problema no EPEC
        /// </summary>
        public bool AutomateAlternativeContingencyDocumentsGenerationEPEC { get; set; }

        ///<summary>
        /// Tipo da contingência que deverá ser utilizada//
        ///</summary>
        public int ContingencyType { get; set; }

        public bool IgnoreFirstMedicalLine { get; set; }

        public bool UseMedicalSummaryLine { get; set; }

        public bool UseEPEC { get; set; }

        public int B2BBodySubjectId { get; set; }

        public int B2BCancBodySubjectId { get; set; }

        public int B2BTicketBodySubjectId { get; set; }

        /// <summary>
        /// Thread específico que trabalhará o envio e retorno de NFe.
        /// </summary>
        public NFeSendThread NFeSendThread { get; set; }
        
        /// <summary>
        /// Gera uma linha para cada item da planilha
        /// </summary>
        public bool CreateAllProductsLine { get; set; }

        /// <summary>
        /// Integra evento de cancelamento de NFe como cancelado para tirar a nota da lista de pendências.
        /// </summary>
        public bool IntegrateCancEventsAsCanc { get; set; }


        /// <summary>
        /// Determina se o documento com a CCe anexada deverá ser impresso ou não
        /// </summary>
        public bool PrintCCe { get; set; }

        /// <summary>
        /// Se verdadeiro a mensagem de impedimento de entrega irá fazer parte do lay out do danfe.
        /// </summary>
        public bool DeliveryProhibited { get; set; }

        /// <summary>
        /// Determina se a impressão será feita via TORRELIO Print ou Portal NET.
        /// </summary>
        public bool PrintPortal { get; set; }

        /// <summary>
        /// Se verdadeiro preenche um bloco específico no produto 
        /// para Fundo de Combate a Pobreza
        /// </summary>
        public bool AddFCPInfCpl { get; set; }

        /// <summary>
        /// Dados de conexão com o SEFAZ Virtual de Contingência (no manual SVC)
        /// </summary>
        public NfeConnectionVO SVCConnection { get; set; }

        /// <summary>
        /// Indica se o SVC deve ser usado caso o WS da SEFAZ não esteja disponível ou se a presente integração utilizará SVC como única opção.
        /// </summary>
        public bool UseSVC { get; set; }

        /// <summary>
        /// Indica se o contingência utilizado em caso de indisponibilidade da SEFAZ será SVCAN ou SVCAN
        /// </summary>
        public SVCKindEnum SvcKind { get; set; }


        /// <summary>
        /// Caso true o TORRELIO criará os documentos de contingência enviados em modo contingência SVC para reprocessamento posterior
        /// </summary>
        public bool AutomateContingencyDocumentsGenerationSendSVC { get; set; }

        /// <summary>
        /// Caso true o TORRELIO deverá efetuar os cancelamentos/inutilizações/conversões de documentos pendentes de retorno do SVC.
        /// </summary>
        public bool AutomateNullifySVC { get; set; }

        /// <summary>
        ///	Caso true serão usadas as mesmas séries e número do documento da NFe transmitida que estava em contingência.
        ///Enquanto o SVC não retornar a serie e número do docmento devem serguir as regras definidas nesta propriedade
        ///
        /// </summary>
        public bool ReuseSerieAndNDocSVC { get; set; }


        /// <summary>
        ///Tempo em horas para o SVC retornar 
        /// </summary>
        public int SVCReturnTimeOut { get; set; }

        /// <summary>
        /// Caso ele seja false o processo só irá efetuar cancelamento/inutilização/conversão de NFes que estão em contingência a mais de 24 horas.
        /// </summary>
        public bool AutomateCanInuSVC { get; set; }



        /// <summary>
        /// Caso true o TORRELIO criará os documentos de contingência retornados em modo contingência SVC para reprocessamento posterior
        /// </summary>
        public bool AutomateContingencyDocumentsGenerationReturnSVC { get; set; }

        /// <summary>
        /// Off by default, so the auditor settings below have no effect until this is turned on.
        /// </summary>
        public bool UseAuditorNFe { get; set; }

        /// <summary>
        /// URL do WS da NFe para o serviço de recisão CC-e utilizado pelo auditor
        /// </summary>
        public string WSAuditorReceipt { get; set; }

        public string AuditorUser { get; set; }

        public string AuditorPassword { get; set; }

        public bool Active { get; set; }

        /// <summary>
        /// Caso true o TORRELIO cria um novo usuário no Cold para armazenar o documento original na inutilização feita pelo auditor
        /// </summary>
        public bool CreateNewColdUserAutomatic { get; set; }

        /// <summary>
        /// Holds an ERPStateNFe value; the constructor sets it to
        /// ERPState0.
        /// </summary>
        public int ERPState { get; set; }
        /// <summary>
        /// Interval defaults of 10 and 20 come from the constructor; the shown code does not state
        /// their units.
        /// </summary>
        public int ReconsultInterval { get; set; }
        public int ResendInterval { get; set; }


        /// <summary>
        /// Indica se o arquivo original da NFe deve ser enviado para a TORRELIOPrint como nome de um lote
        /// </summary>
        public bool FileEnvAsPrintBatch { get; set; }


        /// <summary>
        /// Caso true o TORRELIO copiara os dados do campo de informações complementares da NFe para as informações complementares da impressão
        /// Isso só ocorrerá caso o layout utilizado pela empresa no campo de AditionalInfoLayout seja do tipo PrintInfAdProdComplete
        /// </summary>
        public bool ReduceInfAdFiscoTag { get; set; }


        /// <summary>
        /// Caso true o TORRELIO irá gerar EPEC de conciliação quando o retorno do processo original for pendente de integração
        /// </summary>
        public bool GenerateEPECConciliationPendingIntegration { get; set; }


        /// <summary>
        /// Se a conexão de envio e retorno das notas ficar offline por mais que este tempo (em hora) o flag LocalOfflineDGS será ligado.
        /// </summary>
        public int ConnectionOfflineTime { get; set; }

        /// <summary>
        /// Issuer tax IDs. Each list is created empty in the constructor, but the public setter can
        /// still replace it with null.
        /// </summary>
        public List<string> CNPJs { get; set; }

        public List<string> CPFs { get; set; }




        /// <summary>
        /// Habilita opção de bloqueio para NFe com problemas de premissas do Auditor antes de conceder uso
        /// Isso tudo funcionará para os documentos que passarem pelo Auditor
        /// </summary>
        public bool AuditorNFeBlockDocumentWithInconsistencies { get; set; }


        /// <summary>
        /// Tipo da contingência que deverá ser utilizada no Auditor
        /// </summary>
        public AuditorContingencyOptionEnum AuditorNFeContingencyOption { get; set; }


        /// <summary>
        /// Habilita o bloqueio de transmissão de NFe caso o SEFAZ esteja instável, independente de estar fora do ar.
        /// </summary>
        public bool EnableSefazUnstableControl
        {
            // Always true and has no setter, so this control cannot be turned off through this
            // object.
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Se true copiará todos os dados da NFCI que não estejam contidos em outros pontos do documento auxiliar para as Informações Adicionais do Produto
        /// </summary>
        public bool ReplicateNfciToInfAdProd { get; set; }

        public string InfAdicInfCplLineBreakerCharacters { get; set; }

        public int InfAdicPrintBreaker { get; set; }
        public int InfAdicPrintBreakerLandscape { get; set; }


        /// <summary>
        /// Quantidade de ótens antes de iniciar a duplicata na página 1 (receber)
        /// </summary>
        public int ItemsDuplicatePage1 { get; set; }
        /// <summary>
        /// Quantidade de ótens antes de iniciar a duplicata na página 2 (receber)
        /// </summary>
        public int ItemsDuplicatePage2 { get; set; }

        /// <summary>
        /// Quantidade de ótens antes de iniciar a duplicata na página 1 (receber) - modo paisagem
        /// </summary>
        public int ItemsDuplicateLandscapePage1 { get; set; }
        /// <summary>
        /// Quantidade de ótens antes de iniciar a duplicata na página 2 (receber) - modo paisagem
        /// </summary>
        public int ItemsDuplicateLandscapePage2 { get; set; }

        public bool AddDadosAdicToIntegrations { get; set; }

        /// <summary>
        /// Caso true a emissão para o estado offline ou svc será automática.
        /// Regras:
        /// 1. A mudança será feita apenas se o svc estiver ativo
        /// 2. O estado offline só será utilizado caso o svc não esteja ativo ou o documento não possa ser entregue por svc.
        /// </summary>
        public bool AutomateIfOnlySvcIsActive { get; set; }

        public int ContingencyEPECTotalPrint { get; set; }

        /// <summary>
        /// Quais alinhas de séries (de 900 até 999) são de contingência EPEC para esta empresa.
        /// </summary>
        public string EpecContingencySeries { get; set; }

        /// <summary>
        /// Será feita concatenação de N1 e N2 de produtos medicamentos ficando N1#N2
        /// </summary>
        public bool AddRastroToInfAdProd { get; set; }

        /// <summary>
        /// Retorna verdadeiro se configurado para usar contingencias FSDA ou FSDAEPEC
        /// </summary>
        public bool UseFSDA
        {
            // Derived from ContingencyType, not stored. For example, with ContingencyType =
            // (int)ContingencyKindEnum.FSDAEPEC this returns true; with 0 it returns false unless
            // FSDA itself has that value.
            get
            {
                return ContingencyType == (int)JalvaTec.eForms.VO.Datacenter.ContingencyKindEnum.FSDA ||
                       ContingencyType == (int)JalvaTec.eForms.VO.Datacenter.ContingencyKindEnum.FSDAEPEC;
            }
        }

        /// <summary>
        /// Represents the PowerBIConfig
        /// <para>Represents if the <see cref="PowerBIConfig"/> should be used
        /// <para>and the project use information
        /// </summary>
        public PowerBIConfig PowerBIConfig { get; set; }
        /// <summary>
        /// Caso verdadeiro bloqueia o envio de notas sem chave pix
        /// </summary>
        public bool BlockSendWithoutPix { get; set; }

        public bool AgroupProductLots { get; set; }

        public bool OrderItemsAlphabetically { get; set; }
        /// <summary>
        /// Caso verdadeiro, bloqueia o uso de numeracao como cancelada only 
        /// quando a nota correspondente não foi sincronizada com o EPEC.
        /// </summary>
        public bool BlockCanInuUntilEpecSync { get; set; }
    }
}
