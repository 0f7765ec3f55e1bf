/*
 * Declares XmlSerializer payloads for four MDFe event details: DFe inclusion, transport operation
 * payment, service confirmation and payment change, with the nested lists they carry. Most fields
 * pair an XML mapping with ValidateInfo metadata. That metadata gives length bounds, optionality,
 * a validation order and, for CustomVerify fields, the name of a check action. InfPagMDFe alone
 * has non-trivial code: one CpfCnpjId value is exposed as the CPF, CNPJ and idEstrangeiro
 * properties. Their getters run check-digit tests, may rewrite CpfCnpjId, and return null for all
 * but the matching form, so at most one of those elements is written.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.Attributes;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;

#region Classe para CondutorMDFe

public class CondutorMDFe
{
    /// <summary>
    /// LineNumber and Line, repeated on most types here, are kept out of the XML by XmlIgnore. They
    /// carry only ValidateInfo metadata, marked Optional, with a length of 1 to 7.
    /// </summary>
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlElement("xNome")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xNome", UniqueId = "xNome", Order = 1)]
    public string xNome;

    /// <summary>
    /// Unlike the identification in InfPagMDFe, this CPF maps straight to its element with no
    /// check-digit code of its own. Its ValidateInfo fixes the length at exactly 11 and names
    /// VerifyCPF as the check.
    /// </summary>
    [XmlElement("CPF")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 11, MaxLenght = 11, TagName = "CPF", UniqueId = "CPF", CustomVerifyAction = "VerifyCPF", Order = 2)]
    public string CPF;
}

#endregion

#region Classe para DetEventoMDFeInclusaoDFe

/// <summary>
/// Each event-detail subclass of MDFeDetEventoVO in this file declares its version as the
/// versaoEvento attribute and wraps its payload in one child element named after the event.
/// </summary>
public class DetEventoMDFeInclusaoDFe : MDFeDetEventoVO
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlAttribute("versaoEvento")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoMDFe")]
    public string versao;

    [XmlElement("evIncDFeMDFe")]
    public evIncDFeMDFe evIncDFeMDFe;
}

public class evIncDFeMDFe
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    /// <summary>
    /// descEvento sets no length bounds in its ValidateInfo and relies on VerifyDescEvento.
    /// </summary>
    [XmlElement("descEvento")]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
    public string descEvento;

    /// <summary>
    /// nProt is fixed at exactly 15 characters, here and in every other event payload in this file.
    /// </summary>
    [XmlElement("nProt")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 15, TagName = "nProt", UniqueId = "nProt", Order = 3, CustomVerifyAction = "VerifyNProtEvento")]
    public string nProt;

    [XmlElement("cMunCarrega")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 7, MaxLenght = 7, TagName = "cMunCarrega", UniqueId = "cMunCarrega", Order = 4)]
    public string cMunCarrega;

    [XmlElement("xMunCarrega")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xMunCarrega", UniqueId = "xMunCarrega", Order = 5)]
    public string xMunCarrega;

    /// <summary>
    /// infDoc is written as repeated infDoc elements with no wrapper. The Type argument fixes each
    /// ArrayList item as InfDocMDFe, and the list starts empty rather than null.
    /// </summary>
    [XmlElement("infDoc", Type = typeof(InfDocMDFe))]
    public ArrayList infDoc = [];
}

public class InfDocMDFe
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlElement("cMunDescarga")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 7, MaxLenght = 7, TagName = "cMunDescarga", UniqueId = "cMunDescarga", Order = 1)]
    public string cMunDescarga;

    [XmlElement("xMunDescarga")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xMunDescarga", UniqueId = "xMunDescarga", Order = 2)]
    public string xMunDescarga;

    /// <summary>
    /// chNFe must be exactly 44 characters; it is a plain string with no custom check.
    /// </summary>
    [XmlElement("chNFe")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 44, MaxLenght = 44, TagName = "chNFe", UniqueId = "chNFe", Order = 3)]
    public string chNFe;
}

#endregion

#region Classe para DetEventoMDFePagamentoOperacaoTransporte

public class DetEventoMDFePagamentoOperacaoTransporte : MDFeDetEventoVO
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlAttribute("versaoEvento")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoMDFe")]
    public string versao;

    [XmlElement("evPagtoOperMDFe")]
    public EvPagtoOperMDFe evPagtoOperMDFe;
}

public class EvPagtoOperMDFe
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlElement("descEvento")]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
    public string descEvento;

    [XmlElement("nProt")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 15, TagName = "nProt", UniqueId = "nProt", Order = 3, CustomVerifyAction = "VerifyNProtEvento")]
    public string nProt;

    /// <summary>
    /// infViagens is a single nested object, not a list. Its fields carry ValidateInfo orders 4 and
    /// 5, continuing after nProt's 3, even though they sit in a separate class.
    /// </summary>
    [XmlElement("infViagens")]
    public infViagens infViagens;

    /// <summary>
    /// Repeated infPag elements map to InfPagMDFe items; EvAlteracaoPagtoServMDFe reuses the same
    /// item type for its own list.
    /// </summary>
    [XmlElement("infPag", Type = typeof(InfPagMDFe))]
    public ArrayList infPag = [];
}

public class infViagens
{
    /// <summary>
    /// Both counts are fixed-width strings of exactly five characters.
    /// </summary>
    [XmlElement("qtdViagens")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 5, MaxLenght = 5, TagName = "qtdViagens", UniqueId = "qtdViagens", Order = 4)]
    public string qtdViagens;

    [XmlElement("nroViagem")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 5, MaxLenght = 5, TagName = "nroViagem", UniqueId = "nroViagem", Order = 5)]
    public string nroViagem;
}

/// <summary>
/// Holds one payment entry. Every serialized member sets XmlElement Order, because XmlSerializer
/// rejects a type where only some elements do. That Order, 1 to 12, fixes the output sequence and
/// is separate from the ValidateInfo Order, so vContrato is written sixth but validated third.
/// </summary>
public class InfPagMDFe
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlElement("xNome", Order = 1)]
    [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xNome", UniqueId = "xNome", Order = 1, Optional = true)]
    public string xNome;

    /// <summary>
    /// CpfCnpjId is the single backing value for the three identification elements and is never
    /// serialized itself. Its ValidateInfo accepts 5 to 20 characters under the combined tag
    /// CPF/CNPJ/ID.
    /// </summary>
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 5, MaxLenght = 20, TagName = "CPF/CNPJ/ID", UniqueId = "CPF/CNPJ/ID", Order = 2, CustomVerifyAction = "VerifyCPFCNPJID")]
    public string CpfCnpjId;

    [XmlElement("vContrato", Order = 6)]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vContrato", UniqueId = "vContrato", Order = 3, CustomVerifyAction = "VerifyVComp")]
    public string vContrato;

    [XmlElement("indPag", Order = 7)]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 1, TagName = "indPag", UniqueId = "indPag", Order = 4, CustomVerifyAction = "VerifyIndPag")]
    public string indPag;

    [XmlElement("vAdiant", Order = 8)]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vAdiant", UniqueId = "vAdiant", Order = 5, CustomVerifyAction = "VerifyVComp", Optional = true, MustHaveSeparator = false)]
    public string vAdiant;

    [XmlElement("indAntecipaAdiant", Order = 9)]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "indAntecipaAdiant", UniqueId = "indAntecipaAdiant", Order = 6, CustomVerifyAction = "VerifyIndAntecipaAdiant", Optional = true, MustHaveSeparator = false)]
    public string indAntecipaAdiant;

    /// <summary>
    /// Installments are written as Order 10, between indAntecipaAdiant and tpAntecip.
    /// </summary>
    [XmlElement("infPrazo", Type = typeof(InfPrazoMDFe), Order = 10)]
    public ArrayList infPrazo = [];

    [XmlElement("tpAntecip", Order = 11)]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "tpAntecip", UniqueId = "tpAntecip", Order = 7, CustomVerifyAction = "VerifyTpAntecip", Optional = true, MustHaveSeparator = false)]
    public string tpAntecip;

    /// <summary>
    /// InfBanc is declared as the base type. XmlInclude on InfBancMDFe lets the serializer write a
    /// subclass instance here with an xsi:type attribute and read it back as that subclass.
    /// </summary>
    [XmlElement("infBanc", Type = typeof(InfBancMDFe), Order = 12)]
    public InfBancMDFe InfBanc;

    /// <summary>
    /// Comp items come out fifth, after the identification element and before vContrato.
    /// </summary>
    [XmlElement("Comp", Type = typeof(CompMDFe), Order = 5)]
    public ArrayList Comp = [];

    /// <summary>
    /// When deserializing, a CPF element reaches CpfCnpjId through the setter. When serializing,
    /// the getter decides whether the stored value is written as CPF.
    /// </summary>
    [XmlElement("CPF", Order = 2)]
    public string cpf
    {
        get
        {
            // A valid CPF is stored back without its punctuation, so reading this property may
            // rewrite the stored value; any other value is left as it is.
            if (string.IsNullOrEmpty(CpfCnpjId) || !IsCpf())
                return null;

            if (CpfCnpjId.Length > 11)
                return null;

            // Once IsCpf succeeds, the stored value is already 11 bare digits, so for
            // "123.456.789-09" this returns "12345678909".
            return CpfCnpjId.PadLeft(11, '0');
        }
        // Null or empty input is ignored, so a blank CPF element does not clear a value set
        // through CNPJ or idEstrangeiro. A later non-empty element overwrites an earlier one.
        set
        {
            if (!string.IsNullOrEmpty(value))
                CpfCnpjId = value;
        }
    }

    /// <summary>
    /// Recomputes the two CPF check digits from weighted sums of the preceding digits and compares
    /// them with the last two digits.
    /// </summary>
    private bool IsCpf()
    {
        try
        {
            var ind = new int[14];
            var resu = new int[2];
            // Punctuation such as "123.456.789-09" is removed before the length test. The
            // stripped form is kept only when the check digits pass, so a foreign ID keeps its
            // letters.
            var digits = Regex.Replace(CpfCnpjId, "[^0-9]", string.Empty);
            if (digits.Length == 11)
            {
                int iSoma;

                for (var i = 0; i <= 10; i++)
                    ind[i] = System.Convert.ToInt32(digits.Substring(i, 1));

                // Trace for digits 12345678909. The first pass weights the first nine digits 10
                // down to 2 for a sum of 210, and 2100 % 11 is 10, which becomes 0 and matches the
                // tenth digit. The second pass weights the first ten digits 11 down to 2 for 255,
                // and 2550 % 11 is 9, matching the last digit.
                for (var i = 0; i <= 1; i++)
                {
                    var j = 0;

                    for (iSoma = 0; iSoma <= 8 + i; iSoma++)
                        j += ind[iSoma] * (10 + i - iSoma);

                    resu[i] = (j * 10) % 11;

                    // A remainder of 10 cannot be a single check digit, so it counts as 0.
                    if (resu[i] == 10)
                        resu[i] = 0;
                }

                var valid = resu[0] == ind[9] & resu[1] == ind[10];
                if (valid)
                    CpfCnpjId = digits;

                return valid;
            }

            return false;
        }
        catch (Exception)
        {
            // Any exception, such as a null CpfCnpjId reaching Regex.Replace, is reported as not a
            // CPF instead of reaching the getter.
            return false;
        }
    }

    /// <summary>
    /// Uses the same scheme as IsCpf for 14 digits, with weights taken from peso, and compares the
    /// computed pair with the last two digits.
    /// </summary>
    private bool IsCnpj()
    {
        try
        {
            var ind = new int[14];
            var resu = new int[2];
            const string peso = "6543298765432";
            // Like IsCpf, this strips non-digits and stores the stripped form only for a valid
            // CNPJ.
            var digits = Regex.Replace(CpfCnpjId, "[^0-9]", string.Empty);
            if (digits.Length == 14)
            {
                int iSoma, j;

                for (var i = 0; i <= 13; i++)
                    ind[i] = System.Convert.ToInt32(digits.Substring(i, 1));

                for (var i = 0; i <= 1; i++)
                {
                    j = 0;

                    // The offset iSoma + 1 - i skips the leading 6 on the first pass, giving
                    // weights 5,4,3,2,9,8,7,6,5,4,3,2 over twelve digits. The second pass starts
                    // at the 6 and weights thirteen digits.
                    for (iSoma = 0; iSoma <= 11 + i; iSoma++)
                        j += ind[iSoma] * System.Convert.ToInt32(peso.Substring(iSoma + 1 - i, 1));

                    resu[i] = (j * 10) % 11;

                    if (resu[i] == 10)
                        resu[i] = 0;
                }

                var valid = resu[0] == ind[12] & resu[1] == ind[13];
                if (valid)
                    CpfCnpjId = digits;

                return valid;
            }

            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// A value whose stripped digits number 11 fails IsCnpj's length test, so a CPF never comes out
    /// as CNPJ. A valid CNPJ is stored as its 14 bare digits and returned.
    /// </summary>
    [XmlElement("CNPJ", Order = 3)]
    public string cnpj
    {
        get
        {
            if (string.IsNullOrEmpty(CpfCnpjId) || !IsCnpj())
                return null;

            // Se for inferior a 11 dígitos é CPF
            if (CpfCnpjId.Length <= 11)
                return null;

            return CpfCnpjId.PadLeft(14, '0');
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
                CpfCnpjId = value;
        }
    }

    [XmlElement("idEstrangeiro", Order = 4)]
    public string idEstrangeiro
    {
        get
        {
            // Calling cpf and cnpj here runs their checks first; a value that is neither keeps
            // its letters and punctuation for the length check below.
            if (string.IsNullOrEmpty(CpfCnpjId) || !string.IsNullOrEmpty(cpf) || !string.IsNullOrEmpty(cnpj))
                return null;

            // A foreign ID is returned unchanged only if it is 5 to 20 characters long,
            // punctuation included, matching the ValidateInfo bounds of CpfCnpjId.
            if (CpfCnpjId.Length < 5 || CpfCnpjId.Length > 20)
                return null;

            return CpfCnpjId;
        }
        set
        {
            if (!string.IsNullOrEmpty(value))
                CpfCnpjId = value;
        }
    }
}

#region Classe para Informações de pagamento da operação de transporte

/// <summary>
/// One component of the payment value. tpComp is fixed at two characters, and xComp is optional.
/// </summary>
public class CompMDFe
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlElement("tpComp")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 2, MaxLenght = 2, TagName = "tpComp", UniqueId = "tpComp", Order = 1, CustomVerifyAction = "VerifyTpComp")]
    public string tpComp;

    [XmlElement("vComp")]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vComp", UniqueId = "vComp", Order = 2, CustomVerifyAction = "VerifyVComp")]
    public string vComp;

    [XmlElement("xComp")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "xComp", UniqueId = "xComp", Order = 3, Optional = true, MustHaveSeparator = false)]
    public string xComp;
}

#endregion

#region Classe para dados de parcelas de pagamento

/// <summary>
/// Describes one installment. The C# names repeat those of CompMDFe, but the fields map to
/// installment elements: tpComp holds nParcela, vComp holds dVenc and xComp holds vParcela.
/// </summary>
public class InfPrazoMDFe
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlElement("nParcela")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 3, MaxLenght = 3, TagName = "nParcela", UniqueId = "nParcela", Order = 1)]
    public string tpComp;

    /// <summary>
    /// dVenc must be exactly 10 characters and is checked by the date-only action.
    /// </summary>
    [XmlElement("dVenc")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 10, MaxLenght = 10, TagName = "dVenc", UniqueId = "dVenc", Order = 2, CustomVerifyAction = "VerifyDhEventoOnlyDate")]
    public string vComp;

    [XmlElement("vParcela")]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "vParcela", UniqueId = "vParcela", Order = 3, CustomVerifyAction = "VerifyVParcela")]
    public string xComp;
}

#endregion

#region Classe para Dados Bancários

/// <summary>
/// The base carries only the ignored line fields. What is written depends on the subclass assigned:
/// codBanco and codAgencia, CNPJIPEF, or PIX.
/// </summary>
[XmlInclude(typeof(InfBancCod))]
[XmlInclude(typeof(InfBancCnpjIpef))]
[XmlInclude(typeof(InfBancPix))]
public class InfBancMDFe
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;
}

public class InfBancCod : InfBancMDFe
{
    [XmlElement("codBanco")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 3, MaxLenght = 5, TagName = "codBanco", UniqueId = "codBanco", Order = 1, CustomVerifyAction = "VerifyCodBanco")]
    public string codBanco;

    [XmlElement("codAgencia")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 10, TagName = "codAgencia", UniqueId = "codAgencia", Order = 2, CustomVerifyAction = "VerifyCodBanco")]
    public string codAgencia;
}

public class InfBancCnpjIpef : InfBancMDFe
{
    [XmlElement("CNPJIPEF")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 14, MaxLenght = 14, TagName = "CNPJIPEF", UniqueId = "CNPJIPEF", Order = 1, CustomVerifyAction = "VerifyTCnpjRTC")]
    public string CNPJIPEF;
}

public class InfBancPix : InfBancMDFe
{
    [XmlElement("PIX")]
    [ValidateInfo(DataType = typeof(string), MinLenght = 2, MaxLenght = 60, TagName = "PIX", UniqueId = "PIX", Order = 1)]
    public string Pix;
}

#endregion

#endregion

#region Classe para DetEventoMDFeConfirmacaoServicoTransporte

public class DetEventoMDFeConfirmacaoServicoTransporte : MDFeDetEventoVO
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlAttribute("versaoEvento")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoMDFe")]
    public string versao;

    [XmlElement("evConfirmaServMDFe")]
    public EvConfirmaServMDFe evConfirmaServMDFe;

    /// <summary>
    /// Kind is excluded from the XML; this is the only override of it in this file, and it returns
    /// a fixed label.
    /// </summary>
    [XmlIgnore]
    public override string Kind => "PaymentOperationConfirm";
}

/// <summary>
/// Unlike the other payloads, this one has no LineNumber or Line fields and carries only descEvento
/// and nProt.
/// </summary>
public class EvConfirmaServMDFe
{
    [XmlElement("descEvento")]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
    public string descEvento;

    [XmlElement("nProt")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 15, TagName = "nProt", UniqueId = "nProt", Order = 3, CustomVerifyAction = "VerifyNProtEvento")]
    public string nProt;
}

#endregion

#region Classe para DetEventoMDFeAlteracaoPagamentoOperacaoTransporte

public class DetEventoMDFeAlteracaoPagamentoOperacaoTransporte : MDFeDetEventoVO
{
    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
    public string LineNumber;

    [XmlIgnore]
    [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
    public string Line;

    [XmlAttribute("versaoEvento")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoMDFe")]
    public string versao;

    [XmlElement("evAlteracaoPagtoServMDFe")]
    public EvAlteracaoPagtoServMDFe evAlteracaoPagtoServMDFe;
}

public class EvAlteracaoPagtoServMDFe
{
    [XmlElement("descEvento")]
    [ValidateInfo(DataType = typeof(CustomVerify), TagName = "descEvento", UniqueId = "descEvento", Order = 2, CustomVerifyAction = "VerifyDescEvento")]
    public string descEvento;

    [XmlElement("nProt")]
    [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 15, MaxLenght = 15, TagName = "nProt", UniqueId = "nProt", Order = 3, CustomVerifyAction = "VerifyNProtEvento")]
    public string nProt;

    /// <summary>
    /// A payment change sends its own list of InfPagMDFe entries, with the same CPF, CNPJ or
    /// idEstrangeiro selection done by that type's getters.
    /// </summary>
    [XmlElement("infPag", Type = typeof(InfPagMDFe))]
    public ArrayList infPag = [];
}

#endregion
