/*
 * Builds a statistics report as CSV text in memory and writes it to disk in one call.
 * CreateCSVFile writes a 12-column header from GetHeader, then one 12-column row per StatisticsVO.
 * Every cell goes through GetWriteableValue, which turns null values into empty cells, turns the
 * known enum types into Portuguese labels, and quotes any value that contains the separator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class StatisticsHelper : IStatisticsHelper
    {
        /// <summary>
        /// Cria um arquivo CSV com os dados das estatisticas
        /// </summary>
        /// <param name="statistics">Lista Estatisticas</param>
        /// <param name="fileName">Nome do Arquivo</param>
        /// <param name="separator">Separador no Arquivo</param>
        public void CreateCSVFile(List<StatisticsVO> statistics, string fileName, string separator)
        {
            StringBuilder fileOut = new StringBuilder();

            //write header columns
            string[] header = this.GetHeader(separator);
            fileOut.AppendLine(string.Join(separator, header));

            // An empty list still produces a file that holds only the header line.
            foreach (StatisticsVO li in statistics)
            {
                // The row must keep the same 12 positions as GetHeader so each value stays under
                // its matching column title.
                string[] writeLine = new string[12];

                writeLine[0] = this.GetWriteableValue(li.AccessKey, separator);
                writeLine[1] = this.GetWriteableValue(li.EmissionDate.ToString("dd/MM/yyyy"), separator);
                writeLine[2] = this.GetWriteableValue(li.CNPJStr, separator);
                writeLine[3] = this.GetWriteableValue(li.Model, separator);
                // Zero-padded to fixed widths: series 1 becomes "001", and document number 123
                // becomes "000000123".
                writeLine[4] = this.GetWriteableValue(li.Serie.ToString("D3"), separator);
                writeLine[5] = this.GetWriteableValue(li.DocNumber.ToString("D9"), separator);
                writeLine[6] = this.GetWriteableValue(li.CUf, separator);
                writeLine[7] = this.GetWriteableValue(li.Kind, separator);
                // An emission type code outside 1 to 5 leaves this empty, so the cell is written
                // blank.
                string emissionType = string.Empty;
                switch (li.EmissionType)
                {
                    case 1:
                        emissionType = "Normal";
                        break;
                    case 2:
                        emissionType = "Contingência FS";
                        break;
                    case 3:
                        emissionType = "Contingência SCAN";
                        break;
                    case 4:
                        // Code 4 is labelled by the model column: "Contingência EPEC" when it
                        // holds exactly "57", and "Contingência DPEC" otherwise. This reads the
                        // already formatted cell, so the model must be written before this point.
                        emissionType = writeLine[3] == "57" ? "Contingência EPEC" : "Contingência DPEC";
                        break;
                    case 5:
                        emissionType = "Contingência FSDA";
                        break;
                    default:
                        break;
                }

                writeLine[8] = this.GetWriteableValue(emissionType, separator);
                writeLine[9] = this.GetWriteableValue(li.DocType, separator);
                // A null or empty recipient CNPJ becomes an empty cell.
                writeLine[10] = this.GetWriteableValue(!string.IsNullOrEmpty(li.DestCnpj) ? li.DestCnpj.ToString() : "", separator);
                writeLine[11] = this.GetWriteableValue(li.TpAmb, separator);

                fileOut.AppendLine(string.Join(separator, writeLine));
            }

            // The text is encoded as ISO-8859-1 so the accented header and label text stays
            // single-byte. Any existing file at fileName is replaced.
            File.WriteAllText(fileName, fileOut.ToString(), Encoding.GetEncoding("iso-8859-1"));
        }

        /// <summary>
        /// Obtem uma linha para escrita no CSV
        /// </summary>
        /// <param name="obj">objeto</param>
        /// <param name="separator">Separador</param>
        /// <returns></returns>
        private string GetWriteableValue(object obj, string separator)
        {
            // Both null and database null give an empty cell, so nullable fields never print as
            // text.
            if (obj == null || obj == System.Convert.DBNull)
                return string.Empty;
            else if (obj.GetType() == typeof(StatisticsStatusEnum))
            {
                // Each enum label is passed back through this method as a string, so the separator
                // check on the final branch still applies to it.
                StatisticsStatusEnum status = (StatisticsStatusEnum)obj;

                switch (status)
                {
                    case StatisticsStatusEnum.Authorized:
                        return this.GetWriteableValue("Autorizado", separator);

                    case StatisticsStatusEnum.Cancelled:
                        return this.GetWriteableValue("Cancelado", separator);

                    case StatisticsStatusEnum.Forbidden:
                        return this.GetWriteableValue("Denegado", separator);

                    case StatisticsStatusEnum.Nullified:
                        return this.GetWriteableValue("Inutilizado", separator);

                    case StatisticsStatusEnum.Rejected:
                        return this.GetWriteableValue("Rejeitado", separator);
                    case StatisticsStatusEnum.Closed:
                        return this.GetWriteableValue("Encerrado", separator);
                    default:
                        // Enum values without a label become an empty cell instead of the enum's
                        // name.
                        return string.Empty;
                }
            }
            else if (obj.GetType() == typeof(StatisticsDocumentTypeEnum))
            {
                StatisticsDocumentTypeEnum docType = (StatisticsDocumentTypeEnum)obj;

                switch (docType)
                {
                    case StatisticsDocumentTypeEnum.Entrada:
                        return this.GetWriteableValue("Entrada", separator);

                    case StatisticsDocumentTypeEnum.Saida:
                        return this.GetWriteableValue("Saída", separator);

                    default:
                        return string.Empty;
                }
            }
            else if (obj.GetType() == typeof(AmbientTypeEnum))
            {
                AmbientTypeEnum ambient = (AmbientTypeEnum)obj;

                switch (ambient)
                {
                    case AmbientTypeEnum.Homologacao:
                        return this.GetWriteableValue("Homologação", separator);

                    case AmbientTypeEnum.Producao:
                        return this.GetWriteableValue("Produção", separator);

                    default:
                        return string.Empty;
                }
            }
            else
            {
                // A value that contains the separator is wrapped in double quotes. For example,
                // with separator ";", the value "a;b" is written as "a;b" inside quotes, while
                // "ab" is written as it is.
                return obj.ToString().IndexOf(separator) == -1 ? obj.ToString() : "\"" + obj.ToString() + "\"";
            }
        }

        /// <summary>
        /// Obtem o cabeçalho do CSV
        /// </summary>
        /// <param name="separator">Separador</param>
        /// <returns></returns>
        private string[] GetHeader(string separator)
        {
            string[] header = new string[12];

            header[0] = this.GetWriteableValue("Chave de acesso", separator);          
            header[1] = this.GetWriteableValue("Data de emissão", separator);
            header[2] = this.GetWriteableValue("CNPJ do emitente", separator);
            header[3] = this.GetWriteableValue("Modelo", separator);
            // This title is passed in with its quotes already in place, so they are written into
            // the header as given.
            header[4] = this.GetWriteableValue(@"""Série""", separator);
            header[5] = this.GetWriteableValue("N.º do documento", separator);
            header[6] = this.GetWriteableValue("UF", separator);
            header[7] = this.GetWriteableValue("Status Sefaz", separator);
            header[8] = this.GetWriteableValue("Tipo de emissão", separator);
            header[9] = this.GetWriteableValue("Tipo do documento", separator);
            header[10] = this.GetWriteableValue("CNPJ do destinatário", separator);
            header[11] = this.GetWriteableValue("Tipo do ambiente", separator);

            return header;
        }
    }
}
