/*
 * Holds one invoice record as mostly string properties and renders it as a single
 * "@QUEBRA@"-separated line through ToString. Private getters turn raw codes and dates into
 * display text. FormatToDecimal and ReplaceDecimalSeparator convert numeric strings to the pt-BR
 * comma format. GetReportColumns maps XML paths or plain keys to Portuguese column headers, and
 * several keys share one header, such as the two chNFe paths and the three "Data Status" sources.
 * Callers fill the properties first and then call ToString; nothing is checked when a property is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace JalvaTec.eForms.VO.Report {
    public class ReportCoverVO {

        /// <summary>
        /// Sets nothing, so until a caller assigns them every string property is null and every
        /// DateTime is DateTime.MinValue. The formatting getters below treat MinValue as "not set".
        /// </summary>
        public ReportCoverVO()
        {
        }

        public string nNF { get; set; }
        public DateTime dhEmi { get; set; }
        public DateTime dhProcess { get; set; }
        /// <summary>
        /// Returns text rather than a DateTime. An unset dhProcess (MinValue) becomes an empty
        /// string, so the report cell stays blank instead of showing 01/01/0001.
        /// </summary>
        public string _dhProcess { 
            get{
                if(dhProcess.Equals(DateTime.MinValue))
                    return string.Empty;
                return dhProcess.ToString("dd/MM/yyyy HH:mm:ss");
            } }
        public string serie { get; set; }
        public string chNFe { get; set; }
        public string qCom { get; set; }
        
        public string vNF { get; set; }
        public string vICMS { get; set; }
        public string vBC { get; set; }
        public string vST { get; set; }
        public string vBCST { get; set; }
        public string vIPI { get; set; }
        public string vCOFINS { get; set; }
        public string vPIS { get; set; }
        public string vFrete { get; set; }
        public string vSeg { get; set; }
        public string natOp { get; set; }
        public string tpNF { get; set; }
        /// <summary>
        /// Maps the operation type code to a label: "0" gives "0-ENTRADA", "1" gives "1-SAIDA", and
        /// any other value gives an empty string. It calls Equals on tpNF, so tpNF must be assigned
        /// before ToString runs.
        /// </summary>
        private string _tpNF { 
            get{
                if(tpNF.Equals("0"))
                    return "0-ENTRADA";
                else if(tpNF.Equals("1"))
                    return "1-SAIDA";
                return string.Empty;
            } 
        }
        public string vOutro { get; set; }
        public string validacaoSefaz { get; set; }
        /// <summary>
        /// Translates the status code into a label: 100 is Autorizado, 101 is Cancelado and 110 is
        /// Denegado. Any other code, including null, falls to default and gives an empty string.
        /// </summary>
        private string _validacaoSefaz { 
            get{
                switch(validacaoSefaz){
                    case "100" : return "Autorizado";
                    case "101" : return "Cancelado";
                    case "110" : return "Denegado";
                    default : return string.Empty;
                }
            } 
        }
        public string vDesc { get; set; }
        public DateTime dhStatus { get; set; }
        /// <summary>
        /// Picks the date shown in the status column. For example, validacaoSefaz "101" (Cancelado)
        /// shows dhCancelamento, and "100" shows dhStatus. It returns a DateTime with no MinValue
        /// check, so an unset date prints as 01/01/0001 00:00:00.
        /// </summary>
        private DateTime _dhStatus { get{
            if(validacaoSefaz == "101")
                return dhCancelamento;
            return dhStatus;
            } 
        }

        /// <summary>
        /// Only read through _dhStatus, and only when validacaoSefaz is "101".
        /// </summary>
        public DateTime dhCancelamento {get;set;}
        public string typeEntry { get; set; }
        /// <summary>
        /// Always returns an empty string, but still keeps its own field position in ToString.
        /// </summary>
        public string operation { get{return "";} }
        public string manifest { get; set; }
        public DateTime dhManifest { get; set; }
        /// <summary>
        /// Works like _dhProcess. A manifest date left at MinValue renders as an empty string,
        /// otherwise as dd/MM/yyyy HH:mm:ss.
        /// </summary>
        private string _dhManifest { get{
            if(dhManifest == DateTime.MinValue)
                return "";
            return dhManifest.ToString("dd/MM/yyyy HH:mm:ss");
            } 
        }
        public string orderCompare { get{return "";} }
        public string xPed { get; set; }
        public string cnpjEmit { get; set; }
        public string xNomeEmit { get; set; }
        public string xLgrRemet { get; set; }
        public string xBairroRemet { get; set; }
        public string cepRemet { get; set; }
        public string xMunRemet { get; set; }
        public string ufRemet { get; set; }
        public string ieRemet { get; set; }
        public string codFilial { get{return "";} }

        public string cnpjDest { get; set; }
        public string xNomeDest { get; set; }
        public string ufDest { get; set; }
        public string ieDest { get; set; }
        public string rfStatus { get{return "";} }
        /// <summary>
        /// Always reports "Válido", whatever the other field values are.
        /// </summary>
        public string integrityValidation { get{return "Válido";} }
        public string sintegraStatus { get{return "";} }
        public string cteAtrelado { get{return "";} }
        public string recebFiscal {get{return "";}}
        public string recebFisico {get{return "";}}
        public string vFCP { get; set; }
        public string crt { get; set; }
        public string erpIntegration {get;set;}
        public DateTime dhIntegration {get;set;}
        /// <summary>
        /// Formatted like the other optional dates. ToString only uses it when erpIntegration holds
        /// a value other than "Não integrado".
        /// </summary>
        private string _dhIntegration {
            get{
                if(dhIntegration == DateTime.MinValue)
                    return "";
                return dhIntegration.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }

        /// <summary>
        /// These four tax values go through ReplaceDecimalSeparator instead of FormatToDecimal.
        /// They keep their original number of decimal places and are not padded to four.
        /// </summary>
        public string vBCIBSCBS {get;set;}
        public string vIBS {get;set;}
        public string vCBS {get;set;}
        public string vIS {get;set;}

        /// <summary>
        /// Parses with InvariantCulture and NumberStyles.Any, so '.' is the decimal point and ','
        /// is a group separator. It then prints with exactly decimalPlaces digits in pt-BR. For
        /// example, "1,234.5" with 4 gives "1234,5000", since the F format adds no group
        /// separators. Text that does not parse, including null, is returned unchanged, and a null
        /// then concatenates as an empty field.
        /// </summary>
        private string FormatToDecimal(string value, int decimalPlaces)
        {            
            if (decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var number)){
                return number.ToString($"F{decimalPlaces}", new CultureInfo("pt-BR")); // Formata para o padrão brasileiro
            }
            return value;
        }

        /// <summary>
        /// Only swaps the characters without parsing, so "12.3" becomes "12,3" and "1,234.5"
        /// becomes "1,234,5". A null value stays null through the ?. operator.
        /// </summary>
        private string ReplaceDecimalSeparator(string value)
        {            
            return value?.Replace('.', ',');
        }        
        
        public override string ToString() {
            return  nNF + "@QUEBRA@" +
                    string.Format("{0:dd/MM/yyyy HH:mm:ss}@QUEBRA@", dhEmi) +
                    string.Format("{0:dd/MM/yyyy HH:mm:ss}@QUEBRA@", _dhProcess) +
                    serie + "@QUEBRA@" +
                    chNFe + "@QUEBRA@" +
                    FormatToDecimal(qCom,4) + "@QUEBRA@" +
                    FormatToDecimal(vNF,4) + "@QUEBRA@" +
                    FormatToDecimal(vICMS,4) + "@QUEBRA@" +
                    FormatToDecimal(vBC,4) + "@QUEBRA@" +
                    FormatToDecimal(vST,4) + "@QUEBRA@" +
                    FormatToDecimal(vBCST,4) + "@QUEBRA@" +
                    FormatToDecimal(vIPI,4) + "@QUEBRA@" +
                    FormatToDecimal(vCOFINS,4) + "@QUEBRA@" +
                    FormatToDecimal(vPIS,4) + "@QUEBRA@" +
                    FormatToDecimal(vFrete,4) + "@QUEBRA@" +
                    FormatToDecimal(vSeg,4) + "@QUEBRA@" +
                    natOp + "@QUEBRA@" +
                    _tpNF + "@QUEBRA@" +
                    FormatToDecimal(vOutro,4) + "@QUEBRA@" +
                    _validacaoSefaz + "@QUEBRA@" +
                    FormatToDecimal(vDesc,4) + "@QUEBRA@" +
                    string.Format("{0:dd/MM/yyyy HH:mm:ss}@QUEBRA@", _dhStatus) +
                    typeEntry + "@QUEBRA@" +
                    operation + "@QUEBRA@" +
                    manifest + "@QUEBRA@" +
                    _dhManifest + "@QUEBRA@" +
                    orderCompare + "@QUEBRA@" +
                    xPed + "@QUEBRA@" +
                    cnpjEmit + "@QUEBRA@" +
                    xNomeEmit + "@QUEBRA@" +
                    xLgrRemet + "@QUEBRA@" +
                    xBairroRemet + "@QUEBRA@" +
                    cepRemet + "@QUEBRA@" +
                    xMunRemet + "@QUEBRA@" +
                    ufRemet + "@QUEBRA@" +
                    ieRemet + "@QUEBRA@" +
                    codFilial + "@QUEBRA@" +
                    cnpjDest + "@QUEBRA@" +
                    xNomeDest + "@QUEBRA@" +
                    ufDest + "@QUEBRA@" +
                    ieDest + "@QUEBRA@" +
                    rfStatus + "@QUEBRA@" +
                    integrityValidation + "@QUEBRA@" +
                    sintegraStatus + "@QUEBRA@" +
                    cteAtrelado + "@QUEBRA@" +
                    recebFiscal + "@QUEBRA@" +
                    recebFisico + "@QUEBRA@" +
                    FormatToDecimal(vFCP,4) + "@QUEBRA@" +
                    crt + "@QUEBRA@" +
                    ReplaceDecimalSeparator(vBCIBSCBS) + "@QUEBRA@" +
                    ReplaceDecimalSeparator(vIBS) + "@QUEBRA@" +
                    ReplaceDecimalSeparator(vCBS) + "@QUEBRA@" +
                    ReplaceDecimalSeparator(vIS) + "@QUEBRA@" +
                    erpIntegration + "@QUEBRA@" +
                    (string.IsNullOrEmpty(erpIntegration) || erpIntegration.Equals("Não integrado")
                    ? string.Empty
                    : _dhIntegration);
         }

        /// <summary>
        /// Builds a new dictionary on each call, so callers can change their copy freely. Keys are
        /// either XML paths inside the invoice document or plain names such as "statusnfe" and
        /// "TypeEntry", and values are the header text. A collection initializer throws
        /// ArgumentException on a repeated key, so every new key must differ from all the existing
        /// ones, even when it reuses a header.
        /// </summary>
        public Dictionary<string, string> GetReportColumns () {
            return new Dictionary<string, string>{
                {"NFe/infNFe/ide/nNF", "Número da Nota"},
                {"NFe/infNFe/ide/dhEmi", "Data Emissão"},
                {"DhProcess", "Data Sistema"},
                {"NFe/infNFe/ide/serie", "Série NF"},
                {"protNFe/infProt/chNFe", "Chave NF-e"},
                {"infProt/chNFe", "Chave NF-e"},
                {"NFe/infNFe/det/prod/qCom", "Qtde Itens"},
                {"NFe/infNFe/total/ICMSTot/vNF", "Valor Nota"},
                {"NFe/infNFe/total/ICMSTot/vICMS", "Valor ICMS"},
                {"NFe/infNFe/total/ICMSTot/vBC", "Valor Base Calc. ICMS"},
                {"NFe/infNFe/total/ICMSTot/vST", "Valor ICMS-ST"},
                {"NFe/infNFe/total/ICMSTot/vBCST", "Valor Base Calc. ICMS-ST" },
                {"NFe/infNFe/total/ICMSTot/vIPI", "Valor IPI"},
                {"NFe/infNFe/total/ICMSTot/vCOFINS", "Valor COFINS"},
                {"NFe/infNFe/total/ICMSTot/vPIS", "Valor PIS"},
                {"NFe/infNFe/total/ICMSTot/vFrete", "Valor Frete"},
                {"NFe/infNFe/total/ICMSTot/vSeg", "Valor do Seguro"},
                {"NFe/infNFe/ide/natOp", "Natureza da Operação"},
                {"NFe/infNFe/ide/tpNF", "Tipo NF"},
                {"NFe/infNFe/total/ICMSTot/vOutro", "Outras Despesas Acessórias"},
                {"statusnfe", "Validação SEFAZ"},
                {"NFe/infNFe/total/ICMSTot/vDesc", "Desconto"},
                {"protNFe/infProt/dhRecbto", "Data Status"},
                {"infProt/dhRecbto", "Data Status"},
                {"dhCancelamento", "Data Status"},
                {"TypeEntry", "Forma de Entrada"},
                {"operation", "Operação"},
                {"tpevento", "Manifesto"},
                {"dhregevento", "Data Manifesto"},
                {"orderCompare", "Comparação Pedido"},
                {"NFe/infNFe/compra/xPed", "Número Pedido"},
                {"NFe/infNFe/emit/CNPJ", "CNPJ Emitente"},
                {"NFe/infNFe/emit/xNome", "Razão Social Emitente"},
                {"NFe/infNFe/emit/enderEmit/xLgr", "Endereço Remetente"},
                {"NFe/infNFe/emit/enderEmit/xBairro", "Bairro Remetente"},
                {"NFe/infNFe/emit/enderEmit/CEP", "CEP Remetente"},
                {"NFe/infNFe/emit/enderEmit/xMun", "Municipio Remetente"},
                {"NFe/infNFe/emit/enderEmit/UF", "UF Remetente"},
                {"NFe/infNFe/emit/IE", "IE Remetente"},
                {"codFilial", "Código da Filial"},
                {"NFe/infNFe/dest/CNPJ", "CNPJ Destinatário"},
                {"NFe/infNFe/dest/xNome", "Razão Social Destinatário"},
                {"NFe/infNFe/dest/enderDest/UF", "UF Destinatário"},
                {"NFe/infNFe/dest/IE", "IE Destinatário"},
                {"rfStatus", "Status Receita Federal"},
                {"integrityValidation", "Validação Integridade"},
                {"sintegraStatus", "Status Sintegra"},
                {"cteAtrelado", "CTe Atrelado"},
                {"recebFiscal", "Recebimento Fiscal"},
                {"recebFisico", "Recebimento Fisico"},
                {"NFe/infNFe/total/ICMSTot/vFCP", "FCP"},
                {"NFe/infNFe/emit/CRT", "CRT"},
                {"NFe/infNFe/total/IBSCBSTot/vBCIBSCBS", "Base IBS CBS"},
                {"NFe/infNFe/total/IBSCBSTot/gIBS/vIBS", "vIBS"},
                {"NFe/infNFe/total/IBSCBSTot/gCBS/vCBS", "vCBS"},
                {"NFe/infNFe/total/ISTot/vIS", "vIS"},
                {"ErpIntegration", "Integração com ERP"},
                {"DhIntegration", "Data de integração"},
            };
        }
    }
}
