/*
 * Persists statistics items through the statistics DAO and exports them as a CSV file. Write
 * methods open a connection, begin a transaction, get a DAO bound to both, do their work, and
 * commit. Read methods get a DAO bound to a connection only. A nullification XML covers a range of
 * document numbers: CreateNullifyStatisticsItems expands it into one item per number, and
 * InsertNullifyStatisticsItems upserts them all in a single transaction. CreateCSVFile writes a
 * header and one twelve-column row per item, turning enum values into Portuguese labels through
 * GetWriteableValue.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace JalvaTec.eForms.Services.Business.Statistics
{
    public class StatisticsServiceImpl : IStatisticsService, IBusinessService
    {
        public void InsertOrUpdateStatisticsItem(StatisticsItemVO statisticsItem)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);
                IStatisticsDAO statisticsDAO = (IStatisticsDAO)provider.GetDAO(DAOConst.StatisticsDAO, connection, transaction);
                // Upsert: the existence check and the write run on the same connection and
                // transaction.
                if (statisticsDAO.Exists(statisticsItem))
                {
                    statisticsDAO.UpdateStatisticsItem(statisticsItem);
                }
                else
                {
                    statisticsDAO.InsertStatisticsItem(statisticsItem);
                }
                // If the DAO throws, the commit line is never reached and the connection is
                // disposed by the using block.
                provider.CommitTransaction(transaction);
            }
        }

        public void InsertStatisticsItem(StatisticsItemVO statisticsItem)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);
                IStatisticsDAO statisticsDAO = (IStatisticsDAO)provider.GetDAO(DAOConst.StatisticsDAO, connection, transaction);
                statisticsDAO.InsertStatisticsItem(statisticsItem);

                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Builds nullified items in memory without saving them. Each item carries the CNPJ, model,
        /// series and UF read from the XML, plus one number from the range.
        /// </summary>
        public List<StatisticsItemVO> CreateNullifyStatisticsItems(string nullifyXml, bool isNFe, long jobId, int tpAmb)
        {
            List<StatisticsItemVO> statistics = new List<StatisticsItemVO>();
            Oblato.Parser.XmlManipulation xmlManipl = new Oblato.Parser.XmlManipulation();
            // TagSeek reads tag text by name from the raw XML string. Model, series and UF must be
            // numeric, or Convert.ToInt16 throws.
            string cnpj = xmlManipl.TagSeek(nullifyXml, "CNPJ");
            string completeCnpj = cnpj;
            string model = xmlManipl.TagSeek(nullifyXml, "mod");
            Int16 modelNumber = Convert.ToInt16(model);
            string serie = xmlManipl.TagSeek(nullifyXml, "serie");
            Int16 serieNumber = Convert.ToInt16(serie);
            string uf = xmlManipl.TagSeek(nullifyXml, "cUF");
            Int16 ufNumber = Convert.ToInt16(uf);
            string year = xmlManipl.TagSeek(nullifyXml, "ano");
            StatisticsTpAmb tpAmbStatics = (StatisticsTpAmb)((tpAmb == 1) ? 1 : 0);
            if (year.Length == 4)
                year = year.Substring(2, 2);
            // NFe nullifications carry nNFIni/nNFFin and the rest carry nCTIni/nCTFin. Both end up
            // in the same two variables.
            int nNFIni, nNFFin;
            if (isNFe)
            {
                nNFIni = Convert.ToInt32(xmlManipl.TagSeek(nullifyXml, "nNFIni"));
                nNFFin = Convert.ToInt32(xmlManipl.TagSeek(nullifyXml, "nNFFin"));
            }
            else
            {
                nNFIni = Convert.ToInt32(xmlManipl.TagSeek(nullifyXml, "nCTIni"));
                nNFFin = Convert.ToInt32(xmlManipl.TagSeek(nullifyXml, "nCTFin"));
            }

            ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory
                .Instance.GetService(ServiceConst.LogDocument);

            // The CNPJ is split into base, order and check digit for the log lookup below. If the
            // result is null, the null-conditional calls pass nulls to DocNumberFields.
            eForms.Services.Business.Processor.Core.CNPJCPFAlfanumerico cpfCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);

            // The range is inclusive: Ini 10 and Fin 12 give items for 10, 11 and 12. When Ini is
            // greater than Fin, the list is empty.
            for (int i = nNFIni; i <= nNFFin; i++)
            {
                StatisticsItemVO statisticsItem = new StatisticsItemVO();
                // The emission date is set to today's date, not taken from the XML.
                statisticsItem.EmissionDate = DateTime.Today;
                statisticsItem.Cnpj = completeCnpj;
                statisticsItem.Model = modelNumber;
                statisticsItem.Serie = serieNumber;
                statisticsItem.DocNumber = i;
                statisticsItem.Cuf = ufNumber;
                statisticsItem.Kind = StatisticsStatus.Nullified;
                statisticsItem.StatisticsDateTime = DateTime.Now;
                statisticsItem.DocType = StatisticsDocumentType.Saida;
                statisticsItem.TpAmb = tpAmbStatics;

                // The number is zero-padded to nine digits, so 42 becomes "000000042", to match
                // the key format used by the log document lookup.
                DocNumberFields fields = new DocNumberFields(cpfCnpj?.CnpjBase, cpfCnpj?.CnpjOrdem, cpfCnpj?.CnpjDv, model, serie, i.ToString().PadLeft(9, '0'));
                long docId = logDocumentService.FindLogDocumentIDByDocumentNumber(jobId, fields);
                // -1 means no log document was found for this number, and the item stays not
                // aborted.
                if (docId > -1)
                {
                    if (logDocumentService.HasStatus(docId, LogDocumentStatusEnum.SendAborted,
                        LogDocumentStatusEnum.ReturnAborted))
                      statisticsItem.Aborted = true;
                }

                statistics.Add(statisticsItem);
            }
            return statistics;
        }

        public void InsertNullifyStatisticsItems(string nullifyXml, bool isNFe, long jobId, int tpAmb)
        {
            // The items, including their log document lookups, are built before the connection
            // opens, so those lookups run outside this transaction.
            var statistics = CreateNullifyStatisticsItems(nullifyXml, isNFe, jobId, tpAmb);

            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);
                IStatisticsDAO statisticsDAO = (IStatisticsDAO)provider.GetDAO(DAOConst.StatisticsDAO, connection, transaction);
                // Each number is upserted on its own, so a range that was partly recorded before
                // updates the existing rows and inserts the rest.
                foreach (StatisticsItemVO item in statistics)
                {
                    if (statisticsDAO.Exists(item))
                    {
                        statisticsDAO.UpdateStatisticsItem(item);
                    }
                    else
                    {
                        statisticsDAO.InsertStatisticsItem(item);
                    }
                }
                provider.CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// Reads use a DAO bound only to the connection, with no transaction. The result is
        /// whatever list the DAO returns.
        /// </summary>
        public List<StatisticsItemVO> FindStatistics(int typeJob, DateTime initialEmissionDate, DateTime finalEmissionDate, bool allCNPJs, List<string> cnpjs)
        {
            List<StatisticsItemVO> results = null;
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IStatisticsDAO statisticsDAO = (IStatisticsDAO)provider.GetDAO(DAOConst.StatisticsDAO, connection);
                results = statisticsDAO.FindStatistics(typeJob, initialEmissionDate, finalEmissionDate, allCNPJs, cnpjs);
            }
            return results;
        }

        /// <summary>
        /// Delegates to the DAO's four-field existence check, which differs from the item-based
        /// Exists used by the upserts.
        /// </summary>
        public bool Exists(string cnpj, int serie, int docNum, int cUF)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                IStatisticsDAO statisticsDAO = (IStatisticsDAO)provider.GetDAO(DAOConst.StatisticsDAO, connection);
                return statisticsDAO.Exists(cnpj, serie, docNum, cUF);
            }
        }

        /// <summary>
        /// Builds the whole file in memory and then writes it in one call.
        /// </summary>
        public void CreateCSVFile(List<StatisticsItemVO> statistics, string fileName, string separator)
        {
            StringBuilder builder = new StringBuilder();

            string[] header = GetHeader(separator);

            builder.AppendLine(String.Join(separator, header));

            foreach (StatisticsItemVO item in statistics)
            {
                // Twelve columns, in the same order as GetHeader.
                string[] items = new string[12];
                items[0] = GetWriteableValue(item.AccessKey, separator);
                items[1] = GetWriteableValue(item.EmissionDate.ToString("dd/MM/yyyy"), separator);
                items[2] = GetWriteableValue(item.Cnpj, separator);
                items[3] = GetWriteableValue(item.Model, separator);
                // D3 and D9 zero-pad: series 1 becomes "001" and number 42 becomes "000000042".
                // The access key and CNPJ are written as stored.
                items[4] = GetWriteableValue(item.Serie.ToString("D3"), separator);
                items[5] = GetWriteableValue(item.DocNumber.ToString("D9"), separator);
                items[6] = GetWriteableValue(item.Cuf, separator);
                items[7] = GetWriteableValue(item.Kind, separator);
                string emissioEvent = String.Empty;
                // Only codes 1 to 8 have labels. Any other value, such as 0 on an item whose
                // emission type was never set, gives an empty cell.
                switch (item.EmissionType)
                {
                    case 1:
                        emissioEvent = "Normal";
                        break;
                    case 2:
                        emissioEvent = "Contingência FS";
                        break;
                    case 3:
                        emissioEvent = "Contingência SCAN";
                        break;
                    case 4:
                        emissioEvent = "Contingência DPEC/EPEC";
                        break;
                    case 5:
                        emissioEvent = "Contingência FSDA";
                        break;
                    case 6:
                        emissioEvent = "Contingência SVC-AN";
                        break;
                    case 7:
                        emissioEvent = "Contingência SVC-RS";
                        break;
                    case 8:
                        emissioEvent = "Contingência SVC-SP";
                        break;
                }
                items[8] = GetWriteableValue(emissioEvent, separator);
                items[9] = GetWriteableValue(item.DocType, separator);
                items[10] = GetWriteableValue(item.DestCNPJ, separator);
                items[11] = GetWriteableValue(item.TpAmb, separator);

                builder.AppendLine(String.Join(separator, items));
            }

            // WriteAllText replaces any existing file. The ISO-8859-1 encoding lets the accented
            // labels be written as single bytes.
            System.IO.File.WriteAllText(fileName, builder.ToString(), Encoding.GetEncoding("iso-8859-1"));
        }

        /// <summary>
        /// Null or DBNull gives an empty cell. The three known enums are mapped to labels, which
        /// are passed back through this method so they follow the same quoting rule. Any other
        /// value is written with ToString and wrapped in double quotes only if it contains the
        /// separator: with "," as separator, "a,b" is written as "a,b" in quotes.
        /// </summary>
        private string GetWriteableValue(Object obj, string separator)
        {
            if (obj == null || obj == Convert.DBNull)
                return String.Empty;

            // The type must match exactly. An enum value without a case below gives an empty
            // string, not its name.
            if (obj.GetType() == typeof(StatisticsStatus))
            {
                StatisticsStatus status = (StatisticsStatus)obj;
                switch (status)
                {
                    case StatisticsStatus.Authorized:
                        return GetWriteableValue("Autorizado", separator);

                    case StatisticsStatus.Cancelled:
                        return GetWriteableValue("Cancelado", separator);

                    case StatisticsStatus.Forbidden:
                        return GetWriteableValue("Denegado", separator);

                    case StatisticsStatus.Nullified:
                        return GetWriteableValue("Inutilizado", separator);

                    case StatisticsStatus.Rejected:
                        return GetWriteableValue("Rejeitado", separator);

                    case StatisticsStatus.Closed:
                        return GetWriteableValue("Encerrado", separator);

                    default:
                        return String.Empty;
                }
            }

            else if (obj.GetType() == typeof(StatisticsDocumentType))
            {
                StatisticsDocumentType docType = (StatisticsDocumentType)obj;
                switch (docType)
                {
                    case StatisticsDocumentType.Entrada:
                        return GetWriteableValue("Entrada", separator);


                    case StatisticsDocumentType.Saida:
                        return GetWriteableValue("Saída", separator);

                    default:
                        return String.Empty;
                }
            }
            else if (obj.GetType() == typeof(StatisticsTpAmb))
            {
                StatisticsTpAmb tpAmb = (StatisticsTpAmb)obj;
                switch (tpAmb)
                {
                    case StatisticsTpAmb.Homologacao:
                        return GetWriteableValue("Homologação", separator);


                    case StatisticsTpAmb.Producao:
                        return GetWriteableValue("Produção", separator);

                    default:
                        return String.Empty;
                }
            }
            else
            {
                // Numbers such as Model and Cuf also reach this branch and are written with their
                // default ToString form.
                if (obj.ToString().IndexOf(separator) == -1)
                    return obj.ToString();
                else
                    return "\"" + obj.ToString() + "\"";
            }
        }

        /// <summary>
        /// The header labels go through GetWriteableValue too, so a label containing the separator
        /// is quoted the same way as data.
        /// </summary>
        private string[] GetHeader(string separator)
        {
            string[] items = new string[12];

            items[0] = GetWriteableValue("Chave de acesso", separator);
            items[1] = GetWriteableValue("Data de emissão", separator);
            items[2] = GetWriteableValue("CNPJ do emitente", separator);
            items[3] = GetWriteableValue("Modelo", separator);
            items[4] = GetWriteableValue("Série", separator);
            items[5] = GetWriteableValue("N.º do documento", separator);
            items[6] = GetWriteableValue("UF", separator);
            items[7] = GetWriteableValue("Status Sefaz", separator);
            items[8] = GetWriteableValue("Tipo de emissão", separator);
            items[9] = GetWriteableValue("Tipo do documento", separator);
            items[10] = GetWriteableValue("CNPJ do destinatário", separator);
            items[11] = GetWriteableValue("Tipo do ambiente", separator);

            return items;
        }
    }
}
