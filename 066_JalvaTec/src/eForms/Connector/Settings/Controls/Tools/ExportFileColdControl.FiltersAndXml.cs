/*
 * Builds export filters and writes XML files for the cold-storage export screen, and handles the
 * input checks behind it. Input text is cleaned and checked on each change through
 * ValueChangedControl, DoOperation and ValidateCnpjCpf, and this enables or disables the process
 * button. MountFilters turns the access key, the date period and the free-text number, series and
 * CNPJ/CPF fields into ExportFilterVO objects, using MountDocNumberSerieFilter and
 * MountCnpjCpfFilter for the list, range and document-size rules. GenerateXmlFiles then loads the
 * matching rows by OID, picks a target folder with ChangeDirectory and sends each row to the
 * authorization, cancellation or event writers. Those writers all end in WriteXmlFile and update
 * the shared file counters, _progress and the progress bar and status label.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TORRELIO.Certificado.Sdk.Consulta;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.New.Core.Business.Services.OutputConnection;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ExportCold;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Util;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class ExportFileColdControl : UserControl
    {
        /// <summary>
        /// Returns an empty string when the value is acceptable, otherwise a message naming the
        /// first bad entry. Entries are split on ';' with empty ones dropped, and each must have 8,
        /// 11 or 14 characters. For example, "12345678;123" fails on "123".
        /// </summary>
        private string ValidateCnpjCpf(string campo, string cnpjCpf)
        {
            // Blank input counts as valid, because the field is optional.
            if (string.IsNullOrWhiteSpace(cnpjCpf))
            {
                return string.Empty;
            }

            string[] lista = cnpjCpf.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // The multi-entry and single-entry branches apply the same length rule. Input made
            // only of separators, such as ";;", leaves no entries and passes.
            if (lista.Length > 1)
            {
                foreach (string doc in lista)
                {
                    if (doc.Length != 8 && doc.Length != 11 && doc.Length != 14)
                    {
                        return "O valor " + doc + " é inválido para o campo " + campo + ".";
                    }
                }
            }
            else if (lista.Length == 1 && lista[0].Length != 8 && lista[0].Length != 11 && lista[0].Length != 14)
            {
                return "O valor " + lista[0] + " é inválido para o campo " + campo + ".";
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns true as soon as any row in dtColdConnections has its "selecionada" flag set. The
        /// cast expects that column to hold a bool.
        /// </summary>
        private bool ExistColdSelected()
        {
            foreach (DataRow coldRow in dtColdConnections.Rows)
            {
                if ((bool)coldRow["selecionada"])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Re-runs the form validation after an input change. The process button is enabled only
        /// when ValidateFill returns a blank message, and in that case the shared message area is
        /// cleared.
        /// </summary>
        private void DoOperation()
        {
            string validateFill = ValidateFill();
            if (!string.IsNullOrWhiteSpace(validateFill))
            {
                btnProcess.Enabled = false;
                ConnectorMain.Instance.ShowMessage(validateFill, MessageEnum.Error);
            }
            else
            {
                btnProcess.Enabled = true;
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }

            // Runs in both branches, so the total-documents button state follows every change
            // whether or not the form is valid.
            StatusButtonTotalDocuments();
        }

        /// <summary>
        /// Shared change handler: it cleans the editor's text first, so validation sees the cleaned
        /// value. Senders that are not UltraTextEditor become null and skip the cleaning step.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            RemoveCaracters(sender as UltraTextEditor);

            DoOperation();
        }

        /// <summary>
        /// Keeps only the allowed characters in editors tagged "onlyNumber" or "onlyNumber1". Both
        /// tags allow digits and ';', and only "onlyNumber" also allows ':' for ranges. For
        /// example, "12a:3;4" becomes "12:3;4" under "onlyNumber" and "123;4" under "onlyNumber1".
        /// Editors without a tag, or with any other tag, are left unchanged.
        /// </summary>
        private void RemoveCaracters(UltraTextEditor field)
        {
            if (field == null || field.Tag == null)
            {
                return;
            }

            List<char> chars = new List<char> { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', ';' };

            if (field.Tag.ToString() == "onlyNumber" || field.Tag.ToString() == "onlyNumber1")
            {
                if (field.Tag.ToString() == "onlyNumber")
                {
                    chars.Add(':');
                }

                string fieldText = field.Text;
                List<char> fieldFiltered = new List<char>();

                for (int i = 0; i < fieldText.Length; i++)
                {
                    if (fieldText[i].IsIn(chars.ToArray()))
                    {
                        fieldFiltered.Add(fieldText[i]);
                    }
                }

                field.Text = string.Join("", fieldFiltered);
            }
        }

        /// <summary>
        /// Maps the file-type combo (1 = xml, anything else = pdf) and the export-type combo's
        /// first cell to a DocumentTypeEnum. Any index not covered by a case falls through to
        /// AuthXml.
        /// </summary>
        private DocumentTypeEnum GetDocumentTypeExport()
        {
            int fileTypeValue = (int)cbFileType.SelectedRow.Cells[0].Value;  // 1 = xml | 2 = pdf

            if (fileTypeValue == 1)  // xml
            {
                switch ((int)cbExportType.SelectedRow.Cells[0].Value)
                {
                    case 0: return DocumentTypeEnum.AuthXml;
                    case 1: return DocumentTypeEnum.CancelXml;
                    case 2: return DocumentTypeEnum.AllEventXml;
                    case 3: return DocumentTypeEnum.OnlyLastEventXml;
                    case 4: return DocumentTypeEnum.AuthCancXml;
                }
            }
            else  // pdf
            {
                switch ((int)cbExportType.SelectedRow.Cells[0].Value)
                {
                    case 0: return DocumentTypeEnum.DacteDanfeDamdfePdf;
                    case 1: return DocumentTypeEnum.DacteDanfeDamdfeAndDocPdf;
                    case 2: return DocumentTypeEnum.OnlyDocPdf;
                }
            }

            return DocumentTypeEnum.AuthXml;
        }

        /// <summary>
        /// Collects the "id" of every selected cold connection row, in table order. The result is
        /// empty when none are selected.
        /// </summary>
        private List<int> GetColdSelecteds()
        {
            var result = new List<int>();

            foreach (DataRow coldRow in dtColdConnections.Rows)
            {
                if ((bool)coldRow["selecionada"])
                {
                    result.Add((int)coldRow["id"]);
                }
            }

            return result;
        }

        /// <summary>
        /// Masks an 8-character CNPJ root as "12.345.678" from "12345678". Callers pass only
        /// 8-character entries, which the three Substring calls require.
        /// </summary>
        private string FormatCNPJRaiz(string cnpj)
        {
            return cnpj.Substring(0, 2) + "." + cnpj.Substring(2, 3) + "." + cnpj.Substring(5, 3);
        }

        /// <summary>
        /// Formats an 11-digit CPF as 000.000.000-00. Going through double drops leading zeros, and
        /// the zero-padded format puts them back: "01234567890" becomes 1234567890 and then
        /// "012.345.678-90". Null or empty input is returned as is.
        /// </summary>
        public string FormatCPF(string cpf)
        {
            if (string.IsNullOrEmpty(cpf))
            {
                return cpf;
            }

            double dbl = Convert.ToDouble(cpf);

            return dbl.ToString(@"000\.000\.000\-00");
        }

        /// <summary>
        /// Builds the filter list for one document kind. When an access key is given, the emitter
        /// CNPJ, number, series and (for NF-e and MDF-e) emission type are cut from it. A period
        /// filter is added when dtBegin has a value. Free-text number, series and party CNPJ/CPF
        /// fields each add a filter only when they produce one. Key-derived and free-field filters
        /// can both be present for the same column, such as EMIT_CNPJ.
        /// </summary>
        private List<ExportFilterVO> MountFilters(SpecialMetadataKind specialKind, string documentKey, DateTime? dtBegin, DateTime? dtEnd, string documentNumber, string serie, string cnpjEmitente, string cnpjDest, string cnpjRemetente, string cnpjRecebedor, string cnpjExpedidor, string cnpjTomador)
        {
            List<ExportFilterVO> filters = new List<ExportFilterVO>();

            // Positions follow the 44-digit access key layout: CNPJ at 6–19, series at 22–24,
            // number at 25–33 and emission type at 34. A shorter key would make Substring throw.
            if (string.IsNullOrEmpty(documentKey) == false)
            {
                // Cnpj emitente
                string cnpj = documentKey.Substring(6, 14);
                ExportCnpjFilterVO cnpjVo = new ExportCnpjFilterVO("EMIT_CNPJ", DbType.String);
                cnpjVo.Cnpjs.Add(cnpj.ApplyCnpjMask());
                filters.Add(cnpjVo);

                // Número nota
                string numero = documentKey.Substring(25, 9);

                string numeroColumnName = "IDE_NNF";
                // The number column depends on the document kind: IDE_NNF for NF-e, IDE_NCT for
                // every CT-e variant and IDE_NMDF for MDF-e. IDE_NNF stays the default for any
                // other kind.
                switch (specialKind)
                {
                    case SpecialMetadataKind.NFe:
                        numeroColumnName = "IDE_NNF";
                        break;

                    case SpecialMetadataKind.CTe:
                    case SpecialMetadataKind.CTeOS:
                    case SpecialMetadataKind.CTeSimp:
                        numeroColumnName = "IDE_NCT";
                        break;

                    case SpecialMetadataKind.MDFe:
                        numeroColumnName = "IDE_NMDF";
                        break;
                }

                filters.Add(new ExportSimpleFilterVO(numeroColumnName, numero, DbType.Int32));

                // Série nota
                string serieChave = documentKey.Substring(22, 3);
                filters.Add(new ExportSimpleFilterVO("IDE_SERIE", serieChave, DbType.Int32));

                // Tipo de emissão (), NF-e e MDF-e apenas pois as informações são carregadas da chave
                if (specialKind.IsEqualsAny(SpecialMetadataKind.NFe, SpecialMetadataKind.MDFe))
                {
                    string tipoEmissao = documentKey.Substring(34, 1);
                    filters.Add(new ExportSimpleFilterVO("IDE_TPEMIS", tipoEmissao, DbType.String));
                }
            }

            // Período
            if (dtBegin.HasValue)
            {
                // Coluna de feltro de data por documento
                string periodColumnName = null;
                // NF-e filters on IDE_DEMI and the CT-e and MDF-e kinds on IDE_DHEMI. Any other
                // kind leaves the column null.
                switch (specialKind)
                {
                    case SpecialMetadataKind.NFe:
                        periodColumnName = "IDE_DEMI";
                        break;

                    case SpecialMetadataKind.CTe:
                    case SpecialMetadataKind.CTeOS:
                    case SpecialMetadataKind.CTeSimp:
                        periodColumnName = "IDE_DHEMI";
                        break;

                    case SpecialMetadataKind.MDFe:
                        periodColumnName = "IDE_DHEMI";
                        break;
                }

                // Uses whole days: the range runs from midnight of dtBegin to 23:59:59 of dtEnd,
                // so a one-day search with the same begin and end date still covers that whole
                // day. dtEnd is read through .Value here.
                ExportRangeFilterVO periodVo = new ExportRangeFilterVO(periodColumnName, DbType.DateTime) { MinValue = dtBegin.Value.Date, MaxValue = dtEnd.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59) };
                filters.Add(periodVo);
            }

            // === Campos livres ===

            // Número
            if (!string.IsNullOrWhiteSpace(documentNumber))
            {
                // Drops a single trailing ':' or ';' left while typing, so "10:" becomes a plain
                // number and "1;2;" becomes a two-item list.
                if (documentNumber.Last().IsIn(':', ';'))
                {
                    documentNumber = documentNumber.Remove(documentNumber.Length - 1);
                }

                string documentNumberColumnName = "IDE_NNF";
                switch (specialKind)
                {
                    case SpecialMetadataKind.NFe:
                        documentNumberColumnName = "IDE_NNF";
                        break;

                    case SpecialMetadataKind.CTe:
                    case SpecialMetadataKind.CTeOS:
                    case SpecialMetadataKind.CTeSimp:
                        documentNumberColumnName = "IDE_NCT";
                        break;

                    case SpecialMetadataKind.MDFe:
                        documentNumberColumnName = "IDE_NMDF";
                        break;
                }

                // May return null for input such as ":5", which has no usable range. In that case
                // no number filter is added.
                var numberFilter = MountDocNumberSerieFilter(documentNumberColumnName, documentNumber);
                if (numberFilter != null)
                {
                    filters.Add(numberFilter);
                }
            }

            // Série
            if (!string.IsNullOrWhiteSpace(serie))
            {
                if (serie.Last().IsIn(':', ';'))
                {
                    serie = serie.Remove(serie.Length - 1);
                }

                string serieColumnName = "IDE_SERIE";
                var serieFilter = MountDocNumberSerieFilter(serieColumnName, serie);
                if (serieFilter != null)
                {
                    filters.Add(serieFilter);
                }
            }

            // Emitter CNPJ entries of 8 characters go to the root list and those of 14 to the full
            // list. Entries of any other length are ignored, and the filter is still added when
            // its lists end up empty.
            if (!string.IsNullOrEmpty(cnpjEmitente))
            {
                ExportCnpjFilterVO cnpjVo = new ExportCnpjFilterVO("EMIT_CNPJ", DbType.String);

                var cnpjs = cnpjEmitente.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                if (cnpjs.Length > 0)
                {
                    foreach (var cnpj in cnpjs)
                    {
                        if (cnpj.Length == 8)
                        {
                            cnpjVo.CnpjsRaiz.Add(FormatCNPJRaiz(cnpj));
                        }

                        if (cnpj.Length == 14)
                        {
                            cnpjVo.Cnpjs.Add(cnpj.ApplyCnpjMask());
                        }
                    }

                    filters.Add(cnpjVo);
                }
            }

            // Each party field becomes a combined CNPJ/CPF filter on its own pair of columns.
            // Empty fields return null and are skipped.
            var filterDest = MountCnpjCpfFilter("DEST_CNPJ", "DEST_CPF", cnpjDest);
            if (filterDest != null)
            {
                filters.Add(filterDest);
            }

            var filterRemetente = MountCnpjCpfFilter("REM_CNPJ", "REM_CPF", cnpjRemetente);
            if (filterRemetente != null)
            {
                filters.Add(filterRemetente);
            }

            var filterRecebedor = MountCnpjCpfFilter("RECEB_CNPJ", "RECEB_CPF", cnpjRecebedor);
            if (filterRecebedor != null)
            {
                filters.Add(filterRecebedor);
            }

            var filterExpedidor = MountCnpjCpfFilter("EXPED_CNPJ", "EXPED_CPF", cnpjExpedidor);
            if (filterExpedidor != null)
            {
                filters.Add(filterExpedidor);
            }

            var filterTomador = MountCnpjCpfFilter("TOMADOR_CNPJ", "TOMADOR_CPF", cnpjTomador);
            if (filterTomador != null)
            {
                filters.Add(filterTomador);
            }

            // somente documentos sequencia 1
            filters.Add(new ExportSimpleFilterVO("DOCSEQUENCE", "1", DbType.Int16));

            return filters;
        }

        /// <summary>
        /// Picks the filter shape from the separators. ';' is checked first, so "1;2;3" becomes a
        /// list filter and a value with both separators is split only on ';'. ':' gives a range,
        /// where "10:20" becomes Min 10 and Max 20 and any third part is ignored. A value with
        /// neither becomes one exact match. It returns null when the split leaves no list items or
        /// fewer than two range parts.
        /// </summary>
        private ExportFilterVO MountDocNumberSerieFilter(string columnName, string fieldValue)
        {
            if (fieldValue.Contains(";"))
            {
                var split = fieldValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                if (split.Length > 0)
                {
                    var filter = new ExportListFilterVO(columnName, DbType.Int32);
                    foreach (var item in split)
                    {
                        filter.Values.Add(item);
                    }

                    return filter;
                }
            }
            else if (fieldValue.Contains(":"))
            {
                var split = fieldValue.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (split.Length > 1)
                {
                    return new ExportRangeFilterVO(columnName, DbType.Int32) { MinValue = split[0], MaxValue = split[1] };
                }
            }
            else
            {
                return new ExportSimpleFilterVO(columnName, fieldValue, DbType.Int32);
            }

            return null;
        }

        /// <summary>
        /// Sorts each ';'-separated entry by length: 8 as a CNPJ root, 11 as a CPF and 14 as a full
        /// CNPJ, each formatted before it is added. Entries of any other length are dropped
        /// silently. The filter is returned whenever there is at least one entry, even if all its
        /// lists stay empty.
        /// </summary>
        private ExportFilterVO MountCnpjCpfFilter(string cnpjColumnName, string cpfColumnName, string fieldValue)
        {
            if (!string.IsNullOrEmpty(fieldValue))
            {
                ExportCnpjCpfFilterVO filter = new ExportCnpjCpfFilterVO(cnpjColumnName, cpfColumnName, DbType.String);
                var split = fieldValue.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                if (split.Length > 0)
                {
                    foreach (var cnpj in split)
                    {
                        if (cnpj.Length == 8)
                        {
                            filter.CnpjsRaiz.Add(FormatCNPJRaiz(cnpj));
                        }

                        if (cnpj.Length == 11)
                        {
                            filter.Cpfs.Add(FormatCPF(cnpj));
                        }

                        if (cnpj.Length == 14)
                        {
                            filter.Cnpjs.Add(cnpj.ApplyCnpjMask());
                        }
                    }

                    return filter;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes one authorization XML for a row. It picks the document column by kind and skips
        /// the row when XML_AUT is blank, so _filesCreated counts only files actually written.
        /// </summary>
        private void GenerateAuthXml(DataRow register, SpecialMetadataKind coldType, bool simplifiedHeader, ColdConnectionVO cold, string folder)
        {
            string xmlDoc = null, xmlAut = null;
            switch (coldType)
            {
                case SpecialMetadataKind.NFe: xmlDoc = register["XML_NFE"].ToString(); break;
                case SpecialMetadataKind.CTe:
                case SpecialMetadataKind.CTeSimp:
                case SpecialMetadataKind.CTeOS: xmlDoc = register["XML_CTE"].ToString(); break;
                case SpecialMetadataKind.MDFe: xmlDoc = register["XML_MDFE"].ToString(); break;
            }

            xmlAut = register["XML_AUT"].ToString();

            if (string.IsNullOrWhiteSpace(xmlAut))
            {
                return;
            }
            
            // Both columns are stored compressed and must be decompressed before any parsing.
            xmlDoc = JalvaTec.Util.Compression.DeCompress(xmlDoc);
            xmlAut = JalvaTec.Util.Compression.DeCompress(xmlAut);

            // Only for NF-e are the NFe element and the infProt protocol element pulled out of the
            // stored XML before merging. The other kinds pass their full stored XML on.
            if (coldType == SpecialMetadataKind.NFe)
            {
                xmlDoc = XDocument.Parse(xmlDoc).FindElement("NFe").ToString();
                xmlAut = XDocument.Parse(xmlAut).FindElement("infProt", true).ToString();
            }

            xmlDoc = HelperXml.RemoveExtraDocuments(xmlDoc);
            xmlDoc = JalvaTec.Util.uUtil.FixSpacesAndNamespaceSignature(xmlDoc);
            // Joins the document and authorization into the exported XML, with the header chosen
            // by simplifiedHeader.
            xmlDoc = B2BHelper.GetXmlB2B(xmlDoc, xmlAut, -1, simplifiedHeader);

            WriteXmlFile(xmlDoc, coldType, register, DocumentTypeEnum.AuthXml, cold, folder);
            _filesCreated++;
        }

        /// <summary>
        /// Exports cancellation data only for rows whose status column holds 101. The status column
        /// name depends on the document kind.
        /// </summary>
        private void GenerateCancXml(DataRow register, SpecialMetadataKind coldType, string tableName, ColdConnectionVO cold, string folder)
        {
            int status = 0;
            switch (coldType)
            {
                case SpecialMetadataKind.NFe: status = Convert.ToInt32(register["STATUSNFE"]); break;
                case SpecialMetadataKind.CTe:
                case SpecialMetadataKind.CTeSimp:
                case SpecialMetadataKind.CTeOS:
                    status = Convert.ToInt32(register["STATUS_CTE"]);
                    break;

                case SpecialMetadataKind.MDFe: status = Convert.ToInt32(register["STATUS_MDFE"]); break;
            }

            if (status != 101)
            {
                return;
            }

            var xmlCanc = register["XML_CANC"].ToString();

            // primeiro validar se a coluna de cancelamento já traz os dados completos do cancelamento
            xmlCanc = JalvaTec.Util.Compression.DeCompress(xmlCanc.Replace("\'", ""));
            if (!string.IsNullOrWhiteSpace(xmlCanc))
            {
                WriteXmlFile(xmlCanc, coldType, register, DocumentTypeEnum.CancelXml, cold, folder);
                _cancelFilesCreated++;
                return;
            }

            // caso não, buscar na tabela de eventos
            var oid = Convert.ToInt64(register["OID"]);
            // Fallback: writes the row's events of types 1, 6 and 8 from the event table. They are
            // named and counted as event files (_eventsFilesCreated), not as cancellations.
            if (_coldService.HaveEventsByOid(oid, tableName))
            {
                IList<ColdNFeEventVO> events = _coldService.FindEventsByOid(oid, tableName).Where(e => e.TpEvento == 1 || e.TpEvento == 6 || e.TpEvento == 8).ToList();
                if (events.Count > 0)
                {
                    foreach (ColdNFeEventVO evt in events)
                    {
                        evt.XmlProcEvento = JalvaTec.Util.uUtil.FixSpacesAndNamespaceSignature(evt.XmlProcEvento);
                        WriteXmlFile(evt.XmlProcEvento, coldType, register, DocumentTypeEnum.AllEventXml, cold, folder);
                        _eventsFilesCreated++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the base folder unchanged unless grouping is on. With grouping it builds
        /// folder\&lt;EMIT_CNPJ&gt;\&lt;yyyy-MM&gt; from the same date column MountFilters uses for
        /// the period. A row whose date does not convert would throw in Convert.ToDateTime.
        /// </summary>
        private string ChangeDirectory(string folder, SpecialMetadataKind coldType, DataRow register, bool groupFoldder)
        {
            if (!groupFoldder)
            {
                return folder;
            }

            string cnpj = register["EMIT_CNPJ"].ToString();
            string date = null;
            switch (coldType)
            {
                case SpecialMetadataKind.NFe: date = register["IDE_DEMI"].ToString(); break;
                case SpecialMetadataKind.CTe:
                case SpecialMetadataKind.CTeSimp:
                case SpecialMetadataKind.CTeOS:
                    date = register["IDE_DHEMI"].ToString();
                    break;

                case SpecialMetadataKind.MDFe: date = register["IDE_DHEMI"].ToString(); break;
            }

            return Path.Combine(folder, cnpj, Convert.ToDateTime(date).ToString("yyyy-MM"));
        }

        /// <summary>
        /// Processes one batch of OIDs. The abort flag is checked once before the batch is loaded,
        /// so a batch already in progress runs to its end. Progress bar and status updates go
        /// through Invoke so that they run on the controls' UI thread. _progress goes up once per
        /// row whether or not any file was written.
        /// </summary>
        private void GenerateXmlFiles(List<long> ids, DocumentTypeEnum exportType, SpecialMetadataKind coldType, string tableName, ColdConnectionVO cold, string folder, bool simplifiedHeader, bool groupFolder)
        {
            if (_abort)
            {
                lblStatus.Invoke(new DelSetStatus(SetStatus), "A exportação foi interrompida...");
                return;
            }

            // Loads all rows for the given OIDs in one call and keys them on the OID column.
            DataTable dtRegisters = _coldService.RetrieveToExport(tableName, "OID", "OID", ids).Tables[0];

            foreach (DataRow registro in dtRegisters.Rows)
            {
                string dir = ChangeDirectory(folder, coldType, registro, groupFolder);

                switch (exportType)
                {
                    case DocumentTypeEnum.AuthXml:
                        GenerateAuthXml(registro, coldType, simplifiedHeader, cold, dir);
                        _progress++;
                        pBar.Invoke(new DelSetProgressBarValue(IncrementProgressBarValue));
                        lblStatus.Invoke(new DelSetStatus(SetStatus), string.Format("Realizando exportação da autorização dos documentos {0} de {1}...", _progress, _totalRegisters));
                        break;
                    case DocumentTypeEnum.AuthCancXml:
                        // Authorization and cancellation both write into the same folder that
                        // ChangeDirectory chose for the row.
                        GenerateAuthXml(registro, coldType, simplifiedHeader, cold, dir);
                        GenerateCancXml(registro, coldType, tableName, cold, dir);
                        _progress++;
                        pBar.Invoke(new DelSetProgressBarValue(IncrementProgressBarValue));
                        lblStatus.Invoke(new DelSetStatus(SetStatus), string.Format("Realizando exportação da autorização e cancelamento dos documentos {0} de {1}...", _progress, _totalRegisters));
                        break;

                    case DocumentTypeEnum.CancelXml:
                        GenerateCancXml(registro, coldType, tableName, cold, dir);
                        _progress++;
                        pBar.Invoke(new DelSetProgressBarValue(IncrementProgressBarValue));
                        lblStatus.Invoke(new DelSetStatus(SetStatus), string.Format("Buscando cancelamentos para exportação dos documentos {0} de {1}...", _progress, _totalRegisters));
                        break;

                    // Writes every event for the row, of any type, after normalizing each event
                    // XML.
                    case DocumentTypeEnum.AllEventXml:
                        var oid = Convert.ToInt64(registro["OID"]);
                        if (_coldService.HaveEventsByOid(oid, tableName))
                        {
                            IList<ColdNFeEventVO> events = _coldService.FindEventsByOid(oid, tableName);
                            if (events.Count > 0)
                            {
                                foreach (ColdNFeEventVO evt in events)
                                {
                                    evt.XmlProcEvento = JalvaTec.Util.uUtil.FixSpacesAndNamespaceSignature(evt.XmlProcEvento);
                                    WriteXmlFile(evt.XmlProcEvento, coldType, registro, DocumentTypeEnum.AllEventXml, cold, dir);
                                    _eventsFilesCreated++;
                                }
                            }
                        }

                        pBar.Invoke(new DelSetProgressBarValue(IncrementProgressBarValue));
                        _progress++;
                        lblStatus.Invoke(new DelSetStatus(SetStatus), string.Format("Buscando eventos para exportação dos documentos {0} de {1}...", _progress, _totalRegisters));
                        break;

                    case DocumentTypeEnum.OnlyLastEventXml:

                        var oidOnly = Convert.ToInt64(registro["OID"]);
                        if (_coldService.HaveEventsByOid(oidOnly, tableName))
                        {
                            IList<ColdNFeEventVO> events = _coldService.FindEventsByOid(oidOnly, tableName);
                            if (events.Count > 0)
                            {
                                // Keeps the first event seen for each TpEvento, in the order
                                // FindEventsByOid returns them. Later events of the same type are
                                // dropped, so which one counts as the last depends on that order.
                                Dictionary<byte, ColdNFeEventVO> dictEvents = new Dictionary<byte, ColdNFeEventVO>();
                                foreach (ColdNFeEventVO evt in events)
                                {
                                    evt.XmlProcEvento = JalvaTec.Util.uUtil.FixSpacesAndNamespaceSignature(evt.XmlProcEvento);
                                    if (!dictEvents.ContainsKey(evt.TpEvento))
                                    {
                                        dictEvents.Add(evt.TpEvento, evt);
                                    }
                                }

                                events = dictEvents.Values.ToList();

                                foreach (ColdNFeEventVO evt in events)
                                {
                                    WriteXmlFile(evt.XmlProcEvento, coldType, registro, DocumentTypeEnum.OnlyLastEventXml, cold, dir);
                                    _eventsFilesCreated++;
                                }
                            }
                        }

                        pBar.Invoke(new DelSetProgressBarValue(IncrementProgressBarValue));
                        _progress++;
                        lblStatus.Invoke(new DelSetStatus(SetStatus), string.Format("Buscando apenas o último evento de cada tipo para exportação dos documentos {0} de {1}...", _progress, _totalRegisters));
                        break;
                }
            }
        }

        /// <summary>
        /// Picks a file name and writes the content as .xml into folder. When the connection has an
        /// ExportFileFormat, the configured name template is filled from the XML content. Otherwise
        /// authorization and cancellation files are named IDE_ID plus a per-kind suffix, and events
        /// are named from values in the event XML.
        /// </summary>
        private void WriteXmlFile(string content, SpecialMetadataKind coldType, DataRow register, DocumentTypeEnum exportType, ColdConnectionVO cold, string folder)
        {
            string nameFile = string.Empty;

            switch (exportType)
            {
                case DocumentTypeEnum.AuthXml:
                    if (cold.ExportFileFormat != null)
                    {
                        nameFile = B2BHelper.ReplaceDynamicData(cold.ExportFileFormat.Config.AuthorizationName, content);
                    }
                    else
                    {
                        var key = register["IDE_ID"].ToString();
                        string sufix = null;

                        switch (coldType)
                        {
                            case SpecialMetadataKind.NFe:
                                // For NF-e this gives "<IDE_ID>_procNFe". If the kind matches no
                                // case, the suffix stays null and the name is just IDE_ID.
                                sufix = "_procNFe";
                                break;

                            case SpecialMetadataKind.CTe:
                            case SpecialMetadataKind.CTeSimp:
                            case SpecialMetadataKind.CTeOS:
                                sufix = "_procCTe";
                                break;
                            case SpecialMetadataKind.MDFe:
                                sufix = "_procMDFe";
                                break;
                        }

                        nameFile = key + sufix;
                    }

                    break;

                case DocumentTypeEnum.CancelXml:
                    if (cold.ExportFileFormat != null)
                    {
                        nameFile = B2BHelper.ReplaceDynamicDataForEvent(cold.ExportFileFormat.Config.CancellationName, content);
                    }
                    else
                    {
                        var key = register["IDE_ID"].ToString();
                        string sufix = null;

                        switch (coldType)
                        {
                            case SpecialMetadataKind.NFe:
                                sufix = "_procCancNFe";
                                break;

                            case SpecialMetadataKind.CTe:
                            case SpecialMetadataKind.CTeSimp:
                            case SpecialMetadataKind.CTeOS:
                                sufix = "_procCancCTe";
                                break;
                            case SpecialMetadataKind.MDFe:
                                sufix = "_procCancMDFe";
                                break;
                        }

                        nameFile = key + sufix;
                    }

                    break;

                // Covers AllEventXml, OnlyLastEventXml and any other type. Without a template the
                // content must parse as XML, because tpEvento, nSeqEvento and the key element are
                // read from it.
                default:
                    if (cold.ExportFileFormat != null)
                    {
                        nameFile = B2BHelper.ReplaceDynamicDataForEvent(cold.ExportFileFormat.Config.EventName, content);
                    }
                    else
                    {
                        var xmlEvent = XDocument.Parse(content);
                        var tpEvento = xmlEvent.FindElement("tpEvento").ValueOrDefault();

                        // Leading zeros are trimmed, so sequence "001" becomes "1".
                        var nSeqEvento = xmlEvent.FindElement("nSeqEvento").ValueOrDefault().TrimStart('0');

                        switch (coldType)
                        {
                            case SpecialMetadataKind.NFe:
                                var chNFe = "NFe" + xmlEvent.FindElement("chNFe").ValueOrDefault();
                                // NF-e uses an underscore before the event type, as in
                                // "NFe<key>_procEventoNFe_<tpEvento>_1". The CT-e and MDF-e names
                                // put the type right after "procEvento…".
                                nameFile = chNFe + "_procEventoNFe_" + tpEvento + "_" + nSeqEvento;
                                break;

                            case SpecialMetadataKind.CTe:
                            case SpecialMetadataKind.CTeSimp:
                            case SpecialMetadataKind.CTeOS:
                                var chCTe = "CTe" + xmlEvent.FindElement("chCTe").ValueOrDefault();
                                if (tpEvento == "110180")
                                {
                                    // 110180 – GvtEmissao - Esse evento só pode ser enviado para a SEFAZ da UF do emitente do CTE. Se enviar com outro destino a SEFAZ da UF de destino deve assumir essa tranasação e repassar o registro do evento para a SEFAZ de origem.
                                    // O CTE já pode ter sido detranscendido quando o evento chega esse evento é necessário de tratativa específica.
                                    GenerateCompImg(register, cold, folder, chCTe, tpEvento, nSeqEvento);
                                }

                                nameFile = chCTe + "_procEventoCTe" + tpEvento + "_" + nSeqEvento;
                                break;

                            case SpecialMetadataKind.MDFe:
                                var chMDFe = "MDFe" + xmlEvent.FindElement("chMDFe").ValueOrDefault();
                                nameFile = chMDFe + "_procEventoMDFe" + tpEvento + "_" + nSeqEvento;
                                break;
                        }
                    }

                    break;
            }

            // nameFile stays empty only for a templated format that yields an empty name. The file
            // extension is passed separately as "xml".
            WriteFile(content, folder, nameFile, "xml");
        }
    }
}
