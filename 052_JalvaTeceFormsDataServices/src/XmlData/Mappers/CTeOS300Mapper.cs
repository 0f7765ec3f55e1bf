/*
 * Builds the static lookup tables used to map CT-e OS 3.00 XML data onto flat target fields. There
 * are four kinds of table: display masks keyed by element name, code-to-description tables,
 * source-path-to-target-field maps, and the object types used for repeated elements. The
 * "Original" tables cover document-origin data whose targets start with DOCORIG_, and the "Global"
 * tables cover everything else. The static constructor fills every table once, before the class is
 * first used. The public setters swap a table for the whole process, and nothing reloads the
 * built-in contents afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
	/// <summary>
	/// Holds no mapping logic of its own: it only owns and exposes the static tables.
	/// </summary>
	public class CTeOS300Mapper
	{
		#region Properties

		/// <summary>
		/// Keys are bare element names with no parent prefix, unlike the attribute-map keys, so one
		/// entry such as "CNPJ" matches that element under any parent.
		/// </summary>
		private static IDictionary<string, MaskTypeEnum> _maskedFields;
		/// <summary>
		/// Stays empty after loading, so lookups here find no entry rather than failing on null.
		/// </summary>
		private static IDictionary<string, Type> _originalArrayListTypes;
		/// <summary>
		/// Keys have the form "parent.child", and values are DOCORIG_ target field names.
		/// </summary>
		private static IDictionary<string, string> _originalAttributes;
		/// <summary>
		/// Keys combine a parent element with a target field name, for example "infNF.DOCORIG_MOD".
		/// This lets the same target field use different code tables under different parents.
		/// </summary>
		private static IDictionary<string, Hashtable> _originalCodeFields;

		/// <summary>
		/// Keys are element names of repeated groups, and values are the object types created for
		/// each occurrence.
		/// </summary>
		private static IDictionary<string, Type> _globalArrayListTypes;
		/// <summary>
		/// Keys have the form "parent.child", and values are target field names. Several keys can
		/// share one target.
		/// </summary>
		private static IDictionary<string, string> _globalAttributes;
		/// <summary>
		/// Keys are target field names with no parent prefix. Several of them equal values in
		/// _globalAttributes, which links a source element to its description table.
		/// </summary>
		private static IDictionary<string, Hashtable> _globalCodeFields;

		public static IDictionary<string, MaskTypeEnum> MaskedFields
		{
			get { return _maskedFields; }
			// Assigning here replaces the table for every caller in the process, and assigning
			// null leaves later readers with null.
			set { _maskedFields = value; }
		}

		public static IDictionary<string, Type> OriginalArrayListTypes
		{
			get { return _originalArrayListTypes; }
			set { _originalArrayListTypes = value; }
		}

		public static IDictionary<string, string> OriginalAttributes
		{
			get { return _originalAttributes; }
			set { _originalAttributes = value; }
		}

		public static IDictionary<string, Hashtable> OriginalCodeFields
		{
			get { return _originalCodeFields; }
			set { _originalCodeFields = value; }
		}

		public static IDictionary<string, Type> GlobalArrayListTypes
		{
			get { return _globalArrayListTypes; }
			set { _globalArrayListTypes = value; }
		}

		public static IDictionary<string, string> GlobalAttributes
		{
			get { return _globalAttributes; }
			set { _globalAttributes = value; }
		}

		public static IDictionary<string, Hashtable> GlobalCodeFields
		{
			get { return _globalCodeFields; }
			set { _globalCodeFields = value; }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Runs once, before the first access to any member. Each loader builds a fresh dictionary
		/// and reads no other table, so their order is free. If a loader throws, for example on a
		/// duplicate key passed to Add, every later use of the class fails with a
		/// TypeInitializationException.
		/// </summary>
		static CTeOS300Mapper()
		{
			LoadMaskedFields();

			LoadOriginalCodeFields();
			LoadOriginalAttributes();
			LoadOriginalArrayListTypes();

			LoadGlobalCodeFields();
			LoadGlobalAttributes();
			LoadGlobalArrayListTypes();
		}

		#endregion

		#region Mapping - Hardcoded

		private static void LoadMaskedFields()
		{
			// The collection initializer calls Add, so a repeated key here would throw while the
			// type initializes.
			_maskedFields = new Dictionary<string, MaskTypeEnum>
			{
				{"CNPJ", MaskTypeEnum.CNPJ},
				{"CPF", MaskTypeEnum.CPF},

				{"dhEmi", MaskTypeEnum.DateTime},
				{"dProg", MaskTypeEnum.Date},
				{"dPrev", MaskTypeEnum.Date},
				{"CEP", MaskTypeEnum.CEP},
				{"dVig", MaskTypeEnum.Date},
				{"dEmi", MaskTypeEnum.DateTime}
			};
		}

		private static void LoadOriginalCodeFields()
		{
			// Each code table is a Hashtable of string code to description. Lookups compare
			// strings exactly, so "7" does not find the "07" entry.
			_originalCodeFields = new Dictionary<string, Hashtable>();

			Hashtable codeVals = new Hashtable {{"07", "ATRE"}, {"08", "DTA"}, {"09", "CAI"}, {"10", "CPI"}, {"11", "CA"}, {"12", "TIF"}, {"13", "BL"}};
			// These are the document-type codes used when the parent element is idDocAntPap.
			_originalCodeFields["idDocAntPap.DOCORIG_TPDOC"] = codeVals;

			codeVals = new Hashtable { { "00", "Declaração" }, { "10", "Dutoviário" }, { "59", "CF-e SAT" }, { "65", "NFC-e" }, { "99", "Outros" } };
			// Under infOutros, DOCORIG_TPDOC has a wider table than the unprefixed global
			// DOCORIG_TPDOC entry, which holds only "00" and "99".
			_originalCodeFields["infOutros.DOCORIG_TPDOC"] = codeVals;

			codeVals = new Hashtable { { "01", "NF Modelo 01/1A e Avulsa" }, { "04", "NF de Produtor" } };
			_originalCodeFields["infNF.DOCORIG_MOD"] = codeVals;
		}

		private static void LoadOriginalAttributes()
		{
			// Uses indexer assignment, so a repeated key silently overwrites the earlier value
			// instead of throwing.
			_originalAttributes = new Dictionary<string, string>();

			_originalAttributes["infNF.nRoma"] = "DOCORIG_NROMA";
			_originalAttributes["infNF.nPed"] = "DOCORIG_NPED";
			_originalAttributes["infNF.serie"] = "DOCORIG_SERIE";
			_originalAttributes["infNF.nDoc"] = "DOCORIG_NDOC";
			_originalAttributes["infNF.dEmi"] = "DOCORIG_DEMI";
			_originalAttributes["infNF.vBC"] = "DOCORIG_VBC";
			_originalAttributes["infNF.vICMS"] = "DOCORIG_VICMS";
			_originalAttributes["infNF.vBCST"] = "DOCORIG_VBCST";
			_originalAttributes["infNF.vST"] = "DOCORIG_VST";
			_originalAttributes["infNF.vProd"] = "DOCORIG_VPROD";
			_originalAttributes["infNF.vNF"] = "DOCORIG_VNF";
			_originalAttributes["infNF.nCFOP"] = "DOCORIG_NCFOP";
			_originalAttributes["infNF.nPeso"] = "DOCORIG_NPESO";
			_originalAttributes["infNF.PIN"] = "DOCORIG_PIN";
			_originalAttributes["infNF.tpDoc"] = "DOCORIG_TPDOC";
			// With the default comparer, key comparison is case-sensitive, so this key matches
			// only the exact spelling "infNF.cnpj".
			_originalAttributes["infNF.cnpj"] = "DOCORIG_CPFCNPJ";
			_originalAttributes["infNF.mod"] = "DOCORIG_MOD";

			// CNPJ and CPF both feed the single DOCORIG_CPFCNPJ target, so a location carries
			// whichever of the two identifiers is present.
			_originalAttributes["locRet.CNPJ"] = "DOCORIG_CPFCNPJ";
			_originalAttributes["locRet.CPF"] = "DOCORIG_CPFCNPJ";
			_originalAttributes["locRet.xNome"] = "DOCORIG_XNOME";
			_originalAttributes["locRet.xLgr"] = "DOCORIG_XLGR";
			_originalAttributes["locRet.nro"] = "DOCORIG_NRO";
			_originalAttributes["locRet.xCpl"] = "DOCORIG_XCPL";
			_originalAttributes["locRet.xBairro"] = "DOCORIG_XBAIRRO";
			_originalAttributes["locRet.cMun"] = "DOCORIG_CMUN";
			_originalAttributes["locRet.xMun"] = "DOCORIG_XMUN";
			_originalAttributes["locRet.UF"] = "DOCORIG_UF";

			// infDocRef reuses targets already used by infNF, such as DOCORIG_NDOC and
			// DOCORIG_DEMI, so both parents fill the same target names.
			_originalAttributes["infDocRef.nDoc"] = "DOCORIG_NDOC";
			_originalAttributes["infDocRef.serie"] = "DOCORIG_SERIE";
			_originalAttributes["infDocRef.subserie"] = "DOCORIG_SUBSERIE";
			_originalAttributes["infDocRef.dEmi"] = "DOCORIG_DEMI";
			_originalAttributes["infDocRef.vDoc"] = "DOCORIG_VDOC";
		}

		private static void LoadOriginalArrayListTypes()
		{
			// Left empty rather than null, so callers can query it with no null check and simply
			// get no match.
			_originalArrayListTypes = new Dictionary<string, Type>();
		}

		private static void LoadGlobalCodeFields()
		{
			// Add throws on a duplicate key, both inside each table and in the outer dictionary.
			// Adding a table twice under one name fails type initialization.
			_globalCodeFields = new Dictionary<string, Hashtable>();

			// This single variable is reused, but each block assigns a new Hashtable before adding
			// codes. Without that, all the target names would share one table and collect each
			// other's codes.
			Hashtable codeVals;

			codeVals = new Hashtable();
			codeVals.Add("01", "Rodoviário");
			// "01" is the only code listed, so any other modal code has no description here.
			_globalCodeFields.Add("IDE_MODAL", codeVals);

			codeVals = new Hashtable();
			codeVals.Add("0", "Normal");
			codeVals.Add("1", "Complemento");
			codeVals.Add("2", "Anulador");
			codeVals.Add("3", "Substituição");
			// Worked example: ide.tpCTe maps to IDE_TPCTE in LoadGlobalAttributes, and code "1" in
			// this table gives "Complemento".
			_globalCodeFields.Add("IDE_TPCTE", codeVals);

			codeVals = new Hashtable();
			codeVals.Add("0", "Normal");
			codeVals.Add("1", "Subcontratação");
			codeVals.Add("2", "Redespacho");
			codeVals.Add("3", "Redespacho intermediário");
			codeVals.Add("4", "Serviço Vinculado a Multimodal");
			codeVals.Add("6", "Transporte de Pessoas");
			codeVals.Add("7", "Transporte de Valores");
			codeVals.Add("8", "Excesso de Bagagem");
			_globalCodeFields.Add("IDE_TPSERV", codeVals);

			codeVals = new Hashtable();
			codeVals.Add("0", "Pago");
			codeVals.Add("1", "A Pagar");
			codeVals.Add("2", "Outros");
			_globalCodeFields.Add("IDE_FORPAG", codeVals);

			codeVals = new Hashtable();
			codeVals.Add("0", "Remetente");
			codeVals.Add("1", "Expedidor");
			codeVals.Add("2", "Recebedor");
			codeVals.Add("3", "Destinatário");
			codeVals.Add("4", "Emitente");
			codeVals.Add("5", "Tomador");
			// Linked through seg.respSeg: a responsible-party code "4" resolves to "Emitente".
			_globalCodeFields.Add("INFCTENORM_SEG_RESPSEG", codeVals);

			codeVals = new Hashtable();
			codeVals.Add("00", "Tributação normal ICMS");
			codeVals.Add("20", "Tributação com BC reduzida do ICMS");
			codeVals.Add("40", "ICMS isenção");
			codeVals.Add("41", "ICMS não tributada");
			codeVals.Add("51", "ICMS diferido");
			codeVals.Add("60", "ICMS cobrado anteriormente por substituição tributária");
			codeVals.Add("90", "ICMS outros");
			// Shared by every ICMS group, because each group's CST maps to IMP_ICMS_ICMS_CST. For
			// example, a CST of "20" resolves to "Tributação com BC reduzida do ICMS".
			_globalCodeFields.Add("IMP_ICMS_ICMS_CST", codeVals);

			codeVals = new Hashtable();
			codeVals.Add("1", "Sim");
			// Only "1" has a description, so any other value of the indicator finds no entry.
			_globalCodeFields.Add("IMP_ICMS_ICMS_INDSN", codeVals);

			codeVals = new Hashtable();
			codeVals.Add("P", "Próprio");
			codeVals.Add("T", "Terceiro");
			// Linked through prop.tpProp: "P" gives "Próprio" and "T" gives "Terceiro".
			_globalCodeFields.Add("INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_TPPROP", codeVals);

            // Inclusão dos novos códigos da CT-e v3.0, VIDE NT2013.008
			_globalCodeFields["DOCORIG_TPDOC"] = new Hashtable {{"00", "Declaração"}, {"99", "Outros"}};
        }

		private static void LoadGlobalAttributes()
		{
			// Indexer assignment again, so a later line with an equal key replaces the earlier
			// target without error.
			_globalAttributes = new Dictionary<string, string>();

			_globalAttributes["emit.CNPJ"] = "EMIT_CNPJ";
			_globalAttributes["emit.IE"] = "EMIT_IE";
			_globalAttributes["emit.IEST"] = "EMIT_IEST";
			_globalAttributes["emit.xNome"] = "EMIT_XNOME";
			_globalAttributes["emit.xFant"] = "EMIT_XFANT";

			_globalAttributes["enderEmit.xLgr"] = "EMIT_ENDEREMIT_XLGR";
			_globalAttributes["enderEmit.nro"] = "EMIT_ENDEREMIT_NRO";
			_globalAttributes["enderEmit.xCpl"] = "EMIT_ENDEREMIT_XCPL";
			_globalAttributes["enderEmit.xBairro"] = "EMIT_ENDEREMIT_XBAIRRO";
			_globalAttributes["enderEmit.cMun"] = "EMIT_ENDEREMIT_CMUN";
			_globalAttributes["enderEmit.xMun"] = "EMIT_ENDEREMIT_XMUN";
			_globalAttributes["enderEmit.CEP"] = "EMIT_ENDEREMIT_CEP";
			_globalAttributes["enderEmit.UF"] = "EMIT_ENDEREMIT_UF";
			_globalAttributes["enderEmit.fone"] = "EMIT_ENDEREMIT_FONE";
            // Incluído para funcionar o endereço completo
            _globalAttributes["enderEmit.endereco"] = "EMIT_ENDEREMIT_ENDERECO";
            // This key and enderEmit.endereco have no element of their own in the document
            // structure. They only name extra target fields for the composed address.
            _globalAttributes["enderEmit.enderecoLogradouro"] = "EMIT_ENDEREMIT_LOGRADOURO";

            // The target value is stored exactly as written, including its ".0" suffix.
            _globalAttributes["infCteComp.chCTe"] = "INFCTECOMP_CHAVE.0";

			_globalAttributes["ide.cUF"] = "IDE_CUF";
			_globalAttributes["ide.cCT"] = "IDE_CCT";
			_globalAttributes["ide.CFOP"] = "IDE_CFOP";
			_globalAttributes["ide.natOp"] = "IDE_NATOP";
			_globalAttributes["ide.mod"] = "IDE_MOD";
			_globalAttributes["ide.serie"] = "IDE_SERIE";
			_globalAttributes["ide.nCT"] = "IDE_NCT";
			_globalAttributes["ide.dhEmi"] = "IDE_DHEMI";
			_globalAttributes["ide.tpImp"] = "IDE_TPIMP";
			_globalAttributes["ide.tpEmis"] = "IDE_TPEMIS";
			_globalAttributes["ide.cDV"] = "IDE_CDV";
			_globalAttributes["ide.tpAmb"] = "IDE_TPAMB";
			_globalAttributes["ide.tpCTe"] = "IDE_TPCTE";
			_globalAttributes["ide.procEmi"] = "IDE_PROCEMI";
            _globalAttributes["ide.verProc"] = "IDE_VERPROC";
			_globalAttributes["ide.cMunEnv"] = "IDE_CMUNENV"; 
			_globalAttributes["ide.xMunEnv"] = "IDE_XMUNENV";
			_globalAttributes["ide.UFEnv"] = "IDE_UFENV";
			_globalAttributes["ide.modal"] = "IDE_MODAL";
            _globalAttributes["ide.tpServ"] = "IDE_TPSERV";
			_globalAttributes["ide.cMunIni"] = "IDE_CMUNINI";
			// A target name does not always follow the element name. Here xMunIni goes to
			// IDE_ORIGEM, and xMunFim goes to IDE_DESTINO below.
			_globalAttributes["ide.xMunIni"] = "IDE_ORIGEM";
			_globalAttributes["ide.UFIni"] = "IDE_UFINI";
			_globalAttributes["ide.cMunFim"] = "IDE_CMUNFIM";
			_globalAttributes["ide.xMunFim"] = "IDE_DESTINO";
			_globalAttributes["ide.UFFim"] = "IDE_UFFIM";
			_globalAttributes["ide.indIEToma"] = "IDE_INDIETOMA";
			// This maps to "UFPer", which is not in the prefixed form used by the other targets.
			// infPercurso is also registered as a repeated type in LoadGlobalArrayListTypes.
			_globalAttributes["ide.infPercurso"] = "UFPer";
			_globalAttributes["ide.nProt"] = "PROTCTE_INFPROT_NPROT";
			_globalAttributes["ide.nProtCold"] = "PROTCTE_INFPROT_NPROTCOLD";
			_globalAttributes["ide.msgRePrint"] = "MSG_REPRINT"; 

			//Geração de Contingência do CT-e - Nova V3.0
			_globalAttributes["ide.dhCont"] = "IDE_DHCONT";
			// Part of the contingency pair with ide.dhCont.
			_globalAttributes["ide.xJust"] = "IDE_XJUST"; 
                        
			_globalAttributes["compl.xCaracAd"] = "COMPL_XCARACAD";
			_globalAttributes["compl.xCaracSer"] = "COMPL_XCARACSER";
			_globalAttributes["compl.xEmi"] = "COMPL_XEMI";
			_globalAttributes["compl.xObs"] = "COMPL_XOBS";
			// The parent here is the repeated ObsCont element rather than compl. This matches the
			// "ObsCont" key in LoadGlobalArrayListTypes.
			_globalAttributes["ObsCont.xTexto"] = "COMPL_OBSCONT_XTEXTO";
			_globalAttributes["ObsFisco.xTexto"] = "COMPL_OBSFISCO_XTEXTO";
                        
			_globalAttributes["toma.CNPJ"] = "TOMADOR_CNPJ";
			_globalAttributes["toma.CPF"] = "TOMADOR_CPF";
			_globalAttributes["toma.IE"] = "TOMADOR_IE";
			_globalAttributes["toma.xNome"] = "TOMADOR_XNOME";
			_globalAttributes["toma.xFant"] = "TOMADOR_XFANT";
			_globalAttributes["toma.fone"] = "TOMADOR_FONE";
			_globalAttributes["toma.email"] = "TOMADOR_EMAIL";
			_globalAttributes["enderToma.xLgr"] = "TOMADOR_ENDERTOMA_XLGR";
			_globalAttributes["enderToma.nro"] = "TOMADOR_ENDERTOMA_NRO";
			_globalAttributes["enderToma.xCpl"] = "TOMADOR_ENDERTOMA_XCPL";
			_globalAttributes["enderToma.xBairro"] = "TOMADOR_ENDERTOMA_XBAIRRO";
			_globalAttributes["enderToma.cMun"] = "TOMADOR_ENDERTOMA_CMUN";
			_globalAttributes["enderToma.xMun"] = "TOMADOR_ENDERTOMA_XMUN";
			_globalAttributes["enderToma.CEP"] = "TOMADOR_ENDERTOMA_CEP";
			_globalAttributes["enderToma.UF"] = "TOMADOR_ENDERTOMA_UF";
			_globalAttributes["enderToma.cPais"] = "TOMADOR_ENDERTOMA_CPAIS";
			_globalAttributes["enderToma.xPais"] = "TOMADOR_ENDERTOMA_XPAIS";

            // Incluídos para funcionar o endereço completo
            _globalAttributes["enderToma.endereco"] = "TOMADOR_ENDERTOMA";
            // Like the emitter address, these two keys only name targets for the composed tomador
            // address.
            _globalAttributes["enderToma.enderecoLogradouro"] = "TOMADOR_ENDERTOMA_LOGRADOURO";
            _globalAttributes["vPrest.vTPrest"] = "VPREST_VTPREST";
			_globalAttributes["vPrest.vRec"] = "VPREST_VREC";
			// Comp is a repeated group, so each component occurrence yields its own name and value
			// pair.
			_globalAttributes["Comp.xNome"] = "VPREST_COMP_XNOME";
			_globalAttributes["Comp.vComp"] = "VPREST_COMP_VCOMP";

			// Each ICMS group writes into the same IMP_ICMS_ICMS_* targets, so whichever group the
			// document carries fills one common set of fields.
			_globalAttributes["ICMS00.CST"] = "IMP_ICMS_ICMS_CST";
			_globalAttributes["ICMS00.vBC"] = "IMP_ICMS_ICMS_VBC";
			_globalAttributes["ICMS00.pICMS"] = "IMP_ICMS_ICMS_PICMS";
			_globalAttributes["ICMS00.vICMS"] = "IMP_ICMS_ICMS_VICMS";

			_globalAttributes["ICMS20.CST"] = "IMP_ICMS_ICMS_CST";
			_globalAttributes["ICMS20.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
			_globalAttributes["ICMS20.vBC"] = "IMP_ICMS_ICMS_VBC";
			_globalAttributes["ICMS20.pICMS"] = "IMP_ICMS_ICMS_PICMS";
			_globalAttributes["ICMS20.vICMS"] = "IMP_ICMS_ICMS_VICMS";

			_globalAttributes["ICMS45.CST"] = "IMP_ICMS_ICMS_CST";

			_globalAttributes["ICMS90.CST"] = "IMP_ICMS_ICMS_CST";
			_globalAttributes["ICMS90.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
			_globalAttributes["ICMS90.vBC"] = "IMP_ICMS_ICMS_VBC";
			_globalAttributes["ICMS90.pICMS"] = "IMP_ICMS_ICMS_PICMS";
			_globalAttributes["ICMS90.vICMS"] = "IMP_ICMS_ICMS_VICMS";
			_globalAttributes["ICMS90.vCred"] = "IMP_ICMS_ICMS_VCRED";

			_globalAttributes["ICMSOutraUF.CST"] = "IMP_ICMS_ICMS_CST";
			// The OutraUF group uses suffixed child names, such as pRedBCOutraUF, but maps them to
			// the same unsuffixed targets as the other groups.
			_globalAttributes["ICMSOutraUF.pRedBCOutraUF"] = "IMP_ICMS_ICMS_PREDBC";
			_globalAttributes["ICMSOutraUF.vBCOutraUF"] = "IMP_ICMS_ICMS_VBC";
			_globalAttributes["ICMSOutraUF.pICMSOutraUF"] = "IMP_ICMS_ICMS_PICMS";
			_globalAttributes["ICMSOutraUF.vICMSOutraUF"] = "IMP_ICMS_ICMS_VICMS";

			_globalAttributes["ICMSSN.CST"] = "IMP_ICMS_ICMS_CST";
			// Joined to the IMP_ICMS_ICMS_INDSN table, where only "1" has a description.
			_globalAttributes["ICMSSN.indSN"] = "IMP_ICMS_ICMS_INDSN";

			//Nova v. 3.0 - Cf. NT2013.008
			_globalAttributes["imp.vTotTrib"] = "IMP_VTOTTRIB";
			_globalAttributes["imp.infAdFisco"] = "IMP_INFADFISCO";
			_globalAttributes["infTribFed.vPIS"] = "IMP_INFTRIBFED_VPIS";
			_globalAttributes["infTribFed.vCOFINS"] = "IMP_INFTRIBFED_VCOFINS";
			_globalAttributes["infTribFed.vIR"] = "IMP_INFTRIBFED_VIR";
			_globalAttributes["infTribFed.vINSS"] = "IMP_INFTRIBFED_VINSS";
			_globalAttributes["infTribFed.vCSLL"] = "IMP_INFTRIBFED_VCSLL";

			_globalAttributes["infServico.xDescServ"] = "INFCTENORM_INFSERVICO_XDESCSERV";

			_globalAttributes["infQ.qCarga"] = "INFCTENORM_INFSERVICO_INFQ_QCARGA";
			
			// This target name is also a key in _globalCodeFields, so the raw code can be turned
			// into a party description.
			_globalAttributes["seg.respSeg"] = "INFCTENORM_SEG_RESPSEG";
			_globalAttributes["seg.xSeg"] = "INFCTENORM_SEG_XSEG";
			_globalAttributes["seg.nApol"] = "INFCTENORM_SEG_NAPOL";

			_globalAttributes["infCteSub.chCte"] = "INFCTENORM_INFCTESUB_CHCTE";
            _globalAttributes["infCteSub.refCteAnu"] = "INFCTENORM_INFCTESUB_REFCTEANU";
			_globalAttributes["infCteSub.tomaICMS"] = "INFCTENORM_INFCTESUB_TOMAICMS";

			// rodoOS and prop both carry TAF and NroRegEstadual. Their different parent prefixes
			// keep them apart as separate target fields.
			_globalAttributes["rodoOS.TAF"] = "INFCTENORM_INFMODAL_RODOOS_TAF";
			_globalAttributes["rodoOS.NroRegEstadual"] = "INFCTENORM_INFMODAL_RODOOS_NROREGESTADUAL";
            
			_globalAttributes["veic.placa"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PLACA";
			_globalAttributes["veic.RENAVAM"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_RENAVAM";
            // The target value is stored exactly as written, including its dot.
            _globalAttributes["veic.UF"] = "INFCTENORM_INFMODAL_RODOOS_VEIC.UF";

            _globalAttributes["prop.CPF"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_CPF";
			_globalAttributes["prop.CNPJ"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_CNPJ";
			_globalAttributes["prop.TAF"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_TAF";
			_globalAttributes["prop.NroRegEstadual"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_NROREGESTADUAL";
			_globalAttributes["prop.xNome"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_XNOME";
			_globalAttributes["prop.IE"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_IE";
			_globalAttributes["prop.UF"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_UF";
			_globalAttributes["prop.tpProp"] = "INFCTENORM_INFMODAL_RODOOS_VEIC_PROP_TPPROP";

			// These sit under rodoOS in the target naming, one level beside veic.
			_globalAttributes["infFretamento.tpFretamento"] = "INFCTENORM_INFMODAL_RODOOS_INFFRETAMENTO_TPFRETAMENTO";
			_globalAttributes["infFretamento.dhViagem"] = "INFCTENORM_INFMODAL_RODOOS_INFFRETAMENTO_DHVIAGEM";

            // Same chCte child name as infCteSub, but a different parent prefix, so the two go to
            // different targets.
            _globalAttributes["infCteAnu.chCte"] = "INFCTEANU_CHCTE";
            _globalAttributes["infCteAnu.dEmi"] = "INFCTEANU_DEMI";
		}

		private static void LoadGlobalArrayListTypes()
		{
			// Keys are mostly bare element names, which match the parent part of the
			// "parent.child" keys in _globalAttributes, as with ObsCont and Comp.
			_globalArrayListTypes = new Dictionary<string, Type>();

            _globalArrayListTypes["ObsCont"] = typeof(XmlData.DocumentObjects.CTeOS300.CTeOS_300_infCTe_compl_ObsCont_VO);
            _globalArrayListTypes["infPercurso"] = typeof(XmlData.DocumentObjects.CTeOS300.CTeOS_300_infCTe_ide_infPercurso_VO);
            _globalArrayListTypes["ObsFisco"] = typeof(XmlData.DocumentObjects.CTeOS300.CTeOS_300_infCTe_compl_ObsFisco_VO);
            _globalArrayListTypes["Comp"] = typeof(XmlData.DocumentObjects.CTeOS300.CTeOS_300_infCTe_vPrest_Comp_VO);
            _globalArrayListTypes["seg"] = typeof(XmlData.DocumentObjects.CTeOS300.CTeOS_300_infCTe_infCTeNorm_seg_VO);
            _globalArrayListTypes["infQ"] = typeof(XmlData.DocumentObjects.CTeOS300.CTeOS_300_infCTe_infCTeNorm_infServico_infQ_VO);
            _globalArrayListTypes["dup"] = typeof(XmlData.DocumentObjects.CTeOS300.CTeOS_300_infCTe_infCTeNorm_cobr_dup_VO);
            // This is the only entry with a dotted key and the only type taken from the CTe300
            // namespace. The other entries use CTeOS300 types.
            _globalArrayListTypes["infDoc.infNF"] = typeof(XmlData.DocumentObjects.CTe300.CTeInfDocInfNF300VO);
        }

		#endregion
    }
}
