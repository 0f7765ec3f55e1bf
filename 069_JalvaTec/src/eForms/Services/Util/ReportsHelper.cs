/*
 * Writes document-monitor lists as semicolon-separated text into an in-memory stream. One overload
 * handles emitted documents and has several optional columns; the other handles entry documents
 * and has only the DFe total as optional. Each optional column is switched by the same flag in
 * both the header and the rows, which keeps the columns aligned. Values are written without
 * quoting or escaping. Each row begins with a newline instead of ending with one, so the output
 * has no trailing line break; with no header, the stream opens with a newline.
 */
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.Services.Util
{
    public static class ReportsHelper
    {
        /// <summary>
        /// Gerar o relatorio CSV do monitor de documentos
        /// </summary>
        /// <param name="documentList"></param>
        /// <param name="displayDestColumn"></param>
        /// <param name="displayLstRejColumn"></param>
        /// <param name="addHeader"></param>
        /// <returns></returns>
        public static MemoryStream GetMonitorCSVReport(List<LogDocumentManagerVO> documentList, bool displayDestColumn, bool displayLstRejColumn, bool addHeader, bool displayEmitCnpjColumn, bool displayTotalValueDFeColumn)
        {
            // Disposing the StreamWriter also closes this stream, so it is returned closed; its
            // bytes can still be read through ToArray.
            MemoryStream listBuilder = new MemoryStream();

            // With Encoding.UTF8 the writer emits a byte order mark at the start of the stream.
            using (var writer = new StreamWriter(listBuilder, Encoding.UTF8))
            {
                // Adiciona o cabeçalho
                if (addHeader)
                {
                    writer.Write("Série;");
                    writer.Write("Nº Documento;");
                    // A flag that is off writes an empty string here and skips the cell in each
                    // row, so header and rows keep the same column count.
                    writer.Write(displayEmitCnpjColumn ? "CNPJ Emitente;" : string.Empty);
                    writer.Write(displayDestColumn ? "Destinatário;" : string.Empty);
                    writer.Write("Tipo de Emissão;");
                    writer.Write("Data de Emissão;");
                    writer.Write("Status do Documento;");
                    writer.Write("Status do Último Evento;");
                    writer.Write("Cold;");
                    writer.Write("Impressão;");
                    writer.Write("DPEC/EPEC;");
                    writer.Write("Manifestação;");
                    writer.Write("Vlr Total (R$);");
                    writer.Write(displayTotalValueDFeColumn ? "Total (IS/IBS/CBS);" : string.Empty);
                    writer.Write("Última Interação;");
                    writer.Write("Pedido de Compra;");
                    writer.Write("Razão Social do Destinatário;");
                    writer.Write(displayLstRejColumn ? "Últ. Rejeição;" : string.Empty);
                }

                foreach (var document in documentList)
                {
                    writer.Write($"{Environment.NewLine}");
                    writer.Write($"{document.Serie};");
                    writer.Write($"{document.DocNumber};");
                    if (displayEmitCnpjColumn)
                        writer.Write($"{document.EmitCNPJ};");
                    if (displayDestColumn)
                        writer.Write($"{document.Dest};");
                    writer.Write($"{document.TypeEmission};");
                    // Dates use a fixed day/month/year pattern with 24-hour time.
                    writer.Write($"{document.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")};");
                    writer.Write($"{document.Status};");
                    // An empty or "false" LastEventStatus gives an empty cell, "error" gives
                    // Rejeitado, and any other value gives Vinculado.
                    writer.Write($"{((document.LastEventStatus.IsIn("false", string.Empty)) ? (string.Empty) : (document.LastEventStatus == "error" ? "Rejeitado" : "Vinculado"))};");
                    writer.Write($"{(document.Cold ? "Sim" : "Não")};");
                    writer.Write($"{(document.Printed ? "Sim" : "Não")};");
                    var dpecSt = string.Empty;
                    // Only these six EPEC statuses are described; any other value leaves the cell
                    // empty.
                    if (document.DPECEPEC.IsIn(LogDocumentStatusEnum.EPECAborted,
                                                LogDocumentStatusEnum.EPECAuthorized,
                                                LogDocumentStatusEnum.EPECBlocked,
                                                LogDocumentStatusEnum.EPECCreated,
                                                LogDocumentStatusEnum.EPECPendingSync,
                                                LogDocumentStatusEnum.EPECRejected))
                        dpecSt = document.DPECEPEC.GetDescription();
                    writer.Write($"{dpecSt};");
                    // An Unknown manifestation prints as an empty cell; any other value prints its
                    // description.
                    writer.Write($"{(document.LastManifestation == DataServices.XmlData.DocumentObjects.Events.EventEnum.Unknown ? string.Empty : document.LastManifestation.GetDescription())};");
                    // Null totals print as empty cells.
                    writer.Write($"{(document.TotalValue is null ? string.Empty : document.TotalValue.ToString())};");
                    if (displayTotalValueDFeColumn)
                        writer.Write($"{(document.TotalValueDFe is null ? string.Empty : document.TotalValueDFe.ToString())};");
                    writer.Write($"{document.LastInteraction.ToString("dd/MM/yyyy HH:mm:ss")};");
                    writer.Write($"{document.XPed};");
                    writer.Write($"{document.DestName};");
                    // The last cell has no trailing semicolon; with the flag off nothing is
                    // written, so the row ends on the semicolon after DestName. With every flag
                    // off, the header and each row both have 14 cells.
                    writer.Write($"{(displayLstRejColumn ? $"{document.LastRejection ?? string.Empty}" : string.Empty)}");
                }
            }

            return listBuilder;
        }


        /// <summary>
        /// Entry-document variant: the issuer and recipient CNPJ columns are always present, only
        /// the DFe total is optional, and the last rejection always closes the row.
        /// </summary>
        public static MemoryStream GetMonitorCSVReport(List<EntryDocumentManagerVO> documentList, bool addHeader, bool addTotalValueDFe)
        {
            MemoryStream listBuilder = new MemoryStream();

            using (var writer = new StreamWriter(listBuilder, Encoding.UTF8))
            {
                // Adiciona o cabeçalho
                if (addHeader)
                {
                    writer.Write("Data de Emissão;");
                    writer.Write("Série;");
                    writer.Write("Nº Documento;");
                    writer.Write("CNPJ Emitente;");
                    writer.Write("Razão Social;");
                    writer.Write("CNPJ Destinatário;");
                    writer.Write("Razão Social do Destinatário;");
                    writer.Write("Tipo de Emissão;");
                    writer.Write("Status do Documento;");
                    writer.Write("Status do Último Evento;");
                    writer.Write("Cold;");
                    writer.Write("Manifestação;");
                    writer.Write("Vlr Total (R$);");
                    writer.Write(addTotalValueDFe ? "Total (IS/IBS/CBS);" : string.Empty);
                    writer.Write("Última Interação;");
                    writer.Write("Pedido de Compra;");
                    writer.Write("Últ. Rejeição;");
                }

                foreach (var document in documentList)
                {
                    writer.Write($"{Environment.NewLine}");
                    writer.Write($"{document.EmissionDate.ToString("dd/MM/yyyy HH:mm:ss")};");
                    writer.Write($"{document.Serie};");
                    writer.Write($"{document.DocNumber};");
                    writer.Write($"{document.CnpjEmit};");
                    writer.Write($"{document.CorporateName};");
                    writer.Write($"{document.CnpjDest};");
                    writer.Write($"{document.DestName};");
                    writer.Write($"{document.TypeEmission};");
                    writer.Write($"{document.Status};");
                    writer.Write($"{((document.LastEventStatus.IsIn("false", string.Empty)) ? (string.Empty) : (document.LastEventStatus == "error" ? "Rejeitado" : "Vinculado"))};");
                    writer.Write($"{(document.Cold ? "Sim" : "Não")};");
                    writer.Write($"{(document.LastManifestation == DataServices.XmlData.DocumentObjects.Events.EventEnum.Unknown ? string.Empty : document.LastManifestation.GetDescription())};");
                    writer.Write($"{document.TotalValue.ToString()};");
                    // The header writes this column under the same flag, so both stay aligned.
                    if (addTotalValueDFe) writer.Write($"{document.TotalValueDFe.ToString()};");
                    writer.Write($"{document.LastInteraction.ToString("dd/MM/yyyy HH:mm:ss")};");
                    writer.Write($"{document.XPed};");
                    // The rejection is always written, with null printed as empty and no trailing
                    // semicolon.
                    writer.Write($"{(document.LastRejection is not null ? document.LastRejection : string.Empty)}");
                }
            }

            return listBuilder;
        }
    }
}
