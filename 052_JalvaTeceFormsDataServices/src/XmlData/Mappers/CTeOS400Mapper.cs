/*
 * Builds static lookup tables for the CTeOS400 document objects: XML element paths to flat field
 * names, code values to display labels, field names to mask types, and repeating element names to
 * the value-object types of their items. The static constructor fills each table once, before any
 * member of the class is first read, and the properties hand the same dictionary instances to
 * every caller. "Original" tables target DOCORIG_* names, "Global" tables target the rest.
 * Code-table keys reuse the target names that the attribute tables produce, so both must be edited
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeOS400;
namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
	/// <summary>
	/// Holds only shared static state, so a replaced table through any setter is seen by every user
	/// of the class in the process.
	/// </summary>
	public class CTeOS400Mapper
	{
		/// <summary>
		/// Keyed by bare leaf element names with no parent prefix, so an entry such as dEmi applies
		/// under any parent that has that child.
		/// </summary>
		private static IDictionary<String, MaskTypeEnum> _maskedFields;
		/// <summary>
		/// Maps a repeating element name to the item type used for it.
		/// </summary>
		private static IDictionary<String, Type> _originalArrayListTypes;
		/// <summary>
		/// Maps "parent.child" source paths to DOCORIG_* target names; several paths may share one
		/// target.
		/// </summary>
		private static IDictionary<String, String> _originalAttributes;
		/// <summary>
		/// Maps a qualified field key to a table of raw code string to label text.
		/// </summary>
		private static IDictionary<String, Hashtable> _originalCodeFields;
		private static IDictionary<String, Type> _globalArrayListTypes;
		private static IDictionary<String, String> _globalAttributes;
		private static IDictionary<String, Hashtable> _globalCodeFields;
		/// <summary>
		/// Each setter swaps the whole dictionary rather than merging into it, and nothing stops a
		/// null from being stored here.
		/// </summary>
		public static IDictionary<String, MaskTypeEnum> MaskedFields { get { return _maskedFields; } set { _maskedFields = value; } }
		public static IDictionary<String, Type> OriginalArrayListTypes { get { return _originalArrayListTypes; } set { _originalArrayListTypes = value; } }
		public static IDictionary<String, String> OriginalAttributes { get { return _originalAttributes; } set { _originalAttributes = value; } }
		public static IDictionary<String, Hashtable> OriginalCodeFields { get { return _originalCodeFields; } set { _originalCodeFields = value; } }
		public static IDictionary<String, Type> GlobalArrayListTypes { get { return _globalArrayListTypes; } set { _globalArrayListTypes = value; } }
		public static IDictionary<String, String> GlobalAttributes { get { return _globalAttributes; } set { _globalAttributes = value; } }
		public static IDictionary<String, Hashtable> GlobalCodeFields { get { return _globalCodeFields; } set { _globalCodeFields = value; } }
		/// <summary>
		/// Each loader builds and assigns a new dictionary and reads no other table, so the order
		/// of these calls carries no dependency. Any exception thrown here, such as a duplicate key
		/// passed to Add, turns into a TypeInitializationException, and the class stays unusable
		/// for the life of the process.
		/// </summary>
		static CTeOS400Mapper()
		{
			LoadMaskedFields();
			LoadOriginalCodeFields();
			LoadOriginalAttributes();
			LoadOriginalArrayListTypes();
			LoadGlobalCodeFields();
			LoadGlobalAttributes();
			LoadGlobalArrayListTypes();
		}
		private static void LoadMaskedFields()
		{
			// Lookups use the default case-sensitive string comparer, so "CNPJ" here does not
			// match a lower-case "cnpj" field name.
			_maskedFields = new Dictionary<String, MaskTypeEnum>() { 
				{ "CNPJ", MaskTypeEnum.CNPJ }, 
				{ "CPF", MaskTypeEnum.CPF }, 
				{ "dhEmi", MaskTypeEnum.DateTime }, 
				{ "dProg", MaskTypeEnum.Date }, 
				{ "dPrev", MaskTypeEnum.Date }, 
				{ "CEP", MaskTypeEnum.CEP }, 
				{ "dVig", MaskTypeEnum.Date }, 
				{ "dEmi", MaskTypeEnum.DateTime }
			};
		}
		/// <summary>
		/// Keys here are prefixed with the parent element ("idDocAntPap.", "infOutros.", "infNF."),
		/// so one target like DOCORIG_TPDOC can carry different code tables depending on where it
		/// came from.
		/// </summary>
		private static void LoadOriginalCodeFields()
		{
			_originalCodeFields = new Dictionary<String, Hashtable>();
			// Hashtable keys are the exact code strings with leading zeros, so a lookup with "7"
			// or the integer 7 finds nothing where "07" is stored.
			Hashtable codeFields = new Hashtable();
			codeFields.Add("07", "ATRE");
			codeFields.Add("08", "DTA");
			codeFields.Add("09", "CAI");
			codeFields.Add("10", "CPI");
			codeFields.Add("11", "CA");
			codeFields.Add("12", "TIF");
			codeFields.Add("13", "BL");
			_originalCodeFields.Add("idDocAntPap.DOCORIG_TPDOC", codeFields);
			// A fresh Hashtable is needed for each field; reusing the previous instance would make
			// both keys share and mix one table.
			codeFields = new Hashtable();
			codeFields.Add("00", "Declaração");
			codeFields.Add("10", "Dutoviário");
			codeFields.Add("59", "CF-e SAT");
			codeFields.Add("65", "NFC-e");
			codeFields.Add("99", "Outros");
			// Code "10" stands for a different label here than in the idDocAntPap table above,
			// which works only because the two tables sit under different keys.
			_originalCodeFields.Add("infOutros.DOCORIG_TPDOC", codeFields);
			codeFields = new Hashtable();
			codeFields.Add("01", "NF Modelo 01/1A e Avulsa");
			codeFields.Add("04", "NF de Produtor");
			_originalCodeFields.Add("infNF.DOCORIG_MOD", codeFields);
		}
		/// <summary>
		/// Each key is a "parent.child" path and each value a DOCORIG_* target. Keys must be unique
		/// because Add throws on a repeat, but values may repeat.
		/// </summary>
		private static void LoadOriginalAttributes()
		{
			_originalAttributes = new Dictionary<String, String>();
			_originalAttributes.Add("infNF.nRoma", "DOCORIG_NROMA");
			_originalAttributes.Add("infNF.nPed", "DOCORIG_NPED");
			_originalAttributes.Add("infNF.serie", "DOCORIG_SERIE");
			_originalAttributes.Add("infNF.nDoc", "DOCORIG_NDOC");
			_originalAttributes.Add("infNF.dEmi", "DOCORIG_DEMI");
			_originalAttributes.Add("infNF.vBC", "DOCORIG_VBC");
			_originalAttributes.Add("infNF.vICMS", "DOCORIG_VICMS");
			_originalAttributes.Add("infNF.vBCST", "DOCORIG_VBCST");
			_originalAttributes.Add("infNF.vST", "DOCORIG_VST");
			_originalAttributes.Add("infNF.vProd", "DOCORIG_VPROD");
			_originalAttributes.Add("infNF.vNF", "DOCORIG_VNF");
			_originalAttributes.Add("infNF.nCFOP", "DOCORIG_NCFOP");
			_originalAttributes.Add("infNF.nPeso", "DOCORIG_NPESO");
			_originalAttributes.Add("infNF.PIN", "DOCORIG_PIN");
			// The target DOCORIG_TPDOC is also the suffix of the prefixed keys in the original
			// code tables.
			_originalAttributes.Add("infNF.tpDoc", "DOCORIG_TPDOC");
			// Keys are case-sensitive, so this lower-case "cnpj" path is a separate key from any
			// "CNPJ" path.
			_originalAttributes.Add("infNF.cnpj", "DOCORIG_CPFCNPJ");
			_originalAttributes.Add("infNF.mod", "DOCORIG_MOD");
			// Both CNPJ and CPF of locRet land on the same DOCORIG_CPFCNPJ target, so whichever of
			// the two the source holds fills that one field.
			_originalAttributes.Add("locRet.CNPJ", "DOCORIG_CPFCNPJ");
			_originalAttributes.Add("locRet.CPF", "DOCORIG_CPFCNPJ");
			_originalAttributes.Add("locRet.xNome", "DOCORIG_XNOME");
			_originalAttributes.Add("locRet.xLgr", "DOCORIG_XLGR");
			_originalAttributes.Add("locRet.nro", "DOCORIG_NRO");
			_originalAttributes.Add("locRet.xCpl", "DOCORIG_XCPL");
			_originalAttributes.Add("locRet.xBairro", "DOCORIG_XBAIRRO");
			_originalAttributes.Add("locRet.cMun", "DOCORIG_CMUN");
			_originalAttributes.Add("locRet.xMun", "DOCORIG_XMUN");
			_originalAttributes.Add("locRet.UF", "DOCORIG_UF");
			// infDocRef reuses the targets of infNF for number, series and issue date, so a
			// referenced document of either kind fills the same DOCORIG_* fields.
			_originalAttributes.Add("infDocRef.nDoc", "DOCORIG_NDOC");
			_originalAttributes.Add("infDocRef.serie", "DOCORIG_SERIE");
			_originalAttributes.Add("infDocRef.subserie", "DOCORIG_SUBSERIE");
			_originalAttributes.Add("infDocRef.dEmi", "DOCORIG_DEMI");
			_originalAttributes.Add("infDocRef.vDoc", "DOCORIG_VDOC");
		}
		/// <summary>
		/// Left as an empty dictionary rather than null, so lookups on it simply miss.
		/// </summary>
		private static void LoadOriginalArrayListTypes()
		{
			_originalArrayListTypes = new Dictionary<String, Type>();
		}
		/// <summary>
		/// Keys here are the bare target names produced by the global attribute table (for example
		/// ide.tpCTe gives IDE_TPCTE), with no parent prefix.
		/// </summary>
		private static void LoadGlobalCodeFields()
		{
			_globalCodeFields = new Dictionary<String, Hashtable>();
			Hashtable codeFields = new Hashtable();
			codeFields.Add("01", "Rodoviário");
			// Holds only the single code "01"; any other modal code has no label in this table.
			_globalCodeFields.Add("IDE_MODAL", codeFields);
			codeFields = new Hashtable();
			codeFields.Add("0", "Normal");
			codeFields.Add("1", "Complemento");
			codeFields.Add("2", "Anulador");
			codeFields.Add("3", "Substituição");
			_globalCodeFields.Add("IDE_TPCTE", codeFields);
			codeFields = new Hashtable();
			codeFields.Add("0", "Normal");
			codeFields.Add("1", "Subcontratação");
			codeFields.Add("2", "Redespacho");
			codeFields.Add("3", "Redespacho intermediário");
			codeFields.Add("4", "Serviço Vinculado a Multimodal");
			codeFields.Add("6", "Transporte de Pessoas");
			codeFields.Add("7", "Transporte de Valores");
			codeFields.Add("8", "Excesso de Bagagem");
			_globalCodeFields.Add("IDE_TPSERV", codeFields);
			codeFields = new Hashtable();
			codeFields.Add("0", "Pago");
			codeFields.Add("1", "A Pagar");
			codeFields.Add("2", "Outros");
			_globalCodeFields.Add("IDE_FORPAG", codeFields);
			codeFields = new Hashtable();
			codeFields.Add("0", "Remetente");
			codeFields.Add("1", "Expedidor");
			codeFields.Add("2", "Recebedor");
			codeFields.Add("3", "Destinatário");
			codeFields.Add("4", "Emitente");
			codeFields.Add("5", "Tomador");
			_globalCodeFields.Add("INFCTENORM_SEG_RESPSEG", codeFields);
			codeFields = new Hashtable();
			// CST codes are two-character strings such as "00" and "90", so a value stored as "0"
			// does not match.
			codeFields.Add("00", "Tributação normal ICMS");
			codeFields.Add("20", "Tributação com BC reduzida do ICMS");
			codeFields.Add("40", "ICMS isenção");
			codeFields.Add("41", "ICMS não tributada");
			codeFields.Add("51", "ICMS diferido");
			codeFields.Add("60", "ICMS cobrado anteriormente por substituição tributária");
			codeFields.Add("90", "ICMS outros");
			_globalCodeFields.Add("IMP_ICMS_ICMS_CST", codeFields);
			codeFields = new Hashtable();
			codeFields.Add("1", "Sim");
			// Holds only code "1"; any other value of this flag has no entry.
			_globalCodeFields.Add("IMP_ICMS_ICMS_INDSN", codeFields);
			codeFields = new Hashtable();
			codeFields.Add("P", "Próprio");
			codeFields.Add("T", "Terceiro");
			_globalCodeFields.Add("INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_TPPROP", codeFields);
			codeFields = new Hashtable();
			codeFields.Add("00", "Declaração");
			codeFields.Add("99", "Outros");
			// Uses the indexer instead of Add, so an entry already under this key would be
			// overwritten rather than raise an exception. This global table holds only "00" and
			// "99", unlike the prefixed original tables.
			_globalCodeFields["DOCORIG_TPDOC"] = codeFields;
		}
		/// <summary>
		/// Keys are "parent.child" element paths, values the flat target names. Many keys share a
		/// target, and Add throws on a repeated key, which would fail the static constructor.
		/// </summary>
		private static void LoadGlobalAttributes()
		{
			_globalAttributes = new Dictionary<String, String>();
			_globalAttributes.Add("emit.CNPJ", "EMIT_CNPJ");
			_globalAttributes.Add("emit.IE", "EMIT_IE");
			_globalAttributes.Add("emit.IEST", "EMIT_IEST");
			_globalAttributes.Add("emit.xNome", "EMIT_XNOME");
			_globalAttributes.Add("emit.xFant", "EMIT_XFANT");
			_globalAttributes.Add("enderEmit.xLgr", "EMIT_ENDEREMIT_XLGR");
			_globalAttributes.Add("enderEmit.nro", "EMIT_ENDEREMIT_NRO");
			_globalAttributes.Add("enderEmit.xCpl", "EMIT_ENDEREMIT_XCPL");
			_globalAttributes.Add("enderEmit.xBairro", "EMIT_ENDEREMIT_XBAIRRO");
			_globalAttributes.Add("enderEmit.cMun", "EMIT_ENDEREMIT_CMUN");
			_globalAttributes.Add("enderEmit.xMun", "EMIT_ENDEREMIT_XMUN");
			_globalAttributes.Add("enderEmit.CEP", "EMIT_ENDEREMIT_CEP");
			_globalAttributes.Add("enderEmit.UF", "EMIT_ENDEREMIT_UF");
			_globalAttributes.Add("enderEmit.fone", "EMIT_ENDEREMIT_FONE");
			_globalAttributes.Add("enderEmit.endereco", "EMIT_ENDEREMIT_ENDERECO");
			_globalAttributes.Add("enderEmit.enderecoLogradouro", "EMIT_ENDEREMIT_LOGRADOURO");
			// The target name carries a ".0" suffix, unlike its neighbours; it is kept exactly as
			// written because callers match on the whole string.
			_globalAttributes.Add("infCteComp.chCTe", "INFCTECOMP_CHAVE.0");
			_globalAttributes.Add("ide.cUF", "IDE_CUF");
			_globalAttributes.Add("ide.cCT", "IDE_CCT");
			_globalAttributes.Add("ide.CFOP", "IDE_CFOP");
			_globalAttributes.Add("ide.natOp", "IDE_NATOP");
			_globalAttributes.Add("ide.mod", "IDE_MOD");
			_globalAttributes.Add("ide.serie", "IDE_SERIE");
			_globalAttributes.Add("ide.nCT", "IDE_NCT");
			_globalAttributes.Add("ide.dhEmi", "IDE_DHEMI");
			_globalAttributes.Add("ide.tpImp", "IDE_TPIMP");
			_globalAttributes.Add("ide.tpEmis", "IDE_TPEMIS");
			_globalAttributes.Add("ide.cDV", "IDE_CDV");
			_globalAttributes.Add("ide.tpAmb", "IDE_TPAMB");
			_globalAttributes.Add("ide.tpCTe", "IDE_TPCTE");
			_globalAttributes.Add("ide.procEmi", "IDE_PROCEMI");
			_globalAttributes.Add("ide.verProc", "IDE_VERPROC");
			_globalAttributes.Add("ide.cMunEnv", "IDE_CMUNENV");
			_globalAttributes.Add("ide.xMunEnv", "IDE_XMUNENV");
			_globalAttributes.Add("ide.UFEnv", "IDE_UFENV");
			// IDE_MODAL, IDE_TPCTE and IDE_TPSERV are also keys in the global code tables, which
			// is how their raw codes get labels.
			_globalAttributes.Add("ide.modal", "IDE_MODAL");
			_globalAttributes.Add("ide.tpServ", "IDE_TPSERV");
			_globalAttributes.Add("ide.cMunIni", "IDE_CMUNINI");
			// The municipality names of start and end are routed to IDE_ORIGEM and IDE_DESTINO
			// rather than to names that follow the IDE_X* pattern.
			_globalAttributes.Add("ide.xMunIni", "IDE_ORIGEM");
			_globalAttributes.Add("ide.UFIni", "IDE_UFINI");
			_globalAttributes.Add("ide.cMunFim", "IDE_CMUNFIM");
			_globalAttributes.Add("ide.xMunFim", "IDE_DESTINO");
			_globalAttributes.Add("ide.UFFim", "IDE_UFFIM");
			_globalAttributes.Add("ide.indIEToma", "IDE_INDIETOMA");
			// This target does not follow the prefixed upper-case style of the others, and
			// infPercurso is also listed as a repeating element in the array-list types.
			_globalAttributes.Add("ide.infPercurso", "UFPer");
			// Protocol, reprint message and contingency values are read from ide paths, though two
			// of them target PROTCTE_* and MSG_* names.
			_globalAttributes.Add("ide.nProt", "PROTCTE_INFPROT_NPROT");
			_globalAttributes.Add("ide.nProtCold", "PROTCTE_INFPROT_NPROTCOLD");
			_globalAttributes.Add("ide.msgRePrint", "MSG_REPRINT");
			_globalAttributes.Add("ide.dhCont", "IDE_DHCONT");
			_globalAttributes.Add("ide.xJust", "IDE_XJUST");
			_globalAttributes.Add("compl.xCaracAd", "COMPL_XCARACAD");
			_globalAttributes.Add("compl.xCaracSer", "COMPL_XCARACSER");
			_globalAttributes.Add("compl.xEmi", "COMPL_XEMI");
			_globalAttributes.Add("compl.xObs", "COMPL_XOBS");
			_globalAttributes.Add("ObsCont.xTexto", "COMPL_OBSCONT_XTEXTO");
			_globalAttributes.Add("ObsFisco.xTexto", "COMPL_OBSFISCO_XTEXTO");
			_globalAttributes.Add("toma.CNPJ", "TOMADOR_CNPJ");
			_globalAttributes.Add("toma.CPF", "TOMADOR_CPF");
			_globalAttributes.Add("toma.IE", "TOMADOR_IE");
			_globalAttributes.Add("toma.xNome", "TOMADOR_XNOME");
			_globalAttributes.Add("toma.xFant", "TOMADOR_XFANT");
			_globalAttributes.Add("toma.fone", "TOMADOR_FONE");
			_globalAttributes.Add("toma.email", "TOMADOR_EMAIL");
			_globalAttributes.Add("enderToma.xLgr", "TOMADOR_ENDERTOMA_XLGR");
			_globalAttributes.Add("enderToma.nro", "TOMADOR_ENDERTOMA_NRO");
			_globalAttributes.Add("enderToma.xCpl", "TOMADOR_ENDERTOMA_XCPL");
			_globalAttributes.Add("enderToma.xBairro", "TOMADOR_ENDERTOMA_XBAIRRO");
			_globalAttributes.Add("enderToma.cMun", "TOMADOR_ENDERTOMA_CMUN");
			_globalAttributes.Add("enderToma.xMun", "TOMADOR_ENDERTOMA_XMUN");
			_globalAttributes.Add("enderToma.CEP", "TOMADOR_ENDERTOMA_CEP");
			_globalAttributes.Add("enderToma.UF", "TOMADOR_ENDERTOMA_UF");
			_globalAttributes.Add("enderToma.cPais", "TOMADOR_ENDERTOMA_CPAIS");
			_globalAttributes.Add("enderToma.xPais", "TOMADOR_ENDERTOMA_XPAIS");
			_globalAttributes.Add("enderToma.endereco", "TOMADOR_ENDERTOMA");
			_globalAttributes.Add("enderToma.enderecoLogradouro", "TOMADOR_ENDERTOMA_LOGRADOURO");
			_globalAttributes.Add("vPrest.vTPrest", "VPREST_VTPREST");
			_globalAttributes.Add("vPrest.vRec", "VPREST_VREC");
			_globalAttributes.Add("Comp.xNome", "VPREST_COMP_XNOME");
			_globalAttributes.Add("Comp.vComp", "VPREST_COMP_VCOMP");
			// Every ICMS group variant (00, 20, 45, 90, OutraUF, SN) writes its CST into the one
			// IMP_ICMS_ICMS_CST field, so whichever group the document holds fills the same
			// target, and that field then takes its labels from the CST code table.
			_globalAttributes.Add("ICMS00.CST", "IMP_ICMS_ICMS_CST");
			_globalAttributes.Add("ICMS00.vBC", "IMP_ICMS_ICMS_VBC");
			_globalAttributes.Add("ICMS00.pICMS", "IMP_ICMS_ICMS_PICMS");
			_globalAttributes.Add("ICMS00.vICMS", "IMP_ICMS_ICMS_VICMS");
			_globalAttributes.Add("ICMS20.CST", "IMP_ICMS_ICMS_CST");
			_globalAttributes.Add("ICMS20.vICMSDeson", "IMP_ICMS_ICMS_VICMSDESON");
			_globalAttributes.Add("ICMS20.cBenef", "IMP_ICMS_ICMS_CBENEF");
			_globalAttributes.Add("ICMS45.CST", "IMP_ICMS_ICMS_CST");
			_globalAttributes.Add("ICMS45.vICMSDeson", "IMP_ICMS_ICMS_VICMSDESON");
			_globalAttributes.Add("ICMS45.cBenef", "IMP_ICMS_ICMS_CBENEF");
			_globalAttributes.Add("ICMS90.CST", "IMP_ICMS_ICMS_CST");
			_globalAttributes.Add("ICMS90.pRedBC", "IMP_ICMS_ICMS_PREDBC");
			_globalAttributes.Add("ICMS90.vBC", "IMP_ICMS_ICMS_VBC");
			_globalAttributes.Add("ICMS90.pICMS", "IMP_ICMS_ICMS_PICMS");
			_globalAttributes.Add("ICMS90.vICMS", "IMP_ICMS_ICMS_VICMS");
			_globalAttributes.Add("ICMS90.vCred", "IMP_ICMS_ICMS_VCRED");
			_globalAttributes.Add("ICMS90.vICMSDeson", "IMP_ICMS_ICMS_VICMSDESON");
			_globalAttributes.Add("ICMS90.cBenef", "IMP_ICMS_ICMS_CBENEF");
			_globalAttributes.Add("ICMSOutraUF.CST", "IMP_ICMS_ICMS_CST");
			// The OutraUF fields drop their suffix on the target side, landing in the same base,
			// rate and value fields as ICMS90.
			_globalAttributes.Add("ICMSOutraUF.pRedBCOutraUF", "IMP_ICMS_ICMS_PREDBC");
			_globalAttributes.Add("ICMSOutraUF.vBCOutraUF", "IMP_ICMS_ICMS_VBC");
			_globalAttributes.Add("ICMSOutraUF.pICMSOutraUF", "IMP_ICMS_ICMS_PICMS");
			_globalAttributes.Add("ICMSOutraUF.vICMSOutraUF", "IMP_ICMS_ICMS_VICMS");
			_globalAttributes.Add("ICMSOutraUF.vICMSDeson", "IMP_ICMS_ICMS_VICMSDESON");
			_globalAttributes.Add("ICMSOutraUF.cBenef", "IMP_ICMS_ICMS_CBENEF");
			_globalAttributes.Add("ICMSSN.CST", "IMP_ICMS_ICMS_CST");
			// This target is also a code-table key, and its table holds only code "1".
			_globalAttributes.Add("ICMSSN.indSN", "IMP_ICMS_ICMS_INDSN");
			_globalAttributes.Add("imp.vTotTrib", "IMP_VTOTTRIB");
			_globalAttributes.Add("imp.infAdFisco", "IMP_INFADFISCO");
			_globalAttributes.Add("imp.vTotDFe", "IMP_VTOTDFE");
			_globalAttributes.Add("infTribFed.vPIS", "IMP_INFTRIBFED_VPIS");
			_globalAttributes.Add("infTribFed.vCOFINS", "IMP_INFTRIBFED_VCOFINS");
			_globalAttributes.Add("infTribFed.vIR", "IMP_INFTRIBFED_VIR");
			_globalAttributes.Add("infTribFed.vINSS", "IMP_INFTRIBFED_VINSS");
			_globalAttributes.Add("infTribFed.vCSLL", "IMP_INFTRIBFED_VCSLL");
			_globalAttributes.Add("infServico.xDescServ", "INFCTENORM_INFSERVICO_XDESCSERV");
			_globalAttributes.Add("infQ.qCarga", "INFCTENORM_INFSERVICO_INFQ_QCARGA");
			// Maps onto a code-table key, so the numeric party code gets one of the six labels
			// loaded in LoadGlobalCodeFields.
			_globalAttributes.Add("seg.respSeg", "INFCTENORM_SEG_RESPSEG");
			_globalAttributes.Add("seg.xSeg", "INFCTENORM_SEG_XSEG");
			_globalAttributes.Add("seg.nApol", "INFCTENORM_SEG_NAPOL");
			_globalAttributes.Add("infCteSub.chCte", "INFCTENORM_INFCTESUB_CHCTE");
			_globalAttributes.Add("infCteSub.refCteAnu", "INFCTENORM_INFCTESUB_REFCTEANU");
			_globalAttributes.Add("infCteSub.tomaICMS", "INFCTENORM_INFCTESUB_TOMAICMS");
			_globalAttributes.Add("rodoOS.TAF", "INFCTENORM_INFMODAL_RODOOS_TAF");
			_globalAttributes.Add("rodoOS.NroRegEstadual", "INFCTENORM_INFMODAL_RODOOS_NROREGESTADUAL");
			_globalAttributes.Add("veic.placa", "INFCTENORM_INFMODAL_RODOOS_VEIC_PLACA");
			_globalAttributes.Add("veic.RENAVAM", "INFCTENORM_INFMODAL_RODOOS_VEIC_RENAVAM");
			// This target string contains a dot before UF, unlike the underscore used in the
			// sibling vehicle targets; it must be matched exactly as written.
			_globalAttributes.Add("veic.UF", "INFCTENORM_INFMODAL_RODOOS_VEIC.UF");
			_globalAttributes.Add("prop.CPF", "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_CPF");
			_globalAttributes.Add("prop.CNPJ", "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_CNPJ");
			_globalAttributes.Add("prop.TAF", "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_TAF");
			_globalAttributes.Add("prop.NroRegEstadual", "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_NROREGESTADUAL");
			_globalAttributes.Add("prop.xNome", "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_XNOME");
			_globalAttributes.Add("prop.IE", "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_IE");
			_globalAttributes.Add("prop.UF", "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_UF");
			// The P and T codes read here get their labels from the TPPROP code table.
			_globalAttributes.Add("prop.tpProp", "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_TPPROP");
			_globalAttributes.Add("infFretamento.tpFretamento", "INFCTENORM_INFMODAL_RODOOS_INFFRETAMENTO_TPFRETAMENTO");
			_globalAttributes.Add("infFretamento.dhViagem", "INFCTENORM_INFMODAL_RODOOS_INFFRETAMENTO_DHVIAGEM");
			_globalAttributes.Add("infCteAnu.chCte", "INFCTEANU_CHCTE");
			_globalAttributes.Add("infCteAnu.dEmi", "INFCTEANU_DEMI");
		}
		/// <summary>
		/// Only element names listed here are handled as repeating collections with a typed item.
		/// The key "infDoc.infNF" is a dotted path while the rest are bare names.
		/// </summary>
		private static void LoadGlobalArrayListTypes()
		{
			// The infDoc.infNF entry points to a type from the CTe400 document-object namespace,
			// spelled out in full, not to a CTeOS_400 type like the others.
			_globalArrayListTypes = new Dictionary<String, Type>() { 
				{ "ObsCont", typeof(CTeOS_400_infCTe_compl_ObsCont_VO) }, 
				{ "infPercurso", typeof(CTeOS_400_infCTe_ide_infPercurso_VO) }, 
				{ "ObsFisco", typeof(CTeOS_400_infCTe_compl_ObsFisco_VO) }, 
				{ "Comp", typeof(CTeOS_400_infCTe_vPrest_Comp_VO) }, 
				{ "seg", typeof(CTeOS_400_infCTe_infCTeNorm_seg_VO) }, 
				{ "infQ", typeof(CTeOS_400_infCTe_infCTeNorm_infServico_infQ_VO) }, 
				{ "dup", typeof(CTeOS_400_infCTe_infCTeNorm_cobr_dup_VO) }, 
				{ "infDoc.infNF", typeof(XmlData.DocumentObjects.CTe400.CTeInfDocInfNF400VO) }
			};
		}
	}
}
