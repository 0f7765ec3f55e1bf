/*
 * Builds the MDFe usage statistics message for license reporting. Process pulls one lot of
 * unprocessed statistics through the service layer and turns them into a StatisticsXml with
 * incoming and outgoing sections. It then wraps that, with the last license and token, in a
 * CrossTalkMessage. The returned ProcessStatisticVO carries the lowest and highest statistic ids
 * of the lot, and UpdateProcessedStatistics later takes that VO to mark rows up to its LastId as
 * processed. Until that second call the rows stay unprocessed, so calling Process again yields the
 * same lot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.License.Client.Controller;
using JalvaTec.License.Client.MDFe.Service;
using JalvaTec.License.Client.Manager;
using JalvaTec.License.Log;
using JalvaTec.License.Util;
using JalvaTec.License.VO;
using JalvaTec.License.VO.Enum;

namespace JalvaTec.License.Client.MDFe.Controller
{
    public class ClientMDFeController : ILicenseClient
    {
        private readonly ILog _log;
        private ILicenseClientService _licenseService;
        /// <summary>
        /// Stays null until the first Process call creates it; the constructor does not set it.
        /// </summary>
        private IClientServiceController _clientController;

        /// <summary>
        /// Building the service also builds the DAO, which creates or selects the shared database
        /// context, so constructing this controller already touches the database context manager.
        /// </summary>
        public ClientMDFeController()
        {
            _log = LicenseLogFactory.Instance.GetLogger("LicenseClientMDFe");
            _licenseService = new LicenseClientServiceImpl();
        }

        public ProcessStatisticVO Process(int statisticLot)
        {
            if (_clientController is null)
            {
                _clientController = new ClientServiceControllerImpl();
            }

            _log.DebugFormat("Iniciado processamento de consulta MDFe");
            // Returns at most statisticLot rows ordered by ascending statistic id, and may return
            // an empty list.
            var statsMDFe = _licenseService.ConsultStatistics(statisticLot);

            var license = _clientController.GetLastLicense();
            var token = _clientController.GetLastToken();

            _log.DebugFormat("Criando Crosstalk de estatisticas MDFe");

            // An empty lot still produces a message, built from empty product sections, so a
            // message is returned even when nothing is new.
            var xmlStatisticMDFe = CreateStatisticsXml(statsMDFe, license, token);

            var crossTalkStatistics = CreateCrossTalkMessage(xmlStatisticMDFe, license, token);

            _log.Debug("Criando mensagem de MDFe retorno.");

            // Ids and count are only filled when rows exist; for an empty lot they keep the VO's
            // defaults, and a later UpdateProcessedStatistics receives that default LastId.
            if (statsMDFe.Count > 0)
            {
                return new ProcessStatisticVO
                {
                    CrossTalkMessage = crossTalkStatistics,
                    FirstId = statsMDFe.Min(x => x.StatisticsId),
                    LastId = statsMDFe.Max(x => x.StatisticsId),
                    LotCount = statsMDFe.Count
                };
            }

            return new ProcessStatisticVO
            {
                CrossTalkMessage = crossTalkStatistics
            };
        }

        public void UpdateProcessedStatistics(ProcessStatisticVO processStatistic)
        {
            // Call only with the VO returned by Process, after its message has been used, since
            // only LastId is read and every pending MDFe row up to it is marked.
            _licenseService.UpdateProcessedStatistics(processStatistic.LastId);
        }

        #region CreateStatisticsMDFe

        /// <summary>
        /// Incoming rows are grouped by destination CNPJ and outgoing rows by issuer CNPJ, and
        /// StatisticCreator.ProcessInOut turns each group into one Cnpj entry. Rows whose
        /// DocumentType is neither In nor Out land in neither section.
        /// </summary>
        private StatisticsXml CreateStatisticsXml(List<StatisticsVO> statistics, LicenseVO license, string token)
        {
            if (statistics.Count == 0)
            {
                _log.Debug("Nenhum registro novo de estatistica encontrado para MDFe");
                return GenerateProductNFeEmpty(license, token);
            }

            var item = new StatisticsXml
            {
                MDFeIn = new ProductInOut
                {
                    LicenseID = license.LicenseId,
                    Token = token,
                    CNPJ = new List<Cnpj>()
                },
                MDFeOut = new ProductInOut
                {
                    LicenseID = license.LicenseId,
                    Token = token,
                    CNPJ = new List<Cnpj>()
                },
                StatisticID = statistics.LastOrDefault().StatisticsId
            };

            var statisticsIn = statistics.Where(x => x.DocumentType == DocumentTypeEnum.In).ToList();

            if (!(statisticsIn is null) && statisticsIn.Count > 0)
            {
                // Example: In rows with CnpjDest A, A and B give two entries, A built from two
                // rows and B from one; rows whose column was null were read as "0" and share one
                // group.
                foreach (var items in statisticsIn.GroupBy(x => x.CnpjDest))
                {
                    var cnpj = StatisticCreator.ProcessInOut(items.ToList(), items.Key);

                    item.MDFeIn.CNPJ.Add(cnpj);
                }
            }
            var statisticsOut = statistics.Where(x => x.DocumentType == DocumentTypeEnum.Out).ToList();

            if (!(statisticsOut is null) && statisticsOut.Count > 0)
            {
                foreach (var items in statisticsOut.GroupBy(x => x.Cnpj))
                {
                    var cnpj = StatisticCreator.ProcessInOut(items.ToList(), items.Key);

                    item.MDFeOut.CNPJ.Add(cnpj);
                }
            }

            return item;
        }

        /// <summary>
        /// Both sections carry the license and token but no statistics; StatisticID is left unset,
        /// so the activation in the message gets its default.
        /// </summary>
        private StatisticsXml GenerateProductNFeEmpty(LicenseVO license, string token)
        {
            return new StatisticsXml
            {
                MDFeIn = StatisticCreator.GenerateProductInOutEmpty(license, token, ProductCode.MDFeEntrada),
                MDFeOut = StatisticCreator.GenerateProductInOutEmpty(license, token, ProductCode.MDFe)
            };
        }
        #endregion

        #region CrossTalkMessage
        private CrossTalkMessage CreateCrossTalkMessage(StatisticsXml xmlStatistic, LicenseVO license, string lastToken)
        {
            // Only the first product with code 5 or 9 is used, and of it only the first
            // enterprise's Identification; with no such product EnterpriseId is empty.
            var produtoNFe = license.Products.Where(p => p.Code == 5 || p.Code == 9);

            var enterpriseId = produtoNFe != null && produtoNFe.Count() > 0
                ? produtoNFe.FirstOrDefault()
                            .Enterprises
                            .FirstOrDefault()
                            .Identification
                : string.Empty;

            // Apart from GUID, DateTime, Token and EnterpriseId, the header values are fixed; each
            // message gets a new GUID and the local time.
            return new CrossTalkMessage
            {
                CrossTalkBody = new CrossTalkBody
                {
                    LicenseStatistcs = xmlStatistic,
                    LicenseActivation = new LicenseActivation
                    {
                        LicenseGuid = license.LicenseId,
                        StatisticID = xmlStatistic.StatisticID
                    }
                },
                CrossTalkHeader = new CrossTalkHeader
                {
                    ResponseCode = 200,
                    ResponseCodeMessage = "Processamento realizado com sucesso",
                    ProcessCode = 1001,
                    MessageType = 100,
                    ExchangePattern = 1,
                    ContentType = "text/xml",
                    GUID = Guid.NewGuid(),
                    DateTime = DateTime.Now,
                    Token = lastToken,
                    EnterpriseId = enterpriseId
                }
            };
        }
        #endregion

        /// <summary>
        /// Reads the stored connector proxy settings through the service; the result is null when
        /// none are stored.
        /// </summary>
        public ConnectorProxy GetProxy()
        {
            return _licenseService.GetProxy();
        }
    }
}
