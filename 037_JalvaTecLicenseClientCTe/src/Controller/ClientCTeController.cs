/*
 * Reads one lot of unprocessed CTe statistics rows, turns them into a StatisticsXml and wraps that
 * in a CrossTalkMessage stamped with the latest license and token, returning it with the id range
 * of the lot. Incoming rows are grouped under CTeIn and outgoing rows under CTeOut, and an empty
 * lot still yields a message with empty product entries. Database access goes through the service
 * and DAO layers. Rows stay unprocessed, and the next Process call reads them again, until the
 * returned value is passed to UpdateProcessedStatistics, which marks every unprocessed CTe row up
 * to LastId.
 */
using JalvaTec.License.Client.Controller;
using JalvaTec.License.Client.CTe.Service;
using JalvaTec.License.Client.Manager;
using JalvaTec.License.Log;
using JalvaTec.License.Util;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace JalvaTec.License.Client.CTe.Controller
{
    public class ClientCTeController : ILicenseClient
    {
        #region Private Members
        private readonly ILog _log;
        /// <summary>
        /// Built in the constructor; building it also builds the DAO, which creates or selects the
        /// shared database context named LicenseContext.
        /// </summary>
        private ILicenseClientService _licenseService;
        /// <summary>
        /// Left null until the first Process call creates it; only Process uses it, to fetch the
        /// last license and token.
        /// </summary>
        private IClientServiceController _clientController;
        #endregion

        #region Constructor
        public ClientCTeController()
        {
            _log = LicenseLogFactory.Instance.GetLogger("LicenseClientCTe");
            _licenseService = new LicenseClientServiceImpl();
        }
        #endregion

        #region Public Methods
        public ProcessStatisticVO Process(int statisticLot)
        {
            if (_clientController == null)
                _clientController = new ClientServiceControllerImpl();

            _log.DebugFormat("Iniciado processamento de consulta CTe");
            // Returns at most statisticLot rows, ordered by ascending id.
            var statistics = _licenseService.ConsultStatistics(statisticLot);
            var license = _clientController.GetLastLicense();
            string token = _clientController.GetLastToken();

            // The statistics XML is built first because the CrossTalk body copies its StatisticID
            // into LicenseActivation.
            _log.DebugFormat("Criando Crosstalk de estatisticas CTe");
            //Create Xml statistics
            StatisticsXml statisticXml = CreateStatisticsXml(statistics, license, token); 

            //Create CrossTalk
            CrossTalkMessage crossTalk = CreateCrossTalkMessage(statisticXml, license, token);

            _log.Debug("Criando mensagem de CTe retorno.");

            // Min and Max throw on an empty sequence, so the id range and count are filled only
            // when rows exist; for twenty rows with ids 101 to 120 the result holds FirstId 101,
            // LastId 120 and LotCount 20. An empty lot returns only the message and leaves the id
            // fields unset.
            if (statistics.Count > 0)
                return new ProcessStatisticVO()
                {
                    CrossTalkMessage = crossTalk,
                    FirstId = statistics.Min(x => x.StatisticsId),
                    LastId = statistics.Max(x => x.StatisticsId),
                    LotCount = statistics.Count,
                };
            else
                return new ProcessStatisticVO()
                {
                    CrossTalkMessage = crossTalk,
                };
        }

        public void UpdateProcessedStatistics(ProcessStatisticVO processStatistic)
        {
            // Marks every unprocessed CTe row whose id is at most LastId, matching by id range
            // rather than by the rows of the lot.
            _licenseService.UpdateProcessedStatistics(processStatistic.LastId);
        }

        public ConnectorProxy GetProxy()
        {
            // Returns the stored proxy settings, or null when none are stored.
            return _licenseService.GetProxy();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Incoming (In) rows go under CTeIn grouped by destination CNPJ; outgoing (Out) rows go under CTeOut grouped by
        /// issuer CNPJ. Rows of any other document type are left out of both lists.
        /// </summary>
        private StatisticsXml CreateStatisticsXml(List<StatisticsVO> statistics, LicenseVO license, string token)
        {
            if (statistics.Count == 0)
            { 
                _log.Debug("Nenhum registro novo de estatistica encontrado para CTe");
                // With no rows, both tags are still produced, built as empty entries for the CTe
                // and CTeEntrada product codes.
                return GenerateProductNFeEmpty(license, token);
            }
            
            ///Todas as estatisticas para a tag productOut
            StatisticsXml statisticXml = new StatisticsXml();
            statisticXml.CTeOut = new ProductInOut()
            {
                LicenseID = license.LicenseId,
                Token = token,
                CNPJ = new List<Cnpj>()
            };
            
            ///Todas as estatisticas para a tag productIn
            statisticXml.CTeIn = new ProductInOut()
            {
                LicenseID = license.LicenseId,
                Token = token,
                CNPJ = new List<Cnpj>()
            };

            // The query orders rows by ascending id, so the last row carries the highest id of the
            // lot.
            statisticXml.StatisticID = statistics.LastOrDefault().StatisticsId;

            var CTeHostList = statistics.Where(x => x.DocumentType == DocumentTypeEnum.In)?.ToList();
            if (CTeHostList != null && CTeHostList.Count > 0)
            {
                // For example, three In rows with destination CNPJs A, A and B yield two entries,
                // one built from two rows and one from one row. Rows read with a null destination
                // CNPJ arrive as "0" and share one group.
                foreach (var Cnpjs in CTeHostList.GroupBy(x => x.CnpjDest))
                {
                    //Load and insert the product CnpjCTe
                    var itemProductInOut = StatisticCreator.ProcessInOut(Cnpjs.ToList(), Cnpjs.Key);
                    statisticXml.CTeIn.CNPJ.Add(itemProductInOut);
                }
            }

            // Out rows are grouped by issuer CNPJ instead, so a row's document type decides which
            // of its two CNPJs counts.
            var CTeGuestList = statistics.Where(x => x.DocumentType == DocumentTypeEnum.Out)?.ToList();
            if (CTeGuestList != null && CTeGuestList.Count > 0)
            {
                //Group CNPJs
                foreach (var Cnpjs in CTeGuestList.GroupBy(x => x.Cnpj))
                {
                    //Load and insert the product Cnpj
                    var itemProductInOut = StatisticCreator.ProcessInOut(Cnpjs.ToList(), Cnpjs.Key);
                    statisticXml.CTeOut.CNPJ.Add(itemProductInOut);
                }
            }

            return statisticXml;
        }

        /// <summary>
        /// Builds CTeOut under product code CTe and CTeIn under product code CTeEntrada, with no CNPJ
        /// entries.
        /// </summary>
        private StatisticsXml GenerateProductNFeEmpty(LicenseVO license, string token)
        {
            // StatisticID is not set here, so the LicenseActivation built for an empty lot carries
            // its default StatisticID.
            var statisticsXml = new StatisticsXml();

            statisticsXml.CTeOut = StatisticCreator.GenerateProductInOutEmpty(license, token, ProductCode.CTe);

            statisticsXml.CTeIn = StatisticCreator.GenerateProductInOutEmpty(license, token, ProductCode.CTeEntrada);

            return statisticsXml;
        }

        private CrossTalkMessage CreateCrossTalkMessage(StatisticsXml xmlStatistic, LicenseVO license, string lastToken)
        {
            // Takes the first enterprise of the first CTe or CTeEntrada product. If there is no such
            // product, the id is an empty string.
            var productPreMake = license.Products.Where(p => p.Code == (int)ProductCode.CTe || p.Code == (int)ProductCode.CTeEntrada);

            var vlEnterpriseId = productPreMake != null && productPreMake.Count() > 0
                                ? productPreMake.FirstOrDefault().Enterprises.FirstOrDefault().Identification
                                : string.Empty; 

            CrossTalkMessage crossTalk = new CrossTalkMessage();
            crossTalk.CrossTalkBody = new CrossTalkBody();
            crossTalk.CrossTalkBody.LicenseStatistcs = xmlStatistic;
            // LicenseActivation repeats the license id and the StatisticID that the statistics XML
            // already holds.
            crossTalk.CrossTalkBody.LicenseActivation = new LicenseActivation()
            {
                LicenseGuid = license.LicenseId,
                StatisticID = xmlStatistic.StatisticID
            };

            // The header is built fresh for each message, with a new GUID, the local current time
            // and the last token. The response code is HTTP 200 cast to a byte, and the process
            // code marks a statistics send.
            crossTalk.CrossTalkHeader = new CrossTalkHeader()
            {
                ResponseCode = (Byte)HttpStatusCode.OK,
                ResponseCodeMessage = "Processamento realizado com sucesso",
                ProcessCode = (int)ProcessCodeEnum.StatisticsSend,
                MessageType = (int)MessageTypeEnum.License,
                ExchangePattern = (Byte)ExchangePatternEnum.Request,
                ContentType = "text/xml",
                GUID = Guid.NewGuid(),
                DateTime = DateTime.Now,
                Token = lastToken,
                EnterpriseId = vlEnterpriseId,
            };
            return crossTalk;
        }

        #endregion

    }
}
