/*
 * Holds NF-e 4.00 item, tax and payment-slip data as public fields nested by reference, so one
 * item object reaches its product, tax groups and their subgroups. Apart from the int Position,
 * every scalar field is a string that starts as string.Empty, so amounts, rates, codes and dates
 * stay text exactly as set, with no parsing, rounding or checks here. Object members start null
 * except prod, imposto and Item, and the lists start empty. Under XmlSerializer, which the
 * attributes here target, a null member is left out of the output while an empty string still
 * writes an empty element.
 */
using JalvaTec.eForms.DataServices.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    /// <summary>
    /// Groups a slip layout name with its installments; Parcelas starts as an empty ArrayList, so a
    /// slip with no installments has Count 0 rather than null.
    /// </summary>
    [Serializable]
    public class NFeBoleto400VO : XmlDataBaseClass
    {
        public string Formulario = string.Empty;

        /// <summary>
        /// ArrayList fixes no element type, so what each entry is depends on the caller, and
        /// readers must cast entries back themselves.
        /// </summary>
        public ArrayList Parcelas = new ArrayList();
    }

    /// <summary>
    /// The only class in this file that does not derive from XmlDataBaseClass, so it has no Clone
    /// method of its own.
    /// </summary>
    [Serializable]
    public class NFeBoletoCodigoBarra400VO
    {
        public string Campo = string.Empty;

        public string Codigo = string.Empty;

        public string Tipo = string.Empty;
    }

    /// <summary>
    /// One installment: its text fields start empty, while CodigoBarraCustom and Endereco start
    /// null and, under XmlSerializer, produce no element until assigned.
    /// </summary>
    [Serializable]
    public class NFeBoletoParcela400VO : XmlDataBaseClass
    {
        /// <summary>
        /// CodigoBarra and CodigoBarraFormatado are stored separately; nothing here derives one
        /// from the other, so changing CodigoBarra leaves CodigoBarraFormatado as it was.
        /// </summary>
        public string CodigoBarra = string.Empty;

        public string CodigoBarraFormatado = string.Empty;

        public string RazaoSocial = string.Empty;

        /// <summary>
        /// Dates are plain text, so no format, culture or time zone is applied; the string set is
        /// the string written.
        /// </summary>
        public string DataEmissao = string.Empty;

        public string DataProcessamento = string.Empty;

        public string NumeroDuplicata = string.Empty;

        public string DataVencimento = string.Empty;

        /// <summary>
        /// An amount such as "1234.50" is kept and written exactly so, with no culture-based
        /// formatting or rounding.
        /// </summary>
        public string ValorDuplicata = string.Empty;

        /// <summary>
        /// Null by default; assigning it adds a barcode object beside CodigoBarra without replacing
        /// that string.
        /// </summary>
        public NFeBoletoCodigoBarra400VO CodigoBarraCustom;

        /// <summary>
        /// Starts empty and, like Parcelas, holds whatever objects the caller adds.
        /// </summary>
        public ArrayList CamposAdicionais = new ArrayList();

        public string Qrcode = string.Empty;

        public NFeEndereco400VO Endereco;
    }

    /// <summary>
    /// One item line: prod and imposto exist as soon as the item is created, so callers can set
    /// nested fields on them directly, while impostoDevol, obsItem and DFeReferenciado stay null
    /// unless assigned.
    /// </summary>
    [Serializable]
    public class NFeDet400VO : XmlDataBaseClass
    {
        public NFeProduct400VO prod = new NFeProduct400VO();

        public NFeImposto400VO imposto = new NFeImposto400VO();

        public string infAdProd = string.Empty;

        public string vItem = string.Empty;

        /// <summary>
        /// Null by default, so under XmlSerializer no element appears for it unless this item is
        /// given one.
        /// </summary>
        public NFeImpostoDevol400VO impostoDevol;

        public NFeObsItem400VO obsItem;

        public NFeDFeReferenciado400VO DFeReferenciado;
    }
    
    /// <summary>
    /// Wraps one item line with extra display data; Item is created up front and the three string
    /// lists start empty, so lines can be appended without a null check.
    /// </summary>
    [Serializable]
    public class NFeFullItem400VO : XmlDataBaseClass
    {
        /// <summary>
        /// An auto-property rather than a field, and the only int in the file; it stays 0 until
        /// set.
        /// </summary>
        public int Position { get; set; }

        public NFeDet400VO Item = new NFeDet400VO();

        public ArrayList Additionals = new ArrayList();

        /// <summary>
        /// BasesCalculoLines, AliquotasLines and VlrTributosLines are separate lists; nothing ties
        /// their lengths together, so index i in one need not match index i in another.
        /// </summary>
        public List<string> BasesCalculoLines = new List<string>();

        public List<string> AliquotasLines = new List<string>();

        public List<string> VlrTributosLines = new List<string>();
    }

    /// <summary>
    /// One reference per tax group, all null at start, so a fresh instance carries no tax data and
    /// only the groups a caller assigns appear in output.
    /// </summary>
    [Serializable]
    public class NFeImposto400VO : XmlDataBaseClass
    {
        public NFeICMS400VO ICMS;

        public NFeIPI400VO IPI;

        public NFeII400VO II;

        public NFeISSQN400VO ISSQN;

        public NFePis400VO PIS;

        public NFePISST400VO PISST;

        public NFeCofins400VO COFINS;

        public NFeCofinsST400VO COFINSST;

        public ICMSUFDest400VO ICMSUFDest;

        public NFeImpostoIS400VO IS;

        public NFeIBSCBS400VO IBSCBS;

        /// <summary>
        /// Nothing here sums the groups into this total; with vICMS "18.00" and vIPI "5.00" set
        /// below, vTotTrib stays empty until the caller writes a value such as "23.00".
        /// </summary>
        public string vTotTrib = string.Empty;
    }

    /// <summary>
    /// One member per ICMS variant, all null at start. Nothing here limits how many are set at
    /// once, and under XmlSerializer each non-null one is written, so which variants appear depends
    /// wholly on what the caller assigns.
    /// </summary>
    [Serializable]
    public class NFeICMS400VO : XmlDataBaseClass
    {
        public NFeICMS00400VO ICMS00;
        
		public NFeICMS02400VO ICMS02;

        public NFeICMS10400VO ICMS10;

        public NFeICMS15400VO ICMS15;
        
        public NFeICMS20400VO ICMS20;

        public NFeICMS30400VO ICMS30;

        public NFeICMS40400VO ICMS40;

        public NFeICMS51400VO ICMS51;

        public NFeICMS53400VO ICMS53;

        public NFeICMS60400VO ICMS60;

        public NFeICMS61400VO ICMS61;

        public NFeICMS70400VO ICMS70;

        public NFeICMS90400VO ICMS90;

        public NFeICMSPart400VO ICMSPart;

        public NFeICMSST400VO ICMSST;

        /// <summary>
        /// From ICMSSN101 on, the variant groups carry CSOSN where the groups above carry CST.
        /// </summary>
        public NFeICMSSN101400VO ICMSSN101;

        public NFeICMSSN102400VO ICMSSN102;

        public NFeICMSSN201400VO ICMSSN201;
		
        public NFeICMSSN202400VO ICMSSN202;

        public NFeICMSSN500400VO ICMSSN500;

        public NFeICMSSN900400VO ICMSSN900;

        /// <summary>
        /// A sibling of the variant groups in this class, not nested inside any of them.
        /// </summary>
        public NFeICMSPrevistoPagtoAntecip400VO ICMSPrevistoPagtoAntecip;
    }

    /// <summary>
    /// Nothing in this group computes one field from another: for vBC "100.00" and pICMS "18.00",
    /// vICMS stays empty unless the caller also sets it, for example to "18.00".
    /// </summary>
    [Serializable]
    public class NFeICMS00400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		/// <summary>
		/// CST is text, so a code such as "00" keeps its leading zero.
		/// </summary>
		public string CST = string.Empty;
        
		public string modBC = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pICMS = string.Empty;
        
		public string vICMS = string.Empty;

        public string pFCP = string.Empty;

        public string vFCP = string.Empty;
    }

    /// <summary>
    /// Has adRemICMS, vICMSMono and qBCMono but no vBC or pICMS fields.
    /// </summary>
    [Serializable]
    public class NFeICMS02400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string adRemICMS = string.Empty;
        
		public string vICMSMono = string.Empty;
        
		public string qBCMono = string.Empty;
    }

    /// <summary>
    /// Combines the own-tax fields of NFeICMS00400VO with the set from modBCST to vFCPST and the
    /// pair vICMSSTDeson/motDesICMSST.
    /// </summary>
    [Serializable]
    public class NFeICMS10400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string modBC = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pICMS = string.Empty;
        
		public string vICMS = string.Empty;
        
		public string vBCFCP = string.Empty;
        
		public string pFCP = string.Empty;
        
		public string vFCP = string.Empty;
        
		public string modBCST = string.Empty;
        
		public string pMVAST = string.Empty;
        
		public string pRedBCST = string.Empty;
        
		public string vBCST = string.Empty;
        
		public string pICMSST = string.Empty;
        
		public string vICMSST = string.Empty;
        
		public string vBCFCPST = string.Empty;
        
		public string pFCPST = string.Empty;
        
		public string vFCPST = string.Empty;
        
		public string vICMSSTDeson = string.Empty;
        
		public string motDesICMSST = string.Empty;
    }

    /// <summary>
    /// Pairs each value with a Reten counterpart (adRemICMS/adRemICMSReten,
    /// vICMSMono/vICMSMonoReten, qBCMono/qBCMonoReten); each side is an independent string.
    /// </summary>
    [Serializable]
    public class NFeICMS15400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string adRemICMS = string.Empty;
        
		public string vICMSMono = string.Empty;
        
		public string adRemICMSReten = string.Empty;
        
		public string vICMSMonoReten = string.Empty;
        
		public string qBCMono = string.Empty;
        
		public string qBCMonoReten = string.Empty;
        
		public string pRedAdRem = string.Empty;
        
		public string motRedAdRem = string.Empty;
    }

    /// <summary>
    /// Adds pRedBC to the fields of NFeICMS00400VO; nothing applies it, so pRedBC "10.00" and vBC
    /// "90.00" are both stored just as set.
    /// </summary>
    [Serializable]
    public class NFeICMS20400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string modBC = string.Empty;
        
		public string pRedBC = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pICMS = string.Empty;
        
		public string vICMS = string.Empty;
        
		public string vBCFCP = string.Empty;
        
		public string pFCP = string.Empty;
        
		public string vFCP = string.Empty;
        
		public string vICMSDeson = string.Empty;
        
		public string motDesICMS = string.Empty;
        
		/// <summary>
		/// indDeduzDeson also appears in the 30, 40, 70, 90 and Part groups, each as its own
		/// separate field.
		/// </summary>
		public string indDeduzDeson = string.Empty;
    }

    /// <summary>
    /// Carries the ST set and the vICMSDeson, motDesICMS and indDeduzDeson fields but has no vBC,
    /// pICMS or vICMS.
    /// </summary>
    [Serializable]
    public class NFeICMS30400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string modBCST = string.Empty;
        
		public string pMVAST = string.Empty;
        
		public string pRedBCST = string.Empty;
        
		public string vBCST = string.Empty;
        
		public string pICMSST = string.Empty;
        
		public string vICMSST = string.Empty;
        
		public string vBCFCPST = string.Empty;
        
		public string pFCPST = string.Empty;
        
		public string vFCPST = string.Empty;
        
		public string vICMSDeson = string.Empty;
        
		public string motDesICMS = string.Empty;
        
		public string indDeduzDeson = string.Empty;
    }

    /// <summary>
    /// Besides orig and CST it holds only vICMSDeson, motDesICMS and indDeduzDeson.
    /// </summary>
    [Serializable]
    public class NFeICMS40400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string vICMSDeson = string.Empty;
        
		public string motDesICMS = string.Empty;

        public string indDeduzDeson = string.Empty;
    }

    /// <summary>
    /// vICMSOp, pDif, vICMSDif and vICMS are separate strings with no relation enforced; for
    /// vICMSOp "18.00" and pDif "50.00", vICMSDif and vICMS stay empty until the caller sets them.
    /// </summary>
    [Serializable]
    public class NFeICMS51400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string modBC = string.Empty;
        
		public string pRedBC = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pICMS = string.Empty;
        
		public string vICMSOp = string.Empty;
        
		public string pDif = string.Empty;
        
		public string vICMSDif = string.Empty;
        
		public string vICMS = string.Empty;
        
		public string vBCFCP = string.Empty;
        
		public string pFCP = string.Empty;
        
		public string vFCP = string.Empty;
        
		public string pFCPDif = string.Empty;
        
		public string vFCPDif = string.Empty;
        
		public string vFCPEfet = string.Empty;
        
		/// <summary>
		/// cBenefRBC appears only here and in NFeICMS90400VO.
		/// </summary>
		public string cBenefRBC = string.Empty;
    }

    /// <summary>
    /// The Mono, MonoOp, MonoDif and adRem fields are all independent text; none is derived from
    /// qBCMono or qBCMonoDif.
    /// </summary>
    [Serializable]
    public class NFeICMS53400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string qBCMono = string.Empty;
        
		public string adRemICMS = string.Empty;
        
		public string vICMSMonoOp = string.Empty;
        
		public string pDif = string.Empty;
        
		public string vICMSMonoDif = string.Empty;
        
		public string vICMSMono = string.Empty;
        
		public string qBCMonoDif = string.Empty;
        
		public string adRemICMSDif = string.Empty;
    }

    /// <summary>
    /// Holds the Ret fields and the Efet fields plus vICMSSubstituto; NFeICMSSN500400VO has these
    /// same field names in the same order, with CSOSN in place of CST.
    /// </summary>
    [Serializable]
    public class NFeICMS60400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string vBCSTRet = string.Empty;
        
		public string pST = string.Empty;
        
		public string vICMSSTRet = string.Empty;
        
		public string vBCFCPSTRet = string.Empty;
        
		public string pFCPSTRet = string.Empty;
        
		public string vFCPSTRet = string.Empty;
        
		public string pRedBCEfet = string.Empty;
        
		public string vBCEfet = string.Empty;
        
		public string pICMSEfet = string.Empty;
        
		public string vICMSEfet = string.Empty;
        
		public string vICMSSubstituto = string.Empty;
    }

    /// <summary>
    /// Holds only the Ret trio adRemICMSRet, vICMSMonoRet and qBCMonoRet besides orig and CST.
    /// </summary>
    [Serializable]
    public class NFeICMS61400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string adRemICMSRet = string.Empty;
        
		public string vICMSMonoRet = string.Empty;

        public string qBCMonoRet = string.Empty;
    }

    /// <summary>
    /// Carries both the pRedBC own-tax fields and the full ST set, with a separate Deson pair for
    /// each side plus indDeduzDeson.
    /// </summary>
    [Serializable]
    public class NFeICMS70400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string modBC = string.Empty;
        
		public string pRedBC = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pICMS = string.Empty;
        
		public string vICMS = string.Empty;
        
		public string vBCFCP = string.Empty;
        
		public string pFCP = string.Empty;
        
		public string vFCP = string.Empty;
        
		public string modBCST = string.Empty;
        
		public string pMVAST = string.Empty;
        
		public string pRedBCST = string.Empty;
        
		public string vBCST = string.Empty;
        
		public string pICMSST = string.Empty;
        
		public string vICMSST = string.Empty;
        
		public string vBCFCPST = string.Empty;
        
		public string pFCPST = string.Empty;
        
		public string vFCPST = string.Empty;
        
		public string vICMSDeson = string.Empty;
        
		public string motDesICMS = string.Empty;
        
		public string vICMSSTDeson = string.Empty;
        
		public string motDesICMSST = string.Empty;
        
		public string indDeduzDeson = string.Empty;
    }

    /// <summary>
    /// Gathers fields that other groups keep apart: the Deson fields, the own-tax and FCP fields,
    /// cBenefRBC, the Dif fields of NFeICMS51400VO and the ST set. XmlSerializer writes elements in
    /// declaration order, so here the Deson fields come out first, and moving a field changes the
    /// output order.
    /// </summary>
    [Serializable]
    public class NFeICMS90400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string vICMSDeson = string.Empty;
        
		public string motDesICMS = string.Empty;
        
		public string vICMSSTDeson = string.Empty;
        
		public string motDesICMSST = string.Empty;
        
		public string indDeduzDeson = string.Empty;
        
		public string modBC = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pRedBC = string.Empty;
        
		public string pICMS = string.Empty;
        
		public string vICMS = string.Empty;
        
		public string vBCFCP = string.Empty;
        
		public string pFCP = string.Empty;
        
		public string vFCP = string.Empty;
        
		public string cBenefRBC = string.Empty;
        
		public string vICMSOp = string.Empty;
        
		public string pDif = string.Empty;
        
		public string vICMSDif = string.Empty;
        
		public string pFCPDif = string.Empty;
        
		public string vFCPDif = string.Empty;
        
		public string vFCPEfet = string.Empty;
        
		public string modBCST = string.Empty;
        
		public string pMVAST = string.Empty;
        
		public string pRedBCST = string.Empty;
        
		public string vBCST = string.Empty;
        
		public string pICMSST = string.Empty;
        
		public string vICMSST = string.Empty;
        
		public string vBCFCPST = string.Empty;
        
		public string pFCPST = string.Empty;
        
		public string vFCPST = string.Empty;
    }

    /// <summary>
    /// Adds pBCOp and UFST to a rate-plus-ST set; UFST is free text, so no code is checked.
    /// </summary>
    [Serializable]
    public class NFeICMSPart400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string modBC = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pRedBC = string.Empty;
        
		public string pICMS = string.Empty;
        
		public string vICMS = string.Empty;
        
		public string modBCST = string.Empty;
        
		public string pMVAST = string.Empty;
        
		public string pRedBCST = string.Empty;
        
		public string vBCST = string.Empty;
        
		public string pICMSST = string.Empty;
        
		public string vICMSST = string.Empty;
        
		public string pBCOp = string.Empty;
        
		public string UFST = string.Empty;
        
		public string vBCFCPST = string.Empty;
        
		public string pFCPST = string.Empty;
        
		public string vFCPST = string.Empty;
        
		public string vICMSDeson = string.Empty;
        
		public string motDesICMS = string.Empty;
        
		public string indDeduzDeson = string.Empty;
    }

    /// <summary>
    /// Holds the Ret and Dest pairs of base and value next to the Efet fields and vICMSSubstituto;
    /// it carries CST, not CSOSN.
    /// </summary>
    [Serializable]
    public class NFeICMSST400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CST = string.Empty;
        
		public string vBCSTRet = string.Empty;
        
		public string vICMSSTRet = string.Empty;
        
		public string vBCSTDest = string.Empty;
        
		public string vICMSSTDest = string.Empty;
        
		public string vBCFCPSTRet = string.Empty;
        
		public string pFCPSTRet = string.Empty;
        
		public string vFCPSTRet = string.Empty;
        
		public string pST = string.Empty;
        
		public string vICMSSubstituto = string.Empty;
        
		public string pRedBCEfet = string.Empty;
        
		public string vBCEfet = string.Empty;
        
		public string pICMSEfet = string.Empty;
        
		public string vICMSEfet = string.Empty;
    }

    /// <summary>
    /// pCredSN and vCredICMSSN are independent strings; setting pCredSN to "2.50" leaves
    /// vCredICMSSN empty.
    /// </summary>
    [Serializable]
    public class NFeICMSSN101400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CSOSN = string.Empty;
        
		public string pCredSN = string.Empty;
        
		public string vCredICMSSN = string.Empty;
    }

    /// <summary>
    /// Only orig and CSOSN, both empty until set.
    /// </summary>
    [Serializable]
    public class NFeICMSSN102400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CSOSN = string.Empty;
    }

    /// <summary>
    /// The ST set of NFeICMS10400VO plus the pCredSN/vCredICMSSN pair of NFeICMSSN101400VO.
    /// </summary>
    [Serializable]
    public class NFeICMSSN201400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CSOSN = string.Empty;
        
		public string modBCST = string.Empty;
        
		public string pMVAST = string.Empty;
        
		public string pRedBCST = string.Empty;
        
		public string vBCST = string.Empty;
        
		public string pICMSST = string.Empty;
        
		public string vICMSST = string.Empty;
        
		public string vBCFCPST = string.Empty;
        
		public string pFCPST = string.Empty;
        
		public string vFCPST = string.Empty;
        
		public string pCredSN = string.Empty;
        
		public string vCredICMSSN = string.Empty;
    }

    /// <summary>
    /// The same fields as NFeICMSSN201400VO minus pCredSN and vCredICMSSN.
    /// </summary>
    [Serializable]
    public class NFeICMSSN202400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CSOSN = string.Empty;
        
		public string modBCST = string.Empty;
        
		public string pMVAST = string.Empty;
        
		public string pRedBCST = string.Empty;
        
		public string vBCST = string.Empty;
        
		public string pICMSST = string.Empty;
        
		public string vICMSST = string.Empty;
        
		public string vBCFCPST = string.Empty;
        
		public string pFCPST = string.Empty;

        public string vFCPST = string.Empty;
    }

    [Serializable]
    public class NFeICMSSN500400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CSOSN = string.Empty;
        
		public string vBCSTRet = string.Empty;
        
		public string pST = string.Empty;
        
		public string vICMSSTRet = string.Empty;
        
		public string vBCFCPSTRet = string.Empty;
        
		public string pFCPSTRet = string.Empty;
        
		public string vFCPSTRet = string.Empty;
        
		public string pRedBCEfet = string.Empty;
        
		public string vBCEfet = string.Empty;
        
		public string pICMSEfet = string.Empty;
        
		public string vICMSEfet = string.Empty;

        public string vICMSSubstituto = string.Empty;
    }

    /// <summary>
    /// Pairs the own-tax and ST sets with pCredSN and vCredICMSSN, keyed by CSOSN.
    /// </summary>
    [Serializable]
    public class NFeICMSSN900400VO : XmlDataBaseClass
    {
        public string orig = string.Empty;
        
		public string CSOSN = string.Empty;
        
		public string modBC = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pRedBC = string.Empty;
        
		public string pICMS = string.Empty;
        
		public string vICMS = string.Empty;
        
		public string modBCST = string.Empty;
        
		public string pMVAST = string.Empty;
        
		public string pRedBCST = string.Empty;
        
		public string vBCST = string.Empty;
        
		public string pICMSST = string.Empty;
        
		public string vICMSST = string.Empty;
        
		public string vBCFCPST = string.Empty;
        
		public string pFCPST = string.Empty;
        
		public string vFCPST = string.Empty;
        
		public string pCredSN = string.Empty;

        public string vCredICMSSN = string.Empty;
    }

    [Serializable]
    public class NFeICMSPrevistoPagtoAntecip400VO : XmlDataBaseClass
    {
        public string vICMSPrevisto = string.Empty;
    }

    /// <summary>
    /// IPITrib and IPINT start null, and nothing stops both being set. The code fields are text, so
    /// a value like "001" keeps its leading zeros.
    /// </summary>
    [Serializable]
    public class NFeIPI400VO : XmlDataBaseClass
    {
        public NFeIPITrib400VO IPITrib;

        public NFeIPINT400VO IPINT;
        
		public string clEnq = string.Empty;
        
		public string CNPJProd = string.Empty;
        
		public string cSelo = string.Empty;
        
		public string qSelo = string.Empty;

        public string cEnq = string.Empty;
    }

    /// <summary>
    /// Holds both the vBC/pIPI pair and the qUnid/vUnid pair; vIPI is not worked out from either,
    /// so vBC "200.00" with pIPI "10.00" still needs vIPI set, for example to "20.00".
    /// </summary>
    [Serializable]
    public class NFeIPITrib400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pIPI = string.Empty;
        
		public string qUnid = string.Empty;
        
		public string vUnid = string.Empty;

        public string vIPI = string.Empty;
    }

    [Serializable]
    public class NFeIPINT400VO : XmlDataBaseClass
    {
        /// <summary>
        /// The only field here is CST.
        /// </summary>
        public string CST = string.Empty;
    }

    /// <summary>
    /// vII and vIOF are separate strings; neither is computed from vBC or vDespAdu.
    /// </summary>
    [Serializable]
    public class NFeII400VO : XmlDataBaseClass
    {
        public string vBC = string.Empty;
        
		public string vDespAdu = string.Empty;
        
		public string vII = string.Empty;

        public string vIOF = string.Empty;
    }

    /// <summary>
    /// Every field is text, including cMunFG, cMun and cPais, so those codes keep any leading zeros
    /// and are not validated.
    /// </summary>
    [Serializable]
    public class NFeISSQN400VO : XmlDataBaseClass
    {
        public string vBC = string.Empty;
        
		public string vAliq = string.Empty;
        
		public string vISSQN = string.Empty;
        
		public string cMunFG = string.Empty;
        
		public string cListServ = string.Empty;

        public string vDeducao = string.Empty;
        
		public string vOutro = string.Empty;
        
		public string vDescIncond = string.Empty;
        
		public string vDescCond = string.Empty;
        
		public string vISSRet = string.Empty;
        
		public string indISS = string.Empty;
        
		public string cServico = string.Empty;
        
		public string cMun = string.Empty;
        
		public string cPais = string.Empty;
        
		public string nProcesso = string.Empty;
        
		public string indIncentivo = string.Empty;
    }
    
    /// <summary>
    /// Four subgroup references, all null at start; only those the caller assigns are carried.
    /// </summary>
    [Serializable]
    public class NFePis400VO : XmlDataBaseClass
    {
        public NFePisAliq400VO PISAliq;
        
		public NFePisQtde400VO PISQtde;
        
		public NFePisNT400VO PISNT;

        public NFePisOutr400VO PISOutr;
    }

    [Serializable]
    public class NFePisAliq400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pPIS = string.Empty;

        public string vPIS = string.Empty;
    }

    /// <summary>
    /// qBCProd times vAliqProd is not computed here: qBCProd "10.0000" with vAliqProd "0.5000"
    /// leaves vPIS empty until it is set, for example to "5.00".
    /// </summary>
    [Serializable]
    public class NFePisQtde400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        
		public string qBCProd = string.Empty;
        
		public string vAliqProd = string.Empty;

        public string vPIS = string.Empty;
    }

    [Serializable]
    public class NFePisNT400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
    }

    /// <summary>
    /// Has both the rate fields of PISAliq and the quantity fields of PISQtde, so either pair can
    /// be filled.
    /// </summary>
    [Serializable]
    public class NFePisOutr400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pPIS = string.Empty;
        
		public string qBCProd = string.Empty;
        
		public string vAliqProd = string.Empty;

        public string vPIS = string.Empty;
    }

    /// <summary>
    /// Sits directly under NFeImposto400VO as PISST rather than inside NFePis400VO; indSomaPISST is
    /// text like every other flag here.
    /// </summary>
    [Serializable]
    public class NFePISST400VO : XmlDataBaseClass
    {
        public string vBC = string.Empty;
        
		public string pPIS = string.Empty;
        
		public string qBCProd = string.Empty;
        
		public string vAliqProd = string.Empty;
        
		public string vPIS = string.Empty;

        public string indSomaPISST = string.Empty;
    }

    /// <summary>
    /// Mirrors the layout of NFePis400VO with COFINS subgroups; the two are separate types, so a
    /// change to one does not carry over to the other.
    /// </summary>
    [Serializable]
    public class NFeCofins400VO : XmlDataBaseClass
    {
        public NFeCofinsAliq400VO COFINSAliq;
        
		public NFeCofinsQtde400VO COFINSQtde;
        
		public NFeCofinsNT400VO COFINSNT;

        public NFeCofinsOutr400VO COFINSOutr;
    }

    [Serializable]
    public class NFeCofinsAliq400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pCOFINS = string.Empty;

        public string vCOFINS = string.Empty;
    }

    [Serializable]
    public class NFeCofinsQtde400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        
		public string qBCProd = string.Empty;
        
		public string vAliqProd = string.Empty;

        public string vCOFINS = string.Empty;
    }

    [Serializable]
    public class NFeCofinsNT400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
    }

    /// <summary>
    /// Like NFePisOutr400VO, it holds both the rate pair and the quantity pair.
    /// </summary>
    [Serializable]
    public class NFeCofinsOutr400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;
        
		public string vBC = string.Empty;
        
		public string pCOFINS = string.Empty;
        
		public string qBCProd = string.Empty;
        
		public string vAliqProd = string.Empty;

        public string vCOFINS = string.Empty;
    }

    /// <summary>
    /// Sits under NFeImposto400VO as COFINSST, apart from NFeCofins400VO; indSomaCOFINSST is stored
    /// as text.
    /// </summary>
    [Serializable]
    public class NFeCofinsST400VO : XmlDataBaseClass
    {
        public string vBC = string.Empty;
        
		public string pCOFINS = string.Empty;
        
		public string qBCProd = string.Empty;
        
		public string vAliqProd = string.Empty;
        
		public string vCOFINS = string.Empty;

        public string indSomaCOFINSST = string.Empty;
    }

    /// <summary>
    /// The percentages and values here are separate strings; pICMSInterPart is not used to split
    /// vICMSUFDest from vICMSUFRemet, so both are set by the caller.
    /// </summary>
    [Serializable]
    public class ICMSUFDest400VO : XmlDataBaseClass
    {
        public string vBCUFDest = string.Empty;
        
		public string vBCFCPUFDest = string.Empty;
        
		public string pFCPUFDest = string.Empty;
        
		public string pICMSUFDest = string.Empty;
        
		public string pICMSInter = string.Empty;
        
		public string pICMSInterPart = string.Empty;
        
		public string vFCPUFDest = string.Empty;
        
		public string vICMSUFDest = string.Empty;

        public string vICMSUFRemet = string.Empty;
    }

    /// <summary>
    /// Reached through NFeDet400VO.impostoDevol, which starts null, and its IPI member also starts
    /// null, so both levels must be assigned before vIPIDevol can be set.
    /// </summary>
    [Serializable]
    public class NFeImpostoDevol400VO : XmlDataBaseClass
    {
        public NFeImpostoDevolIPI400VO IPI;

        public string pDevol = string.Empty;
    }

    [Serializable]
    public class NFeImpostoDevolIPI400VO : XmlDataBaseClass
    {
        public string vIPIDevol = string.Empty;
    }

    [Serializable]
    public class NFeImpostoIS400VO : XmlDataBaseClass
    {
        public string CSTIS = string.Empty;

        public string cClassTribIS = string.Empty;

        public string vBCIS = string.Empty;

        public string pIS = string.Empty;

        /// <summary>
        /// An alias with no storage of its own: reading or writing pISEspec goes to adRemIS, so XML
        /// with &lt;pISEspec&gt;1.5&lt;/pISEspec&gt; leaves adRemIS holding "1.5".
        /// </summary>
        [XmlElement("pISEspec")]
        public string pISEspec { get { return adRemIS; } set { adRemIS = value; } }

        /// <summary>
        /// Assigning adRemIS also changes what pISEspec returns, and the reverse, since only this
        /// one value is stored.
        /// </summary>
        [XmlElement("adRemIS")]
        public string adRemIS = string.Empty;

        public string vIS = string.Empty;

        public string uTrib = string.Empty;

        public string qTrib = string.Empty;
    }

    /// <summary>
    /// Top of the IBSCBS tree: CST, cClassTrib and indDoacao are text, and each of the eight
    /// g-group references starts null and is set independently.
    /// </summary>
    [Serializable]
    public class NFeIBSCBS400VO : XmlDataBaseClass
    {
        public string CST = string.Empty;

        public string cClassTrib = string.Empty;
        
        public string indDoacao = string.Empty;

        public NFegIBSCBS400VO gIBSCBS;

        public NFegIBSCBSMono400VO gIBSCBSMono;

        public NFegTransfCred400VO gTransfCred;

        public NFegAjusteCompet400VO gAjusteCompet;

        public NFegTribSN400VO gTribSN;

        public NFegEstornoCred400VO gEstornoCred;

        public NFegCredPresOper400VO gCredPresOper;

        public NFegCredPresIBSZFM400VO gCredPresIBSZFM;
    }

    /// <summary>
    /// Nothing here adds vIBSUF and vIBSMun into vIBS; with "10.00" and "2.00" in those, vIBS stays
    /// empty until set.
    /// </summary>
    [Serializable]
    public class NFegIBSCBS400VO : XmlDataBaseClass
    {
        public string vBC = string.Empty;

        public string vIBS = string.Empty;

        public NFegIBSUF400VO gIBSUF;

        public NFegIBSMun400VO gIBSMun;

        public NFegCBS400VO gCBS;

        public NFegTribRegular400VO gTribRegular;

        public NFegTribCompraGov400VO gTribCompraGov;
    }

    [Serializable]
    public class NFegTransfCred400VO : XmlDataBaseClass
    {
        public string vIBS = string.Empty;

        public string vCBS = string.Empty;
    }

    /// <summary>
    /// Both subgroup references start null and are assigned separately.
    /// </summary>
    [Serializable]
    public class NFegTribSN400VO : XmlDataBaseClass
    {
        public NFegTribSNgIBSSN400VO gIBSSN;
        public NFegTribSNgCBSSN400VO gCBSSN;
    }

    [Serializable]
    public class NFegTribSNgIBSSN400VO : XmlDataBaseClass
    {
        public string pIBSSN = string.Empty;

        public string vIBSSN = string.Empty;
    }

    [Serializable]
    public class NFegTribSNgCBSSN400VO : XmlDataBaseClass
    {
        public string pCBSSN = string.Empty;

        public string vCBSSN = string.Empty;
    }

    [Serializable]
    public class NFegEstornoCred400VO : XmlDataBaseClass
    {
        public string vIBSEstCred = string.Empty;

        public string vCBSEstCred = string.Empty;
    }

    /// <summary>
    /// gIBSCredPres and gCBSCredPres have the same field names but are distinct types, so an
    /// instance of one cannot go into the other's member.
    /// </summary>
    [Serializable]
    public class NFegCredPresOper400VO : XmlDataBaseClass
    {
        public NFegIBSCredPres400VO gIBSCredPres;
        public NFegCBSCredPres400VO gCBSCredPres;

        public string vBCCredPres = string.Empty;

        public string cCredPres = string.Empty;
    }

    /// <summary>
    /// competApur is text, so no date or period format is checked, here or in
    /// NFegCredPresIBSZFM400VO.
    /// </summary>
    [Serializable]
    public class NFegAjusteCompet400VO : XmlDataBaseClass
    {
        public string competApur = string.Empty;

        public string vIBS = string.Empty;

        public string vCBS = string.Empty;
    }

    [Serializable]
    public class NFegCredPresIBSZFM400VO : XmlDataBaseClass
    {
        public string competApur = string.Empty;

        public string tpCredPresIBSZFM = string.Empty;

        public string vCredPresIBSZFM = string.Empty;
    }

    /// <summary>
    /// This class and NFegIBSMun400VO use the same NFegDif400VO, NFegDevTrib400VO and NFegRed400VO
    /// types, so one instance can be referenced by both; editing it then changes what both show.
    /// </summary>
    [Serializable]
    public class NFegIBSUF400VO : XmlDataBaseClass
    {
        public NFegDif400VO gDif;
        public NFegDevTrib400VO gDevTrib;
        public NFegRed400VO gRed;

        public string pIBSUF = string.Empty;
        public string vIBSUF = string.Empty;
    }

    [Serializable]
    public class NFegIBSMun400VO : XmlDataBaseClass
    {
        public NFegDif400VO gDif;
        public NFegDevTrib400VO gDevTrib;
        public NFegRed400VO gRed;

        public string pIBSMun = string.Empty;
        public string vIBSMun = string.Empty;
    }

    /// <summary>
    /// gDif uses NFegCBSgDif400VO, which has the same fields as NFegDif400VO but is not
    /// interchangeable with it; gALCZFMCBS exists only in this class.
    /// </summary>
    [Serializable]
    public class NFegCBS400VO : XmlDataBaseClass
    {
        public NFegCBSgDif400VO gDif;
        public NFegDevTrib400VO gDevTrib;
        public NFegRed400VO gRed;
        public NFegALCZFMCBS400VO gALCZFMCBS;

        public string pCBS = string.Empty;
        public string vCBS = string.Empty;
    }

    [Serializable]
    public class NFegDif400VO : XmlDataBaseClass
    {
        public string pDif = string.Empty;

        public string vDif = string.Empty;
    }

    [Serializable]
    public class NFegCBSgDif400VO : XmlDataBaseClass
    {
        public string pDif = string.Empty;

        public string vDif = string.Empty;
    }

    [Serializable]
    public class NFegDevTrib400VO : XmlDataBaseClass
    {
        public string vDevTrib = string.Empty;

        public string pDevTrib = string.Empty;
    }

    /// <summary>
    /// pRedAliq and pAliqEfet are stored independently; setting pRedAliq to "40.00" leaves
    /// pAliqEfet unchanged.
    /// </summary>
    [Serializable]
    public class NFegRed400VO : XmlDataBaseClass
    {
        public string pRedAliq = string.Empty;

        public string pAliqEfet = string.Empty;
    }

    [Serializable]
    public class NFegALCZFMCBS400VO : XmlDataBaseClass
    {
        public string tpALCZFMCBS = string.Empty;

        public string nProcSuframa = string.Empty;

        public string pAliqEfetRegCBS = string.Empty;

        public string vTribRegCBS = string.Empty;
    }

    /// <summary>
    /// Each pAliqEfetReg value sits beside its vTribReg value, and neither is computed from the
    /// other.
    /// </summary>
    [Serializable]
    public class NFegTribRegular400VO : XmlDataBaseClass
    {
        public string CSTReg = string.Empty;

        public string cClassTribReg = string.Empty;

        public string pAliqEfetRegIBSUF = string.Empty;

        public string vTribRegIBSUF = string.Empty;

        public string pAliqEfetRegIBSMun = string.Empty;

        public string vTribRegIBSMun = string.Empty;

        public string pAliqEfetRegCBS = string.Empty;

        public string vTribRegCBS = string.Empty;
    }

    [Serializable]
    public class NFegIBSCredPres400VO : XmlDataBaseClass
    {
        public string pCredPres = string.Empty;

        public string vCredPres = string.Empty;

        public string vCredPresCondSus = string.Empty;
    }

    [Serializable]
    public class NFegCBSCredPres400VO : XmlDataBaseClass
    {
        public string pCredPres = string.Empty;

        public string vCredPres = string.Empty;

        public string vCredPresCondSus = string.Empty;
    }

    /// <summary>
    /// Three rate/value pairs, one each for IBSUF, IBSMun and CBS, stored as separate strings.
    /// </summary>
    [Serializable]
    public class NFegTribCompraGov400VO : XmlDataBaseClass
    {
        public string pAliqIBSUF = string.Empty;

        public string vTribIBSUF = string.Empty;

        public string pAliqIBSMun = string.Empty;

        public string vTribIBSMun = string.Empty;

        public string pAliqCBS = string.Empty;

        public string vTribCBS = string.Empty;
    }

    /// <summary>
    /// Eight subgroup references, all null at start, plus two totals that nothing here adds up from
    /// them.
    /// </summary>
    [Serializable]
    public class NFegIBSCBSMono400VO : XmlDataBaseClass
    {
        public NFegMonoPadrao400VO gMonoPadrao;
        public NFegMonoReten400VO gMonoReten;
        public NFegMonoRet400VO gMonoRet;
        public NFegMonoDif400VO gMonoDif;
        public NFegIBSMonoAdRem400VO gIBSMonoAdRem;
        public NFegIBSMonoAdValorem400VO gIBSMonoAdValorem;
        public NFegCBSMonoAdRem400VO gCBSMonoAdRem;
        public NFegCBSMonoAdValorem400VO gCBSMonoAdValorem;

        public string vTotIBSMonoItem = string.Empty;

        public string vTotCBSMonoItem = string.Empty;
    }
}
