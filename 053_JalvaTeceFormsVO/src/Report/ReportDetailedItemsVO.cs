/*
 * Holds one NF-e's header data and parallel per-item lists, and flattens them into
 * "@QUEBRA@"-separated report rows. Each ToString call emits one row. Header values repeat on
 * every row, while per-item lists are popped from the front through GetAndRemoveFirstItem, so
 * calling it once per item walks the items in order and empties the lists as it goes.
 * FormatToDecimal, FormatDateTimeOrList, ConcatenateListItems and ReplaceDecimalSeparator turn
 * invariant-culture numbers and dates into comma-decimal text, and small getters map status,
 * origin and freight codes to Portuguese labels. GetReportColumns separately maps NF-e XML paths
 * and a few fixed keys to column header texts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace JalvaTec.eForms.VO.Report
{
    /// <summary>
    /// Report row source for one invoice. The object is stateful: ToString consumes the per-item
    /// lists, so one instance yields one row per call until the lists run dry. After that, item
    /// columns come out empty while header columns keep repeating.
    /// </summary>
    public class ReportDetailedItemsVO
    {
        /// <summary>
        /// Sets nothing, so every string, list and date property starts at its default. The lists
        /// start null and the dates start at DateTime.MinValue, which FormatDateTimeOrList prints
        /// as an empty cell. GetAndRemoveFirstItem and ConcatenateListItems treat a null list as
        /// empty. _qVol and _modFreteTransp do not.
        /// </summary>
        public ReportDetailedItemsVO()
        {
        }

        /// <summary>
        /// Header-level values are concatenated into ToString unchanged. A null one becomes an
        /// empty cell, because string concatenation treats null as empty.
        /// </summary>
        public String chNFe { get; set; }
        public String cnpjJEmit { get; set; }
        public String xNomeEmit { get; set; }
        public String ufEmit { get; set; }
        public String cnpjDest { get; set; }
        public String xNomeDest { get; set; }
        public String ufDest { get; set; }
        public String nProt { get; set; }
        public String nNF { get; set; }
        public String serie { get; set; }
        /// <summary>
        /// Kept as text and formatted only at output: FormatToDecimal(vNF, 2) turns "1500.5" into
        /// "1500,50". A value that does not parse is written exactly as stored.
        /// </summary>
        public String vNF { get; set; }
        /// <summary>
        /// Written with date and time as dd/MM/yyyy HH:mm:ss. An unset value stays
        /// DateTime.MinValue and is printed as an empty cell instead of the year-one date.
        /// </summary>
        public DateTime dhEmi { get; set; }
        /// <summary>
        /// Formatted the same way as dhEmi, including the MinValue-to-empty rule.
        /// </summary>
        public DateTime dataSistema { get; set; }
        /// <summary>
        /// Raw status code. ToString never prints it directly, only the label chosen by
        /// _validacaoSefaz.
        /// </summary>
        public String validacaoSefaz { get; set; }

        /// <summary>
        /// Maps the status code to a Portuguese label for the report. "100", "101" and "110" each
        /// get a label. Any other code, including null, yields an empty cell rather than an error,
        /// because a switch on a null string falls to default.
        /// </summary>
        private string _validacaoSefaz
        {
            get
            {
                switch (validacaoSefaz)
                {
                    case "100":
                        return "Autorizado";
                    case "101":
                        return "Cancelado";
                    case "110":
                        return "Denegado";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Start of the per-item lists. Index i of every list is expected to describe the same
        /// item. ToString pops one element from each list per call, so a list that is shorter than
        /// the others, or out of order, shifts its values onto the wrong rows or leaves later rows
        /// blank for that column.
        /// </summary>
        public List<string> numeroItem { get; set; }
        public List<string> codigoProduto { get; set; }
        public List<string> xProd { get; set; }
        public List<string> infAdProd { get; set; }
        /// <summary>
        /// Printed with 4 decimals: "3" becomes "3,0000".
        /// </summary>
        public List<string> qCom { get; set; }
        public List<string> uCom { get; set; }
        /// <summary>
        /// Printed with 10 decimals, the widest in the row: "12.5" becomes "12,5000000000".
        /// </summary>
        public List<string> vUnCom { get; set; }
        /// <summary>
        /// vProd, vDesc, vOutro and vFrete are printed with 2 decimals, while the tax bases and
        /// values below use 4.
        /// </summary>
        public List<string> vProd { get; set; }
        public List<string> vDesc { get; set; }
        public List<string> vOutro { get; set; }
        public List<string> vFrete { get; set; }
        /// <summary>
        /// cfop through ncm are codes and are written exactly as popped, with no numeric
        /// formatting. This keeps leading zeros intact.
        /// </summary>
        public List<string> cfop { get; set; }
        public List<string> ceanTrib { get; set; }
        public List<string> cean { get; set; }
        public List<string> cest { get; set; }
        public List<string> ncm { get; set; }
        /// <summary>
        /// ICMS, IPI, COFINS and PIS amounts and rates are popped and printed with 4 decimals each.
        /// ToString emits vBCIPI before pIPI, which is not the declaration order here.
        /// </summary>
        public List<string> vBC { get; set; }
        public List<string> pICMS { get; set; }
        public List<string> vICMS { get; set; }
        public List<string> vBCST { get; set; }
        public List<string> vICMSST { get; set; }
        public List<string> vICMSDeson { get; set; }
        public List<string> pIPI { get; set; }
        public List<string> vBCIPI { get; set; }
        public List<string> vIPI { get; set; }
        public List<string> vBCCOFINS { get; set; }
        public List<string> pCOFINS { get; set; }
        public List<string> vCOFINS { get; set; }
        public List<string> vBCPIS { get; set; }
        public List<string> pPIS { get; set; }
        public List<string> vPIS { get; set; }
        /// <summary>
        /// The CST and CSOSN code lists are popped and written raw. For a given item, usually only
        /// some of these lists hold a value, and the others yield empty cells.
        /// </summary>
        public List<string> cSOSN { get; set; }
        public List<string> icmsCST { get; set; }
        public List<string> iPICST { get; set; }
        public List<string> pisCST { get; set; }
        public List<string> cstCOFINS { get; set; }

        /// <summary>
        /// Constant text, so the "Estrutura Válida" column always reads the same on every row.
        /// </summary>
        public String estruturaValida
        {
            get { return "Válido"; }
        }

        /// <summary>
        /// Origin codes, one per item. This list is read by two getters. _orig peeks at the head
        /// and _origMerc removes it, so their relative order decides which item each describes.
        /// </summary>
        public List<string> orig { get; set; }

        /// <summary>
        /// Returns the head of orig without removing it, or an empty string when orig is null or
        /// empty. ToString evaluates _orig just before _origMerc (operands are evaluated left to
        /// right), so both columns describe the same item. If the two are swapped, _orig would show
        /// the next item's code.
        /// </summary>
        public String _orig
        {
            get
            {
                if (orig != null && orig.Any())
                {
                    var answer = orig[0];
                    return answer;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Turns the current origin code into its description and consumes it. Every read removes
        /// one element from orig, so reading this property anywhere outside ToString shifts which
        /// origin the next row shows. Codes "0" to "8" have descriptions; anything else, or an
        /// exhausted list, gives an empty cell.
        /// </summary>
        public String _origMerc
        {
            get
            {
                // The pop happens here, inside a getter. This is what makes _origMerc advance orig
                // once per ToString call.
                switch (GetAndRemoveFirstItem(orig))
                {
                    case "0":
                        return "Nacional, exceto as indicadas nos códigos 3, 4, 5 e 8";
                    case "1":
                        return "Estrangeira – Importação direta, exceto a indicada no código 6";
                    case "2":
                        return "Estrangeira – Adquirida no mercado interno, exceto a indicada no código 7";
                    case "3":
                        return
                            "Nacional, mercadoria ou bem com Conteúdo de Importação superior a 40% e inferior ou igual a 70%";
                    case "4":
                        return
                            "Nacional, cuja produção tenha sido feita em conformidade com os processos produtivos básicos de que tratam as legislações citadas nos Ajustes";
                    case "5":
                        return
                            "Nacional, mercadoria ou bem com Conteúdo de Importação inferior ou igual a 40%";
                    case "6":
                        return
                            "Estrangeira – Importação direta, sem similar nacional, constante em lista da CAMEX e gás natural";
                    case "7":
                        return
                            "Estrangeira – Adquirida no mercado interno, sem similar nacional, constante lista CAMEX e gás natural";
                    case "8":
                        return
                            "Nacional, mercadoria ou bem com Conteúdo de Importação superior a 70%";
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// The four receiving fields below are free text written to the row unchanged.
        /// </summary>
        public String fiscoRealizado { get; set; }
        public String recebimentoFisicoOBS { get; set; }
        public String fiscalRealizado { get; set; }
        public String recebimentoFiscalOBS { get; set; }
        /// <summary>
        /// Due dates are not popped. FormatDateTimeOrList prints the whole list on every row as
        /// dd-MM-yyyy values joined by "; ", and turns MinValue entries into empty slots between
        /// separators.
        /// </summary>
        public List<DateTime> dVenc { get; set; }
        /// <summary>
        /// Header-level text printed unchanged on every row.
        /// </summary>
        public String infAdFisco { get; set; }
        /// <summary>
        /// Joined whole with ";" on every row. No decimal formatting is applied because
        /// ConcatenateListItems is called with its default of 0 places.
        /// </summary>
        public List<String> xTexto { get; set; }
        public String cnpjTransp { get; set; }
        public String xNomeTransp { get; set; }
        /// <summary>
        /// Raw freight-mode code. ToString prints only the label from _modFreteTransp.
        /// </summary>
        public String modFreteTransp { get; set; }

        /// <summary>
        /// Maps the freight code to a Portuguese label. "0" to "4" and "9" have labels; any other
        /// non-null value yields an empty cell.
        /// </summary>
        public String _modFreteTransp
        {
            get
            {
                // Equals is called on modFreteTransp itself, so this getter, and therefore
                // ToString, requires modFreteTransp to be set. A null value throws
                // NullReferenceException on the first comparison.
                if (modFreteTransp.Equals("0")) return "Contratação do Frete por conta do Remetente (CIF)";
                else if (modFreteTransp.Equals("1")) return "Contratação do frete por conta do Destinatário (FOB)";
                else if (modFreteTransp.Equals("2")) return "Contratação do frete por conta de Terceiros";
                else if (modFreteTransp.Equals("3")) return "Transporte próprio por conta do Remetente";
                else if (modFreteTransp.Equals("4")) return "Transporte próprio por conta do Destinatário";
                else if (modFreteTransp.Equals("9")) return "Sem ocorrência de transporte";
                else return string.Empty;
            }
        }

        /// <summary>
        /// Popped per item and written raw.
        /// </summary>
        public List<string> extipi { get; set; }
        /// <summary>
        /// Invoice total, printed with 2 decimals like vNF.
        /// </summary>
        public String vIPIDevol { get; set; }
        /// <summary>
        /// Printed with date and time; MinValue becomes an empty cell.
        /// </summary>
        public DateTime dhRecbto { get; set; }
        /// <summary>
        /// Fixed value, so every row reports the same model regardless of the parsed data.
        /// </summary>
        public String modelo { get { return "55"; } }
        /// <summary>
        /// Header text repeated on every row.
        /// </summary>
        public String xPed { get; set; }
        public List<string> uTrib { get; set; }
        /// <summary>
        /// uTrib is popped raw. qTrib is popped and printed with 4 decimals.
        /// </summary>
        public List<string> qTrib { get; set; }
        /// <summary>
        /// The retained-ST amounts and rates are all popped and printed with 4 decimals.
        /// </summary>
        public List<string> vBCSTRet { get; set; }
        public List<string> vICMSSTRet { get; set; }
        public List<string> vBCFCPSTRet { get; set; }
        public List<string> pFCPSTRet { get; set; }
        public List<string> vFCPSTRet { get; set; }
        /// <summary>
        /// Popped per item and written raw.
        /// </summary>
        public List<string> nItemPed { get; set; }
        /// <summary>
        /// Printed unchanged on every row.
        /// </summary>
        public String finfe { get; set; }
        /// <summary>
        /// The payment lists are joined whole on every row. indPag and tPag are joined raw. vPag
        /// gets 4 decimals per entry, so ["10.5","3"] becomes "10,5000;3,0000".
        /// </summary>
        public List<string> indPag { get; set; }
        public List<string> tPag { get; set; }
        public List<string> vPag { get; set; }
        /// <summary>
        /// Volume count list. ToString joins it whole with 5 decimals per entry.
        /// </summary>
        public List<string> qVol { get; set; }

        /// <summary>
        /// Yields the same text as ToString's qVol column: ["2"] becomes "2,00000". Unlike
        /// ConcatenateListItems, it needs qVol to be non-null, because LINQ Select throws
        /// ArgumentNullException on a null source.
        /// </summary>
        public String _qVol
        {
            get
            {
                return String.Join(";", qVol.Select(item => FormatToDecimal(item, 5)));
            }
        }

        /// <summary>
        /// esp and marca are joined raw, while pesoL and peso are joined with 5 decimals. All of
        /// them repeat on every row rather than being popped.
        /// </summary>
        public List<string> esp { get; set; }
        public List<string> marca { get; set; }
        public List<string> pesoL { get; set; }
        public List<string> peso { get; set; }
        /// <summary>
        /// The ICMSUFDest lists below are each popped and printed with 4 decimals.
        /// </summary>
        public List<string> vBCUFDest { get; set; }
        public List<string> pFCPUFDest { get; set; }
        public List<string> pICMSUFDest { get; set; }
        public List<string> pICMSInter { get; set; }
        public List<string> pICMSInterPart { get; set; }
        public List<string> vFCPUFDest { get; set; }
        public List<string> vICMSUFDest { get; set; }
        public List<string> vICMSUFRemet { get; set; }
        /// <summary>
        /// Header-level code printed unchanged.
        /// </summary>
        public String cRT { get; set; }
        /// <summary>
        /// Popped and written raw, without FormatToDecimal. Its siblings vBCEfet, pICMSEfet and
        /// vICMSEfet are printed with 4 decimals.
        /// </summary>
        public List<string> pRedBCEfet { get; set; }
        public List<string> vBCEfet { get; set; }
        public List<string> pICMSEfet { get; set; }
        public List<string> vICMSEfet { get; set; }
        /// <summary>
        /// Header text printed unchanged.
        /// </summary>
        public string ie { get; set; }
        /// <summary>
        /// Raw status used only to derive _notaAnuladaEmitente. notaAnuladaEmitenteOBS is printed
        /// beside it.
        /// </summary>
        public String notaAnuladaEmitente { get; set; }

        /// <summary>
        /// Exactly "101" gives "Sim". Every other value, including null or an empty string, gives
        /// "Não", so this column is never blank.
        /// </summary>
        public String _notaAnuladaEmitente
        {
            get
            {
                if (notaAnuladaEmitente == "101")
                    return "Sim";
                else
                    return "Não";
            }
        }

        public String notaAnuladaEmitenteOBS { get; set; }
        /// <summary>
        /// Printed unchanged, placed right after the nFCI column.
        /// </summary>
        public String formaEntrada { get; set; }
        /// <summary>
        /// Printed as the second-to-last column. It also decides whether the final date column is
        /// filled in.
        /// </summary>
        public String integracaoERP { get; set; }
        /// <summary>
        /// Printed only when integracaoERP is non-empty and not "Não integrado". Otherwise the last
        /// column is empty even if a date was set.
        /// </summary>
        public DateTime dataintegracao { get; set; }
        /// <summary>
        /// The fuel-product lists are popped and written raw.
        /// </summary>
        public List<string> cProdANP { get; set; }
        public List<string> descANP { get; set; }
        public List<string> UFCons { get; set; }
        /// <summary>
        /// The FCP lists alternate precision: bases and values use 2 decimals, and rates use 4.
        /// </summary>
        public List<string> vBCFCP { get; set; }
        public List<string> pFCP { get; set; }
        public List<string> vFCP { get; set; }
        public List<string> vBCFCPST { get; set; }
        public List<string> pFCPST { get; set; }
        public List<string> vFCPST { get; set; }
        public List<string> nFCI { get; set; }
        /// <summary>
        /// The monophasic ICMS lists below are each popped once per row. Precision varies per
        /// field, from 2 to 4 decimals, as set inside ToString.
        /// </summary>
        public List<String> qBCMono { get; set; }
        public List<String> adRemICMS { get; set; }
        public List<String> vICMSMono { get; set; }

        public List<String> qBCMonoReten { get; set; }
        public List<String> adRemICMSReten { get; set; }
        public List<String> vICMSMonoReten { get; set; }

        public List<String> pRedAdRem { get; set; }
        public List<String> motRedAdRem { get; set; }

        public List<String> vICMSOp { get; set; }
        public List<String> vICMSDif { get; set; }

        public List<String> qBCMonoRet { get; set; }
        public List<String> adRemICMSRet { get; set; }
        public List<String> vICMSMonoRet { get; set; }

        /// <summary>
        /// The IBS, CBS and IS lists from here down skip FormatToDecimal. ReplaceDecimalSeparator
        /// only swaps '.' for ',', so "12.50" stays "12,50" with no rounding or padding.
        /// </summary>
        public List<String> cstIBSCBS { get; set; }
        public List<String> cClassTribIBSCBS { get; set; }
        public List<String> baseIBSCBS { get; set; }
        public List<String> pIBS { get; set; }
        public List<String> vIBS { get; set; }
        public List<String> pCBS { get; set; }
        public List<String> vCBS { get; set; }

        /// <summary>
        /// Popped in declaration order inside ToString and written through ReplaceDecimalSeparator.
        /// </summary>
        public List<String> cstIS { get; set; }
        public List<String> cClassTribIS { get; set; }
        public List<String> baseIS { get; set; }
        public List<String> pIS { get; set; }
        public List<String> adRemIS { get; set; }
        public List<String> vIS { get; set; }

        /// <summary>
        /// Municipal IBS group, popped per item and written with dots turned into commas.
        /// </summary>
        public List<String> pIBSMun { get; set; }
        public List<String> pRedAliqIBSMun { get; set; }
        public List<String> pAliqEfetIBSMun { get; set; }
        public List<String> vIBSMun { get; set; }

        /// <summary>
        /// State IBS group, handled the same way as the municipal one.
        /// </summary>
        public List<String> pIBSUF { get; set; }
        public List<String> pRedAliqIBSUF { get; set; }
        public List<String> pAliqEfetIBSUF { get; set; }
        public List<String> vIBSUF { get; set; }

        /// <summary>
        /// Returns the head element and removes it, so the same list gives the next item on the
        /// next call. A null or empty list gives an empty string, which lets a row be built after a
        /// list runs dry. RemoveAt(0) shifts the remaining elements down, so the list shrinks by
        /// one per call.
        /// </summary>
        private string GetAndRemoveFirstItem(List<string> list)
        {
            if (list != null && list.Any())
            {
                var answer = list[0];
                list.RemoveAt(0);
                return answer;
            }

            return string.Empty;
        }

        /// <summary>
        /// Joins an entire list with ";" and leaves it unchanged, unlike GetAndRemoveFirstItem.
        /// With decimalPlaces above 0, each entry first goes through FormatToDecimal. A null list
        /// gives an empty string in both modes.
        /// </summary>
        private string ConcatenateListItems(List<string> list, int decimalPlaces = 0)
        {
            // The null check here is needed because Select would throw ArgumentNullException on a
            // null list.
            if (decimalPlaces > 0 && list != null)
                return string.Join(";", list.Select(item => FormatToDecimal(item, decimalPlaces)));

            return list == null ? string.Empty : string.Join(";", list);
        }

        /// <summary>
        /// Parses with the invariant culture and prints fixed-point with the pt-BR culture, so the
        /// decimal point becomes a comma and no group separators are added: ("12.3456", 2) gives
        /// "12,35". Input must use '.' as its decimal point, since NumberStyles.Any lets a comma
        /// pass as a group separator.
        /// </summary>
        private string FormatToDecimal(string value, int decimalPlaces)
        {
            decimal number;
            // TryParse returns false rather than throwing for null, empty or non-numeric text.
            // That sends such values to the pass-through below.
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out number))
            {
                // "F" plus the place count builds the fixed-point format: 4 gives "F4", which pads
                // "3" to "3,0000".
                return number.ToString(string.Format("F{0}", decimalPlaces), new CultureInfo("pt-BR"));
            }

            // Unparseable input is returned as-is. Null stays null and ends up as an empty cell
            // once concatenated.
            return value;
        }

        /// <summary>
        /// Accepts a boxed DateTime or a List&lt;DateTime&gt;; null gives an empty string.
        /// includeTime picks "dd/MM/yyyy HH:mm:ss" and otherwise "dd-MM-yyyy". Both are formatted
        /// with the invariant culture, so the separators are written literally.
        /// </summary>
        private string FormatDateTimeOrList(object dateTimeOrList, bool includeTime)
        {
            if (dateTimeOrList == null)
                return string.Empty;

            // Define o formato de data com base na configuração de tempo
            string format = includeTime ? "dd/MM/yyyy HH:mm:ss" : "dd-MM-yyyy";

            // Se o objeto é um DateTime, formata como uma data
            if (dateTimeOrList is DateTime dateTime)
            {
                // DateTime.MinValue is the default for an unset DateTime property, so it is
                // printed as empty instead of the year-one date.
                return dateTime == DateTime.MinValue ? string.Empty : dateTime.ToString(format, CultureInfo.InvariantCulture);
            }
            // Se o objeto é uma lista de DateTime, formata cada item e os concatena
            else if (dateTimeOrList is List<DateTime> dateList)
            {
                // Joined with "; ", including a space, unlike the ";" used by
                // ConcatenateListItems. A MinValue entry leaves an empty slot between separators.
                return string.Join("; ", dateList.ConvertAll(dt => dt == DateTime.MinValue ? string.Empty : dt.ToString(format, CultureInfo.InvariantCulture)));
            }
            else
            {
                // Any other argument type throws ArgumentException. Every caller in this class
                // passes a DateTime property or dVenc.
                throw new ArgumentException("O argumento deve ser um DateTime ou List<DateTime>.");
            }
        }

        /// <summary>
        /// Textual swap of every '.' for ','. It does not parse or round, so non-numeric codes pass
        /// through with any dots changed.
        /// </summary>
        private string ReplaceDecimalSeparator(string value)
        {
            // A null input returns null through the null-conditional operator. Concatenation in
            // ToString then prints it as an empty cell.
            return value?.Replace('.', ',');
        }

        public override string ToString()
        {
            // Column order here defines the row layout. Inserting or moving a term shifts every
            // later column, and reordering _orig and _origMerc breaks their pairing. Operands are
            // evaluated left to right, so the pops happen in this order. The final term fills the
            // integration date only when integracaoERP is set and is not "Não integrado".
            return chNFe + "@QUEBRA@" +
                   cnpjJEmit + "@QUEBRA@" +
                   xNomeEmit + "@QUEBRA@" +
                   ufEmit + "@QUEBRA@" +
                   cnpjDest + "@QUEBRA@" +
                   xNomeDest + "@QUEBRA@" +
                   ufDest + "@QUEBRA@" +
                   nProt + "@QUEBRA@" +
                   nNF + "@QUEBRA@" +
                   serie + "@QUEBRA@" +
                   FormatToDecimal(vNF, 2) + "@QUEBRA@" +
                   FormatDateTimeOrList(dhEmi, true) + "@QUEBRA@" +
                   FormatDateTimeOrList(dataSistema, true) + "@QUEBRA@" +
                   _validacaoSefaz + "@QUEBRA@" +
                   GetAndRemoveFirstItem(numeroItem) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(codigoProduto) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(xProd) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(infAdProd) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(qCom), 4) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(uCom) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vUnCom), 10) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vProd), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vDesc), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vOutro), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vFrete), 2) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(cfop) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(ceanTrib) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(cean) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(cest) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(ncm) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBC), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pICMS), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMS), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCST), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSST), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSDeson), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCIPI), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pIPI), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vIPI), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCCOFINS), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pCOFINS), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vCOFINS), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCPIS), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pPIS), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vPIS), 4) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(cSOSN) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(icmsCST) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(iPICST) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(pisCST) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(cstCOFINS) + "@QUEBRA@" +
                   estruturaValida + "@QUEBRA@" +
                   _orig + "@QUEBRA@" +
                   _origMerc + "@QUEBRA@" +
                   fiscoRealizado + "@QUEBRA@" +
                   recebimentoFisicoOBS + "@QUEBRA@" +
                   fiscalRealizado + "@QUEBRA@" +
                   recebimentoFiscalOBS + "@QUEBRA@" +
                   FormatDateTimeOrList(dVenc, false) + "@QUEBRA@" +
                   infAdFisco + "@QUEBRA@" +
                   ConcatenateListItems(xTexto) + "@QUEBRA@" +
                   cnpjTransp + "@QUEBRA@" +
                   xNomeTransp + "@QUEBRA@" +
                   _modFreteTransp + "@QUEBRA@" +
                   GetAndRemoveFirstItem(extipi) + "@QUEBRA@" +
                   FormatToDecimal(vIPIDevol, 2) + "@QUEBRA@" +
                   FormatDateTimeOrList(dhRecbto, true) + "@QUEBRA@" +
                   modelo + "@QUEBRA@" +
                   xPed + "@QUEBRA@" +
                   GetAndRemoveFirstItem(uTrib) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(qTrib), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCSTRet), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSSTRet), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCFCPSTRet), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pFCPSTRet), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vFCPSTRet), 4) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(nItemPed) + "@QUEBRA@" +
                   finfe + "@QUEBRA@" +
                   ConcatenateListItems(indPag) + "@QUEBRA@" +
                   ConcatenateListItems(tPag) + "@QUEBRA@" +
                   ConcatenateListItems(vPag, 4) + "@QUEBRA@" +
                   ConcatenateListItems(qVol, 5) + "@QUEBRA@" +
                   ConcatenateListItems(esp) + "@QUEBRA@" +
                   ConcatenateListItems(marca) + "@QUEBRA@" +
                   ConcatenateListItems(pesoL, 5) + "@QUEBRA@" +
                   ConcatenateListItems(peso, 5) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCUFDest), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pFCPUFDest), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pICMSUFDest), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pICMSInter), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pICMSInterPart), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vFCPUFDest), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSUFDest), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSUFRemet), 4) + "@QUEBRA@" +
                   cRT + "@QUEBRA@" +
                   GetAndRemoveFirstItem(pRedBCEfet) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCEfet), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pICMSEfet), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSEfet), 4) + "@QUEBRA@" +
                   ie + "@QUEBRA@" +
                   _notaAnuladaEmitente + "@QUEBRA@" +
                   notaAnuladaEmitenteOBS + "@QUEBRA@" +
                   GetAndRemoveFirstItem(cProdANP) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(descANP) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(UFCons) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCFCP), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pFCP), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vFCP), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vBCFCPST), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pFCPST), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vFCPST), 2) + "@QUEBRA@" +
                   GetAndRemoveFirstItem(nFCI) + "@QUEBRA@" +
                   formaEntrada + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(qBCMono), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(adRemICMS), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSMono), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(qBCMonoReten), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(adRemICMSReten), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSMonoReten), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(pRedAdRem), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(motRedAdRem), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSOp), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSDif), 2) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(qBCMonoRet), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(adRemICMSRet), 4) + "@QUEBRA@" +
                   FormatToDecimal(GetAndRemoveFirstItem(vICMSMonoRet), 2) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(cstIBSCBS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(cClassTribIBSCBS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(baseIBSCBS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(vIBS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(pCBS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(vCBS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(cstIS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(cClassTribIS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(baseIS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(pIS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(adRemIS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(vIS)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(pIBSMun)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(pRedAliqIBSMun)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(pAliqEfetIBSMun)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(vIBSMun)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(pIBSUF)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(pRedAliqIBSUF)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(pAliqEfetIBSUF)) + "@QUEBRA@" +
                   ReplaceDecimalSeparator(GetAndRemoveFirstItem(vIBSUF)) + "@QUEBRA@" +
                   integracaoERP + "@QUEBRA@" +
                   (string.IsNullOrEmpty(integracaoERP) || integracaoERP.Equals("Não integrado") == true ? string.Empty : FormatDateTimeOrList(dataintegracao, true));
        }

        /// <summary>
        /// Builds a new map from NF-e XML paths, and a few non-path keys such as "#1" to "#6",
        /// "modelo", "TypeEntry" and "DhIntegration", to report header texts. Many paths share one
        /// header because the same field can appear under different tax groups, such as ICMS00 or
        /// ICMSSN900, for a given item.
        /// </summary>
        public Dictionary<string, string> GetReportColumns()
        {
            // Collection-initializer entries are added one by one, so repeating a key throws
            // ArgumentException when this method runs. Each key must stay unique, while header
            // texts may repeat. Chave NF-e, protocol number and authorization time each appear
            // both with and without the protNFe/ prefix, so either path form finds the same
            // header.
            return new Dictionary<string, string>()
            {
                {"protNFe/infProt/chNFe", "Chave NF-e"},
                {"infProt/chNFe", "Chave NF-e"},
                {"NFe/infNFe/emit/CNPJ", "CNPJEmitente"},
                {"NFe/infNFe/emit/xNome", "Razão Social Emitente"},
                {"NFe/infNFe/emit/enderEmit/UF", "UF Emitente"},
                {"NFe/infNFe/dest/CNPJ", "CNPJDestinatario"},
                {"NFe/infNFe/dest/xNome", "Razão Social Destinatário"},
                {"NFe/infNFe/dest/enderDest/UF", "UFDestinatario"},
                {"protNFe/infProt/nProt", "Número Protocolo"},
                {"infProt/nProt", "Número Protocolo"},

                {"NFe/infNFe/ide/nNF", "Número da Nota"},
                {"NFe/infNFe/ide/serie", "Série NF"},
                {"NFe/infNFe/total/ICMSTot/vNF", "Valor Nota"},
                {"NFe/infNFe/ide/dhEmi", "DataEmissao"},
                {"DhProcess", "Data Sistema"},
                {"statusnfe", "Validação SEFAZ"},

                {"NFe/infNFe/det", "Número Item"},
                {"NFe/infNFe/det/prod/cProd", "Código Produto"},
                {"NFe/infNFe/det/prod/xProd", "Descrição Produto"},
                {"NFe/infNFe/det/infAdProd", "Inf. Adicionais Produto"},

                {"NFe/infNFe/det/prod/qCom", "Quantidade"},
                {"NFe/infNFe/det/prod/uCom", "Unidade"},
                {"NFe/infNFe/det/prod/vUnCom", "Vlr Unitário"},
                {"NFe/infNFe/det/prod/vProd", "Vlr Total Item"},
                {"NFe/infNFe/det/prod/vDesc", "Vlr Desconto"},
                {"NFe/infNFe/det/prod/vOutro", "Outras Despesas Acessórias"},
                {"NFe/infNFe/det/prod/vFrete", "Vlr Frete"},
                {"NFe/infNFe/det/prod/CFOP", "CFOP"},
                {"NFe/infNFe/det/prod/cEANTrib", "EAN Trib"},
                {"NFe/infNFe/det/prod/cEAN", "EAN"},
                {"NFe/infNFe/det/prod/CEST", "CEST"},
                {"NFe/infNFe/det/prod/NCM", "NCM"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS00/vBC", "BC ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/vBC", "BC ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS20/vBC", "BC ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/vBC", "BC ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vBC", "BC ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vBC", "BC ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/vBC", "BC ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/vBC", "BC ICMS"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS00/pICMS", "% ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/pICMS", "% ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS20/pICMS", "% ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/pICMS", "% ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/pICMS", "% ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/pICMS", "% ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/pICMS", "% ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/pICMS", "% ICMS"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS00/vICMS", "Valor ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/vICMS", "Valor ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS20/vICMS", "Valor ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/vICMS", "Valor ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vICMS", "Valor ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vICMS", "Valor ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/vICMS", "Valor ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/vICMS", "Valor ICMS"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS10/vBCST", "BC ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS30/vBCST", "BC ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vBCST", "BC ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vBCST", "BC ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/vBCST", "BC ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN201/vBCST", "BC ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN202/vBCST", "BC ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/vBCST", "BC ICMS ST"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS10/vICMSST", "Valor ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS30/vICMSST", "Valor ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vICMSST", "Valor ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vICMSST", "Valor ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/vICMSST", "Valor ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN201/vICMSST", "Valor ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN202/vICMSST", "Valor ICMS ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/vICMSST", "Valor ICMS ST"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS20/vICMSDeson", "ICMS Desonerado"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS30/vICMSDeson", "ICMS Desonerado"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS40/vICMSDeson", "ICMS Desonerado"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vICMSDeson", "ICMS Desonerado"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vICMSDeson", "ICMS Desonerado"},

                {"NFe/infNFe/det/imposto/IPI/IPITrib/vBC", "BC IPI"},
                {"NFe/infNFe/det/imposto/IPI/IPITrib/pIPI", "% IPI"},
                {"NFe/infNFe/det/imposto/IPI/IPITrib/vIPI", "Valor IPI"},

                {"NFe/infNFe/det/imposto/COFINS/COFINSAliq/vBC", "BC COFINS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSOutr/vBC", "BC COFINS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSAliq/pCOFINS", "% COFINS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSOutr/pCOFINS", "% COFINS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSAliq/vCOFINS", "Valor COFINS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSOutr/vCOFINS", "Valor COFINS"},
                {"NFe/infNFe/det/imposto/PIS/PISAliq/vBC", "BC PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISOutr/vBC", "BC PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISAliq/pPIS", "% PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISOutr/pPIS", "% PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISAliq/vPIS", "Valor PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISQtde/vPIS", "Valor PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISOutr/vPIS", "Valor PIS"},

                {"NFe/infNFe/det/imposto/ICMS/ICMSSN101/CSOSN", "CSON ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN102/CSOSN", "CSON ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN201/CSOSN", "CSON ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN202/CSOSN", "CSON ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/CSOSN", "CSON ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/CSOSN", "CSON ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS00/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS02/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS15/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS20/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS30/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS40/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS53/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS61/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/CST", "CST ICMS"},
                {"NFe/infNFe/det/imposto/IPI/IPITrib/CST", "CST IPI"},
                {"NFe/infNFe/det/imposto/PIS/PISAliq/CST", "CST PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISQtde/CST", "CST PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISNT/CST", "CST PIS"},
                {"NFe/infNFe/det/imposto/PIS/PISOutr/CST", "CST PIS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSAliq/CST", "CST COFINS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSQtde/CST", "CST COFINS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSNT/CST", "CST COFINS"},
                {"NFe/infNFe/det/imposto/COFINS/COFINSOutr/CST", "CST COFINS"},
                {"estruturaValida", "Estrutura Válida"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS00/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS02/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS15/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS20/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS30/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS40/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS53/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS61/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN101/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN102/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN201/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN202/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/orig", "Cód. Origem"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/orig", "Cód. Origem"},
                {"origMerc", "Origem Mercadoria"},
                {"#1", "Fisico Realizado"},
                {"#2", "Recebimento Fisico Obs"},
                {"#3", "Fiscal Realizado"},
                {"#4", "Recebimento Fiscal Obs"},
                {"NFe/infNFe/cobr/dup/dVenc", "Dup - DVenc"},
                {"NFe/infNFe/infAdic/infAdFisco", "Inf. Adicionais Fisco"},
                {"NFe/infNFe/infAdic/obsCont/xTexto", "Dados Adicionais"},
                {"NFe/infNFe/transp/transporta/CNPJ", "CNPJ/CPF Transportador"},
                {"NFe/infNFe/transp/transporta/xNome", "Razão Social Transportador"},
                {"NFe/infNFe/transp/modFrete", "Responsabilidade do Frete"},
                {"NFe/infNFe/det/prod/EXTIPI", "Código Exceção da Tabela de IPI"},
                {"NFe/infNFe/total/ICMSTot/vIPIDevol", "Total do IPI devolvido"},
                {"protNFe/infProt/dhRecbto", "Data/Hora Autorização"},
                {"infProt/dhRecbto", "Data/Hora Autorização"},

                {"modelo", "Modelo"},
                {"NFe/infNFe/compra/xPed", "Pedido"},
                {"NFe/infNFe/det/prod/uTrib", "Unidade Tributável"},
                {"NFe/infNFe/det/prod/qTrib", "Qtde Tributável"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/vBCSTRet", "Base do ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/vBCSTRet", "Base do ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/vBCSTRet", "Base do ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/vICMSSTRet", "ICMS ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/vICMSSTRet", "ICMS ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/vICMSSTRet", "ICMS ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/vBCFCPSTRet", "Base do FCP ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/vBCFCPSTRet", "Base do FCP ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/vBCFCPSTRet", "Base do FCP ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/pFCPSTRet", "Aliq FCP Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/pFCPSTRet", "Aliq FCP Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/pFCPSTRet", "Aliq FCP Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/vFCPSTRet", "FCP ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/vFCPSTRet", "FCP ST Retido"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/vFCPSTRet", "FCP ST Retido"},
                {"NFe/infNFe/det/prod/nItemPed", "Item Pedido"},
                {"NFe/infNFe/ide/finNFe", "Finalidade NFe"},
                {"NFe/infNFe/pag/detPag/indPag", "Indicador Pagamento"},
                {"NFe/infNFe/pag/detPag/tPag", "Meio Pagamento"},
                {"NFe/infNFe/pag/detPag/vPag", "Valor Pagamento"},
                {"NFe/infNFe/transp/vol/qVol", "Qtde Volumes"},
                {"NFe/infNFe/transp/vol/esp", "Espécie"},
                {"NFe/infNFe/transp/vol/marca", "Marca"},
                {"NFe/infNFe/transp/vol/pesoL", "Peso Líquido"},
                {"NFe/infNFe/transp/vol/pesoB", "Peso Bruto"},
                {"NFe/infNFe/det/imposto/ICMSUFDest/vBCUFDest", "vBCUFDest"},
                {"NFe/infNFe/det/imposto/ICMSUFDest/pFCPUFDest", "pFCPUFDest"},
                {"NFe/infNFe/det/imposto/ICMSUFDest/pICMSUFDest", "pICMSUFDest"},
                {"NFe/infNFe/det/imposto/ICMSUFDest/pICMSInter", "pICMSInter"},
                {"NFe/infNFe/det/imposto/ICMSUFDest/pICMSInterPart", "pICMSInterPart"},
                {"NFe/infNFe/det/imposto/ICMSUFDest/vFCPUFDest", "vFCPUFDest"},
                {"NFe/infNFe/det/imposto/ICMSUFDest/vICMSUFDest", "vICMSUFDest"},
                {"NFe/infNFe/det/imposto/ICMSUFDest/vICMSUFRemet", "vICMSUFRemet"},
                {"NFe/infNFe/emit/CRT", "CRT"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/pRedBCEfet", "% Reducao Base Calc. Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/pRedBCEfet", "% Reducao Base Calc. Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/pRedBCEfet", "% Reducao Base Calc. Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/vBCEfet", "Valor Base Calc. Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/vBCEfet", "Valor Base Calc. Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/vBCEfet", "Valor Base Calc. Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/pICMSEfet", "Aliq ICMS Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/pICMSEfet", "Aliq ICMS Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/pICMSEfet", "Aliq ICMS Efetiva"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS60/vICMSEfet", "Valor ICMS Efetivo"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSST/vICMSEfet", "Valor ICMS Efetivo"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN500/vICMSEfet", "Valor ICMS Efetivo"},
                {"NFe/infNFe/emit/IE", "IE"},
                {"#5", "Nota anulada pelo emitente"},
                {"#6", "Nota anulada pelo emitente obs"},
                {"NFe/infNFe/det/prod/comb/cProdANP", "Código do Produto ANP"},
                {"NFe/infNFe/det/prod/comb/descANP", "Descrição do Produto ANP"},
                {"NFe/infNFe/det/prod/comb/UFCons", "UF de Consumo"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/vBCFCP", "Base do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS20/vBCFCP", "Base do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/vBCFCP", "Base do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vBCFCP", "Base do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vBCFCP", "Base do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/pFCP", "% FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS20/pFCP", "% FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/pFCP", "% FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/pFCP", "% FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/pFCP", "% FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/vFCP", "Valor do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS20/vFCP", "Valor do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/vFCP", "Valor do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vFCP", "Valor do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vFCP", "Valor do FCP"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/vBCFCPST", "Base do FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS30/vBCFCPST", "Base do FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vBCFCPST", "Base do FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vBCFCPST", "Base do FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/vBCFCPST", "Base do FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN201/vBCFCPST", "Base do FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN202/vBCFCPST", "Base do FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/vBCFCPST", "Base do FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/pFCPST", "% FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS30/pFCPST", "% FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/pFCPST", "% FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/pFCPST", "% FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/pFCPST", "% FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN201/pFCPST", "% FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN202/pFCPST", "% FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/pFCPST", "% FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS10/vFCPST", "Valor FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS30/vFCPST", "Valor FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS70/vFCPST", "Valor FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS90/vFCPST", "Valor FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSPart/vFCPST", "Valor FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN201/vFCPST", "Valor FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN202/vFCPST", "Valor FCP ST"},
                {"NFe/infNFe/det/imposto/ICMS/ICMSSN900/vFCPST", "Valor FCP ST"},
                {"NFe/infNFe/det/prod/nFCI", "Nr. Da FCI"},
                {"TypeEntry", "Forma de Entrada"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS02/qBCMono", "Qde Tributada"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS15/qBCMono", "Qde Tributada"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS02/adRemICMS", "Alíq ad rem do imposto"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS15/adRemICMS", "Alíq ad rem do imposto"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS02/vICMSMono", "Vlr ICMS Próprio"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS15/vICMSMono", "Vlr ICMS Próprio"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS15/qBCMonoReten", "Qtde Trib Sujeita a Ret"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS15/adRemICMSReten", "Alíq ad rem do imposto com ret"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS15/vICMSMonoReten", "Vlr ICMS com Ret"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS15/pRedAdRem", "% de red do vlr da alíq adrem ICMS"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS15/motRedAdRem", "Mot red do adrem"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS51/vICMSOp", "Vlr ICMS da oper"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS51/vICMSDif", "Vlr ICMS diferido"},

                {"NFe/infNFe/det/imposto/ICMS/ICMS61/qBCMonoRet", "Qtde trib ret ant"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS61/adRemICMSRet", "Alíq ad rem imposto ret ant"},
                {"NFe/infNFe/det/imposto/ICMS/ICMS61/vICMSMonoRet", "Vlr ICMS ret ant"},

                {"NFe/infNFe/det/imposto/IBSCBS/CST", "CST IBS CBS"},
                {"NFe/infNFe/det/imposto/IBSCBS/cClassTrib", "cClassTrib IBS CBS"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/vBC", "Base IBS CBS"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/vIBS", "Valor IBS"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gCBS/pCBS", "% CBS"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gCBS/vCBS", "Valor CBS"},

                {"NFe/infNFe/det/imposto/IS/CSTIS", "CST IS"},
                {"NFe/infNFe/det/imposto/IS/cClassTribIS", "cClassTrib IS"},
                {"NFe/infNFe/det/imposto/IS/vBCIS", "Base IS"},
                {"NFe/infNFe/det/imposto/IS/pIS", "% IS"},
                {"NFe/infNFe/det/imposto/IS/adRemIS", "% Aliq Especifica IS"},
                {"NFe/infNFe/det/imposto/IS/vIS", "Valor IS"},

                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gIBSMun/pIBSMun", "% IBS Municipal"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gIBSMun/gRed/pRedAliq", "% Redução IBS Municipal"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gIBSMun/gRed/pAliqEfet", "% Aliq Efetiva IBS Municipal"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gIBSMun/vIBSMun", "Valor IBS Municipal"},

                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gIBSUF/pIBSUF", "% IBS Estadual"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gIBSUF/gRed/pRedAliq", "% Redução IBS Estadual"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gIBSUF/gRed/pAliqEfet", "% Aliq Efetiva IBS Estadual"},
                {"NFe/infNFe/det/imposto/IBSCBS/gIBSCBS/gIBSUF/vIBSUF", "Valor IBS Estadual"},

                { "ErpIntegration", "Integração com ERP"},
                { "DhIntegration", "Data de integração"}
            };
        }
    }
}
