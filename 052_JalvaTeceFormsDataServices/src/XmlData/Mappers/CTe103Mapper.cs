/*
 * Holds the static lookup tables that link elements of a CT-e layout to flat upper-case output
 * names, link coded values to readable labels, and link repeating elements to the value-object
 * types that carry them. A static constructor fills every table once, before the class is first
 * used, by calling one loader per table. Each loader builds a fresh dictionary and none reads
 * another table. Attribute tables use "element.field" keys, and several keys often share one
 * output name. Code tables are keyed by those output names, or by an element prefix plus output
 * name, and map a code string to a label. Every table lives in a static field behind a public
 * get/set property, so assigning a new dictionary replaces it for every caller of the class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe103;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
	/// <summary>
	/// Every member apart from the empty instance constructor is static, so an instance carries no
	/// data of its own and the tables are reached through the class name.
	/// </summary>
	public class CTe103Mapper
	{
		#region Fields

		/// <summary>
		/// Keys here are bare field names such as "CNPJ" or "dhEmi", with no element prefix, unlike
		/// the "element.field" keys of the attribute tables. Each key is paired with the
		/// MaskTypeEnum value for that field name.
		/// </summary>
		private static IDictionary<String, MaskTypeEnum> _maskedFields;

		/// <summary>
		/// Maps the "peri" element's fields to INFCTENORM_PERI_ names in a table separate from the
		/// global attributes, while the "peri" element itself is registered in the global
		/// array-list types with CTePeri103VO.
		/// </summary>
		private static IDictionary<String, String> _dangerousAttributes;

		/// <summary>
		/// Holds a single entry, "compComp" to CTeCompComp103VO, and the global array-list table
		/// contains the same pair.
		/// </summary>
		private static IDictionary<String, Type> _supplementedArrayListTypes;
		/// <summary>
		/// Names for the complement CT-e, where keys from several CST groups collapse onto one
		/// shared set of INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_ names.
		/// </summary>
		private static IDictionary<String, String> _supplementedAttributes;
		/// <summary>
		/// Field names for the repeating "compComp" element, kept apart from the supplemented
		/// attributes that cover the single-valued parts of the complement.
		/// </summary>
		private static IDictionary<String, String> _prestSupplementedAttributes;

		/// <summary>
		/// Keys are bare element names and match the prefixes of attribute keys, e.g. "infQ" here
		/// and "infQ.cUnid" in the global attributes.
		/// </summary>
		private static IDictionary<String, Type> _globalArrayListTypes;
		/// <summary>
		/// The largest table; it spans identification, parties, addresses, values, taxes, cargo and
		/// every transport mode, plus the substitute and annulment parts.
		/// </summary>
		private static IDictionary<String, String> _globalAttributes;
		/// <summary>
		/// Keyed by output names produced by the global attributes, e.g. "IDE_MODAL", and each
		/// value is a Hashtable from code string to label.
		/// </summary>
		private static IDictionary<String, Hashtable> _globalCodeFields;

		/// <summary>
		/// Element types for the original-document part of the layout; "infNF" also appears, with
		/// the same type, in the global array-list table.
		/// </summary>
		private static IDictionary<String, Type> _originalArrayListTypes;
		/// <summary>
		/// Many element prefixes collapse onto the same DOCORIG_ and DOCORIGELE_ names, so these
		/// names do not show which element a value came from.
		/// </summary>
		private static IDictionary<String, String> _originalAttributes;
		/// <summary>
		/// Keys join an element prefix and an output name with a dot, e.g.
		/// "infOutros.DOCORIG_TPDOC", unlike the global code table, which uses the output name
		/// alone.
		/// </summary>
		private static IDictionary<String, Hashtable> _originalCodeFields;

		/// <summary>
		/// Covers only the "veicNovos" fields, whose element type is registered in the global
		/// array-list table.
		/// </summary>
		private static IDictionary<String, String> _roadAttributes;

		/// <summary>
		/// Rail table whose keys cover both the DCL branch and the wagon branch of the rail
		/// document.
		/// </summary>
		private static IDictionary<String, String> _railRodAttributes;
		/// <summary>
		/// Element types for the rail table's repeating groups, kept separate from the global and
		/// original array-list types.
		/// </summary>
		private static IDictionary<String, Type> _railRoadArrayListTypes;

		#endregion

		#region Attribute variables declaration

		/// <summary>
		/// The getter returns the live dictionary, not a copy, so adding or removing entries
		/// through it changes what every other caller sees; the same holds for each property below.
		/// </summary>
		public static IDictionary<String, MaskTypeEnum> MaskedFields
		{
			get { return _maskedFields; }
			set { _maskedFields = value; }
		}

		/// <summary>
		/// Assigning through this setter swaps out the whole table that LoadDangerousAttributes
		/// built, with no merging of the old entries.
		/// </summary>
		public static IDictionary<String, String> DangerousAttributes
		{
			get { return _dangerousAttributes; }
			set { _dangerousAttributes = value; }
		}
		public static IDictionary<String, String> SupplementedAttributes
		{
			get { return _supplementedAttributes; }
			set { _supplementedAttributes = value; }
		}
		public static IDictionary<String, Type> SupplementedArrayListTypes
		{
			get { return _supplementedArrayListTypes; }
			set { _supplementedArrayListTypes = value; }
		}  
		/// <summary>
		/// Replacing this table leaves SupplementedAttributes and SupplementedArrayListTypes
		/// untouched; each property owns only its own field.
		/// </summary>
		public static IDictionary<String, String> PrestSupplementedAttributes
		{
			get { return _prestSupplementedAttributes; }
			set { _prestSupplementedAttributes = value; }
		}

		public static IDictionary<String, Type> GlobalArrayListTypes
		{
			get { return _globalArrayListTypes; }
			set { _globalArrayListTypes = value; }
		}
		public static IDictionary<String, String> GlobalAttributes
		{
			get { return _globalAttributes; }
			set { _globalAttributes = value; }
		}
		/// <summary>
		/// A replacement must stay keyed by the same output-name strings that GlobalAttributes
		/// yields, or code labels stop lining up with their fields.
		/// </summary>
		public static IDictionary<String, Hashtable> GlobalCodeFields
		{
			get { return _globalCodeFields; }
			set { _globalCodeFields = value; }
		}

		public static IDictionary<String, Type> OriginalArrayListTypes
		{
			get { return _originalArrayListTypes; }
			set { _originalArrayListTypes = value; }
		}
		public static IDictionary<String, String> OriginalAttributes
		{
			get { return _originalAttributes; }
			set { _originalAttributes = value; }
		}
		/// <summary>
		/// A replacement must keep the "prefix.OUTPUTNAME" key shape that LoadOriginalFields uses.
		/// </summary>
		public static IDictionary<String, Hashtable> OriginalCodeFields
		{
			get { return _originalCodeFields; }
			set { _originalCodeFields = value; }
		}

		public static IDictionary<String, String> RoadAttributes
		{
			get { return _roadAttributes; }
			set { _roadAttributes = value; }
		}

		/// <summary>
		/// The property name keeps the same spelling as its backing field _railRodAttributes, while
		/// the types property below spells RailRoad.
		/// </summary>
		public static IDictionary<String, String> RailRodAttributes
		{
			get { return _railRodAttributes; }
			set { _railRodAttributes = value; }
		}		
		public static IDictionary<String, Type> RailRoadArrayListTypes
		{
			get { return _railRoadArrayListTypes; }
			set { _railRoadArrayListTypes = value; }
		}

		#endregion

		/// <summary>
		/// Does nothing; the static constructor has already run by the time an instance is created,
		/// because the runtime runs it before any instance or static member is first used.
		/// </summary>
		public CTe103Mapper() { }

		/// <summary>
		/// Runs once per application domain. If any loader throws, for example on a duplicate key
		/// passed to Add, the runtime reports a TypeInitializationException, and every later use of
		/// the class fails the same way.
		/// </summary>
		static CTe103Mapper()
		{
			// These loaders have no order dependency on each other, because each assigns only its
			// own field and reads none of the others.
			LoadMaskedFields();
			LoadDangerousAttributes();
			LoadSupplementedArrayListTypes();
			LoadSupplementedAttributes();
			LoadPrestSupplementedAttributes();
			// LoadGlobalAttributes and LoadGlobalFields are tied only by matching strings, not by
			// any call. Renaming an output name such as "IDE_MODAL" in one loader means renaming
			// it in the other too.
			LoadGlobalAttributes();
			LoadGlobalArrayListTypes();
			LoadGlobalFields();
			// The original-document loaders run after the global ones, but nothing depends on that
			// order; DOCORIG_TPDOC has a code table in both LoadGlobalFields and
			// LoadOriginalFields.
			LoadOriginalAttributes();
			LoadOriginalArrayListTypes();
			LoadOriginalFields();
			LoadRoadAttributes();
			LoadRailRoadAttributes();
			LoadRailRoadArrayListTypes();
		}

		/// <summary>
		/// The collection initializer calls Add for each pair, so a repeated key would throw
		/// ArgumentException during type initialization instead of overwriting.
		/// </summary>
		private static void LoadMaskedFields()
		{
			// "dhEmi" and "dEmi" both use the DateTime mask, while "dPrev" and "dVig" use Date.
			// Any element's field with one of these bare names shares that pairing.
			_maskedFields = new Dictionary<String, MaskTypeEnum>
				{
					{ "CNPJ", MaskTypeEnum.CNPJ },
					{ "CPF", MaskTypeEnum.CPF },
					{ "dhEmi", MaskTypeEnum.DateTime },
					{ "dPrev", MaskTypeEnum.Date },
					{ "CEP", MaskTypeEnum.CEP },
					{ "dVig", MaskTypeEnum.Date },
					{ "dEmi", MaskTypeEnum.DateTime }
				};
		}

		/// <summary>
		/// Uses indexer assignment, as do most attribute loaders below, so a repeated key silently
		/// keeps the last value instead of throwing.
		/// </summary>
		private static void LoadDangerousAttributes()
		{
			_dangerousAttributes = new Dictionary<String, String>();

			// Each output name is the key upper-cased with its dot turned into an underscore and
			// "INFCTENORM_" placed in front, e.g. "peri.qTotProd" becomes
			// "INFCTENORM_PERI_QTOTPROD".
			_dangerousAttributes["peri.nONU"] = "INFCTENORM_PERI_NONU";
			_dangerousAttributes["peri.xNomeAE"] = "INFCTENORM_PERI_XNOMEAE";
			_dangerousAttributes["peri.xClaRisco"] = "INFCTENORM_PERI_XCLARISCO";
			_dangerousAttributes["peri.grEmb"] = "INFCTENORM_PERI_GREMB";
			_dangerousAttributes["peri.qTotProd"] = "INFCTENORM_PERI_QTOTPROD";
			_dangerousAttributes["peri.qVolTipo"] = "INFCTENORM_PERI_QVOLTIPO";
			_dangerousAttributes["peri.pontoFulgor"] = "INFCTENORM_PERI_PONTOFULGOR";
		}

		private static void LoadSupplementedArrayListTypes()
		{
			// Uses Add through the initializer, so listing "compComp" twice here would stop the
			// type from initializing.
			_supplementedArrayListTypes = new Dictionary<String, Type>
				{
					{ "compComp", typeof(CTeCompComp103VO) }
				};
		}
		private static void LoadSupplementedAttributes()
		{
			_supplementedAttributes = new Dictionary<String, String>();

			// The key "infCteComp.chave" and the nested "vPresComp.vTPrest" both go under the
			// INFCTECOMP_ prefix.
			_supplementedAttributes["infCteComp.chave"] = "INFCTECOMP_CHAVE";
			_supplementedAttributes["vPresComp.vTPrest"] = "INFCTECOMP_VPRESCOMP_VTPREST";

			// For example, both "CST00.vBC" and "CST20.vBC" become
			// INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VBC, so whichever CST group is present fills the
			// same output names.
			_supplementedAttributes["CST00.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_CST";
			_supplementedAttributes["CST00.vBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VBC";
			_supplementedAttributes["CST00.pICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_PICMS";
			_supplementedAttributes["CST00.vICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VICMS";

			_supplementedAttributes["CST20.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_CST";
			// pRedBC appears only in groups 20, 81 and 90, and all three share the single PREDBC
			// name.
			_supplementedAttributes["CST20.pRedBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_PREDBC";
			_supplementedAttributes["CST20.vBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VBC";
			_supplementedAttributes["CST20.pICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_PICMS";
			_supplementedAttributes["CST20.vICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VICMS";

			// Group 45 carries only its CST code; it has no base, rate or tax amount keys.
			_supplementedAttributes["CST45.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_CST";

			_supplementedAttributes["CST80.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_CST";
			_supplementedAttributes["CST80.vBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VBC";
			_supplementedAttributes["CST80.pICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_PICMS";
			_supplementedAttributes["CST80.vICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VICMS";
			// vRec is mapped only for group 80 in this table, and it gets its own VREC name.
			_supplementedAttributes["CST80.vRec"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VREC";

			_supplementedAttributes["CST81.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_CST";
			_supplementedAttributes["CST81.pRedBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_PREDBC";
			_supplementedAttributes["CST81.vBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VBC";
			_supplementedAttributes["CST81.pICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_PICMS";
			_supplementedAttributes["CST81.vICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VICMS";

			_supplementedAttributes["CST90.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_CST";
			_supplementedAttributes["CST90.pRedBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_PREDBC";
			_supplementedAttributes["CST90.vBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VBC";
			_supplementedAttributes["CST90.pICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_PICMS";
			_supplementedAttributes["CST90.vICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VICMS";
			// vCred is mapped only for group 90 in this table.
			_supplementedAttributes["CST90.vCred"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_CSTCOMP_VCRED";

			// The key prefix is "impComp", not "CST..", so this value sits one level above the
			// CST-specific names.
			_supplementedAttributes["impComp.infAdFisco"] = "INFCTECOMP_IMPCOMP_INFADFISCO";
		}
		private static void LoadPrestSupplementedAttributes()
		{
			_prestSupplementedAttributes = new Dictionary<String, String>();

			// Both fields nest under VPRESCOMP_COMPCOMP, even though the key prefix is just
			// "compComp".
			_prestSupplementedAttributes["compComp.xNome"] = "INFCTECOMP_VPRESCOMP_COMPCOMP_XNOME";
			_prestSupplementedAttributes["compComp.vComp"] = "INFCTECOMP_VPRESCOMP_COMPCOMP_VCOMP";
		}

		private static void LoadGlobalAttributes()
		{
			_globalAttributes = new Dictionary<String, String>();

			/* Informações do Conhecimento */
			_globalAttributes["ide.cUF"] = "IDE_CUF";
			// Keys under "ide" become "IDE_" plus the field in upper case, e.g. "ide.cCT" becomes
			// "IDE_CCT". The coded ones, such as modal, tpCTe, tpServ and forPag, have label
			// tables in LoadGlobalFields.
			_globalAttributes["ide.cCT"] = "IDE_CCT";
			_globalAttributes["ide.CFOP"] = "IDE_CFOP";
			_globalAttributes["ide.natOp"] = "IDE_NATOP";
			_globalAttributes["ide.forPag"] = "IDE_FORPAG";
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

			// This output name keeps mixed case ("IDE_refCTE"), and a string-keyed Dictionary
			// compares keys ordinally with case, so any lookup by this value must use exactly this
			// spelling.
			_globalAttributes["ide.refCTE"] = "IDE_refCTE";

			_globalAttributes["ide.cMunEmi"] = "IDE_CMUNEMI";
			_globalAttributes["ide.xMunEmi"] = "IDE_XMUNEMI";
			_globalAttributes["ide.UFEmi"] = "IDE_UFEMI";
			_globalAttributes["ide.modal"] = "IDE_MODAL";
			_globalAttributes["ide.tpServ"] = "IDE_TPSERV";

			_globalAttributes["ide.cMunIni"] = "IDE_CMUNINI";
			// The city names at the start and end become IDE_ORIGEM and IDE_DESTINO instead of
			// names built from the field, while their codes and states keep the usual IDE_
			// pattern.
			_globalAttributes["ide.xMunIni"] = "IDE_ORIGEM";
			_globalAttributes["ide.UFIni"] = "IDE_UFINI";
			_globalAttributes["ide.cMunFim"] = "IDE_CMUNFIM";
			_globalAttributes["ide.xMunFim"] = "IDE_DESTINO";
			_globalAttributes["ide.UFFim"] = "IDE_UFFIM";

			_globalAttributes["ide.retira"] = "IDE_RETIRA";
			_globalAttributes["ide.xDetRetira"] = "IDE_XDETRETIRA";

			// Maps into a PROTCTE_INFPROT_ name even though the key sits under "ide".
			_globalAttributes["ide.nProt"] = "PROTCTE_INFPROT_NPROT";

			// A key with no IDE_ prefix on its output name.
			_globalAttributes["ide.msgRePrint"] = "MSG_REPRINT";

			// Both "toma03.toma" and "toma4.toma" become IDE_TOMA_TOMA, whose label table maps "0"
			// through "4", e.g. "4" to "Outros".
			_globalAttributes["toma03.toma"] = "IDE_TOMA_TOMA";

			_globalAttributes["toma4.toma"] = "IDE_TOMA_TOMA";
			
            // CNPJ and CPF both go to one IDE_TOMA4_CPFCNPJ name, so either identifier fills the
            // same output field.
            _globalAttributes["toma4.CNPJ"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.CPF"] = "IDE_TOMA4_CPFCNPJ";
			_globalAttributes["toma4.IE"] = "IDE_TOMA4_IE";
			_globalAttributes["toma4.xNome"] = "IDE_TOMA4_XNOME";
			_globalAttributes["toma4.xFant"] = "IDE_TOMA4_XFANT";
			_globalAttributes["toma4.fone"] = "IDE_TOMA4_FONE";

			// Address fields of the toma4 party get the extra IDE_TOMA4_ENDERTOMA_ prefix, placing
			// them under the party even though the key prefix is only "enderToma".
			_globalAttributes["enderToma.xLgr"] = "IDE_TOMA4_ENDERTOMA_XLGR";
			_globalAttributes["enderToma.nro"] = "IDE_TOMA4_ENDERTOMA_NRO";
			_globalAttributes["enderToma.xCpl"] = "IDE_TOMA4_ENDERTOMA_XCPL";
			_globalAttributes["enderToma.xBairro"] = "IDE_TOMA4_ENDERTOMA_XBAIRRO";
			_globalAttributes["enderToma.cMun"] = "IDE_TOMA4_ENDERTOMA_CMUN";
			_globalAttributes["enderToma.xMun"] = "IDE_TOMA4_ENDERTOMA_XMUN";
			_globalAttributes["enderToma.CEP"] = "IDE_TOMA4_ENDERTOMA_CEP";
			_globalAttributes["enderToma.UF"] = "IDE_TOMA4_ENDERTOMA_UF";
			_globalAttributes["enderToma.cPais"] = "IDE_TOMA4_ENDERTOMA_CPAIS";
			_globalAttributes["enderToma.xPais"] = "IDE_TOMA4_ENDERTOMA_XPAIS";

			_globalAttributes["enderToma.endereco"] = "IDE_TOMA4_ENDERTOMA_ENDERECO"; // atributo auxiliar

			/* Complemento / Caracteríaticas*/
			_globalAttributes["compl.xCaracAd"] = "COMPL_XCARACAD";
			// The "compl" keys map to COMPL_ names one to one.
			_globalAttributes["compl.xCaracSer"] = "COMPL_XCARACSER";
			_globalAttributes["compl.xEmi"] = "COMPL_XEMI";
			_globalAttributes["compl.origCalc"] = "COMPL_ORIGCALC";
			_globalAttributes["compl.destCalc"] = "COMPL_DESTCALC";
			_globalAttributes["compl.xObs"] = "COMPL_XOBS";

			/* Complemento / Fluxo */
			_globalAttributes["fluxo.xOrig"] = "COMPL_FLUXO_XORIG";
			// "fluxo" fields become COMPL_FLUXO_ names, matching the comment's path instead of the
			// bare key prefix.
			_globalAttributes["fluxo.xDest"] = "COMPL_FLUXO_XDEST";
			_globalAttributes["fluxo.xRota"] = "COMPL_FLUXO_XROTA";
			// The key prefix is "pass", but the name nests under COMPL_FLUXO_PASS. "pass" is also
			// registered as a repeating element with CTePass103VO.
			_globalAttributes["pass.xPass"] = "COMPL_FLUXO_PASS_XPASS";
			 
			/* Complemento / Entrega / Sem data */
			_globalAttributes["semData.tpPer"] = "COMPL_ENTREGA_SEMDATA_TPPER";

			/* Complemento / Entrega / Com data */
			_globalAttributes["comData.tpPer"] = "COMPL_ENTREGA_COMDATA_TPPER";
			// The delivery-date keys sit under three separate prefixes (semData, comData,
			// noPeriodo), and each prefix keeps its own TPPER name instead of sharing one.
			_globalAttributes["comData.dProg"] = "COMPL_ENTREGA_COMDATA_DPROG";

			/* Complemento / Entrega / No período */
			_globalAttributes["noPeriodo.tpPer"] = "COMPL_ENTREGA_NOPERIODO_TPPER";
			// The start and end dates are mapped only for the "noPeriodo" prefix.
			_globalAttributes["noPeriodo.dIni"] = "COMPL_ENTREGA_NOPERIODO_DINI";
			_globalAttributes["noPeriodo.dFim"] = "COMPL_ENTREGA_NOPERIODO_DFIM";

			/* Complemento / Hora Entrega / Sem Hora*/
			_globalAttributes["semHora.tpHor"] = "COMPL_ENTREGA_SEMHORA_TPHOR";

			/* Complemento / Hora Entrega / Com Hora*/
			_globalAttributes["comHora.tpHor"] = "COMPL_ENTREGA_COMHORA_TPHOR";
			// The time keys follow the same split as the dates, with one TPHOR name per prefix and
			// hProg only under "comHora".
			_globalAttributes["comHora.hProg"] = "COMPL_ENTREGA_COMHORA_HPROG";

			/* Complemento / Hora Entrega / No intervalo de tempo*/
			_globalAttributes["noInter.tpHor"] = "COMPL_ENTREGA_NOINTER_TPHOR";
			// The start and end times are mapped only for the "noInter" prefix.
			_globalAttributes["noInter.hIni"] = "COMPL_ENTREGA_NOINTER_HINI";
			_globalAttributes["noInter.hFim"] = "COMPL_ENTREGA_NOINTER_HFIM";
			
			/* Complemento / Observacoes */
			_globalAttributes["ObsCont.xTexto"] = "COMPL_OBSCONT_XTEXTO";
			// The capitalised prefixes "ObsCont" and "ObsFisco" must match the same-cased keys in
			// the global array-list table, because string keys are compared with case.
			_globalAttributes["ObsFisco.xTexto"] = "COMPL_OBSFISCO_XTEXTO";

			/* Emitente */
			_globalAttributes["emit.CNPJ"] = "EMIT_CNPJ";
			// The emitter has only a CNPJ key here and no CPF key, unlike the other parties.
			_globalAttributes["emit.IE"] = "EMIT_IE";
			_globalAttributes["emit.xNome"] = "EMIT_XNOME";
			_globalAttributes["emit.xFant"] = "EMIT_XFANT";

			// The emitter's phone sits under "enderEmit" and maps to an EMIT_ENDEREMIT_ name,
			// while the other parties keep "fone" at the party level.
			_globalAttributes["enderEmit.xLgr"] = "EMIT_ENDEREMIT_XLGR";
			_globalAttributes["enderEmit.nro"] = "EMIT_ENDEREMIT_NRO";
			_globalAttributes["enderEmit.xCpl"] = "EMIT_ENDEREMIT_XCPL";
			_globalAttributes["enderEmit.xBairro"] = "EMIT_ENDEREMIT_XBAIRRO";
			_globalAttributes["enderEmit.cMun"] = "EMIT_ENDEREMIT_CMUN";
			_globalAttributes["enderEmit.xMun"] = "EMIT_ENDEREMIT_XMUN";
			_globalAttributes["enderEmit.CEP"] = "EMIT_ENDEREMIT_CEP";
			_globalAttributes["enderEmit.UF"] = "EMIT_ENDEREMIT_UF";
			_globalAttributes["enderEmit.cPais"] = "EMIT_ENDEREMIT_CPAIS";
			_globalAttributes["enderEmit.xPais"] = "EMIT_ENDEREMIT_XPAIS";
			_globalAttributes["enderEmit.fone"] = "EMIT_ENDEREMIT_FONE";

			_globalAttributes["enderEmit.endereco"] = "EMIT_ENDEREMIT_ENDERECO"; // atributo auxiliar

			/* Remetente */
			_globalAttributes["rem.CNPJ_COLD"] = "REM_CNPJ";
			// Each party has two key pairs: the "_COLD" suffix keeps CNPJ and CPF in separate
			// names, while the plain keys merge both into one CPFCNPJ name. The expedidor,
			// recebedor, destinatário and tomador follow the same pattern.
			_globalAttributes["rem.CPF_COLD"] = "REM_CPF";
            _globalAttributes["rem.CNPJ"] = "REM_CPFCNPJ";
            _globalAttributes["rem.CPF"] = "REM_CPFCNPJ";
			_globalAttributes["rem.IE"] = "REM_IE";
			_globalAttributes["rem.xNome"] = "REM_XNOME";
			_globalAttributes["rem.xFant"] = "REM_XFANT";
			_globalAttributes["rem.fone"] = "REM_FONE";
			
			_globalAttributes["enderReme.xLgr"] = "REM_ENDERREME_XLGR";
			_globalAttributes["enderReme.nro"] = "REM_ENDERREME_NRO";
			_globalAttributes["enderReme.xCpl"] = "REM_ENDERREME_XCPL";
			_globalAttributes["enderReme.xBairro"] = "REM_ENDERREME_XBAIRRO";
			_globalAttributes["enderReme.cMun"] = "REM_ENDERREME_CMUN";
			_globalAttributes["enderReme.xMun"] = "REM_ENDERREME_XMUN";
			_globalAttributes["enderReme.CEP"] = "REM_ENDERREME_CEP";
			_globalAttributes["enderReme.UF"] = "REM_ENDERREME_UF";
			_globalAttributes["enderReme.cPais"] = "REM_ENDERREME_CPAIS";
			_globalAttributes["enderReme.xPais"] = "REM_ENDERREME_XPAIS";
			// The auxiliary address key maps to plain "REM_ENDERREME" with no "_ENDERECO" suffix,
			// unlike "EMIT_ENDEREMIT_ENDERECO" above.
			_globalAttributes["enderReme.endereco"] = "REM_ENDERREME"; // atributo auxiliar

			/* Expedidor */
			_globalAttributes["exped.CNPJ_COLD"] = "EXPED_CNPJ";
			// Follows the remetente pattern, but has no xFant key.
			_globalAttributes["exped.CPF_COLD"] = "EXPED_CPF";
            _globalAttributes["exped.CNPJ"] = "EXPED_CPFCNPJ";
            _globalAttributes["exped.CPF"] = "EXPED_CPFCNPJ";
			_globalAttributes["exped.IE"] = "EXPED_IE";
			_globalAttributes["exped.xNome"] = "EXPED_XNOME";
			_globalAttributes["exped.fone"] = "EXPED_FONE";
			
			_globalAttributes["enderExped.xLgr"] = "EXPED_ENDEREXPED_XLGR";
			_globalAttributes["enderExped.nro"] = "EXPED_ENDEREXPED_NRO";
			_globalAttributes["enderExped.xCpl"] = "EXPED_ENDEREXPED_XCPL";
			_globalAttributes["enderExped.xBairro"] = "EXPED_ENDEREXPED_XBAIRRO";
			_globalAttributes["enderExped.cMun"] = "EXPED_ENDEREXPED_CMUN";
			_globalAttributes["enderExped.xMun"] = "EXPED_ENDEREXPED_XMUN";
			_globalAttributes["enderExped.CEP"] = "EXPED_ENDEREXPED_CEP";
			_globalAttributes["enderExped.UF"] = "EXPED_ENDEREXPED_UF";
			_globalAttributes["enderExped.cPais"] = "EXPED_ENDEREXPED_CPAIS";
			_globalAttributes["enderExped.xPais"] = "EXPED_ENDEREXPED_XPAIS";
			_globalAttributes["enderExped.endereco"] = "EXPED_ENDEREXPED"; // atributo auxiliar

			/* Recebedor */
			_globalAttributes["receb.CNPJ_COLD"] = "RECEB_CNPJ";
			// Follows the expedidor pattern under RECEB_ names.
			_globalAttributes["receb.CPF_COLD"] = "RECEB_CPF";
            _globalAttributes["receb.CNPJ"] = "RECEB_CPFCNPJ";
            _globalAttributes["receb.CPF"] = "RECEB_CPFCNPJ";
			_globalAttributes["receb.IE"] = "RECEB_IE";
			_globalAttributes["receb.xNome"] = "RECEB_XNOME";
			_globalAttributes["receb.fone"] = "RECEB_FONE";

			_globalAttributes["enderReceb.xLgr"] = "RECEB_ENDERRECEB_XLGR";
			_globalAttributes["enderReceb.nro"] = "RECEB_ENDERRECEB_NRO";
			_globalAttributes["enderReceb.xCpl"] = "RECEB_ENDERRECEB_XCPL";
			_globalAttributes["enderReceb.xBairro"] = "RECEB_ENDERRECEB_XBAIRRO";
			_globalAttributes["enderReceb.cMun"] = "RECEB_ENDERRECEB_CMUN";
			_globalAttributes["enderReceb.xMun"] = "RECEB_ENDERRECEB_XMUN";
			_globalAttributes["enderReceb.CEP"] = "RECEB_ENDERRECEB_CEP";
			_globalAttributes["enderReceb.UF"] = "RECEB_ENDERRECEB_UF";
			_globalAttributes["enderReceb.cPais"] = "RECEB_ENDERRECEB_CPAIS";
			_globalAttributes["enderReceb.xPais"] = "RECEB_ENDERRECEB_XPAIS";
			_globalAttributes["enderReceb.endereco"] = "RECEB_ENDERRECEB"; // atributo auxiliar

			/* Destinatário */
			_globalAttributes["dest.CNPJ_COLD"] = "DEST_CNPJ";
			// Same split as the other parties. dest.ISUF below is the only ISUF key in this table.
			_globalAttributes["dest.CPF_COLD"] = "DEST_CPF";
            _globalAttributes["dest.CNPJ"] = "DEST_CPFCNPJ";
            _globalAttributes["dest.CPF"] = "DEST_CPFCNPJ";
			_globalAttributes["dest.IE"] = "DEST_IE";
			_globalAttributes["dest.xNome"] = "DEST_XNOME";
			_globalAttributes["dest.fone"] = "DEST_FONE";
			_globalAttributes["dest.ISUF"] = "DEST_ISUF";

			_globalAttributes["enderDest.xLgr"] = "DEST_ENDERDEST_XLGR";
			_globalAttributes["enderDest.nro"] = "DEST_ENDERDEST_NRO";
			_globalAttributes["enderDest.xCpl"] = "DEST_ENDERDEST_XCPL";
			_globalAttributes["enderDest.xBairro"] = "DEST_ENDERDEST_XBAIRRO";
			_globalAttributes["enderDest.cMun"] = "DEST_ENDERDEST_CMUN";
			_globalAttributes["enderDest.xMun"] = "DEST_ENDERDEST_XMUN";
			_globalAttributes["enderDest.CEP"] = "DEST_ENDERDEST_CEP";
			_globalAttributes["enderDest.UF"] = "DEST_ENDERDEST_UF";
			_globalAttributes["enderDest.cPais"] = "DEST_ENDERDEST_CPAIS";
			_globalAttributes["enderDest.xPais"] = "DEST_ENDERDEST_XPAIS";
			_globalAttributes["enderDest.endereco"] = "DEST_ENDERDEST"; // atributo auxiliar

			/* Local da Entrega */
			_globalAttributes["locEnt.CNPJ"] = "DEST_LOCENT_CNPJ";
			// The delivery location keeps CNPJ and CPF in separate DEST_LOCENT_ names, with no
			// merged CPFCNPJ key, and its address fields sit directly under "locEnt".
			_globalAttributes["locEnt.CPF"] = "DEST_LOCENT_CPF";
			_globalAttributes["locEnt.xNome"] = "DEST_LOCENT_XNOME";
			_globalAttributes["locEnt.xLgr"] = "DEST_LOCENT_XLGR";
			_globalAttributes["locEnt.nro"] = "DEST_LOCENT_NRO";
			_globalAttributes["locEnt.xCpl"] = "DEST_LOCENT_XCPL";
			_globalAttributes["locEnt.xBairro"] = "DEST_LOCENT_XBAIRRO";
			_globalAttributes["locEnt.cMun"] = "DEST_LOCENT_CMUN";
			_globalAttributes["locEnt.xMun"] = "DEST_LOCENT_XMUN";
			_globalAttributes["locEnt.UF"] = "DEST_LOCENT_UF";

			/* Valores da Prestação */
			_globalAttributes["vPrest.vTPrest"] = "VPREST_VTPREST";
			// Totals of the service value map one to one under VPREST_.
			_globalAttributes["vPrest.vRec"] = "VPREST_VREC";

			// "Comp" repeats and is registered with CTeComp103VO, so its fields can occur once per
			// component.
			_globalAttributes["Comp.xNome"] = "VPREST_COMP_XNOME";
			_globalAttributes["Comp.vComp"] = "VPREST_COMP_VCOMP";

			/* Impostos / ICMS / CST 00 */
			_globalAttributes["CST00.CST"] = "IMP_ICMS_CST_CST";
			// Each CST group's fields go to shared IMP_ICMS_CST_ names. The CST code's label comes
			// from the IMP_ICMS_CST_CST table, e.g. "20" to "ICMS com redução de BC".
			_globalAttributes["CST00.vBC"] = "IMP_ICMS_CST_VBC";
			_globalAttributes["CST00.pICMS"] = "IMP_ICMS_CST_PICMS";
			_globalAttributes["CST00.vICMS"] = "IMP_ICMS_CST_VICMS";

			/* Impostos / ICMS / CST 20 */
			_globalAttributes["CST20.CST"] = "IMP_ICMS_CST_CST";
			_globalAttributes["CST20.pRedBC"] = "IMP_ICMS_CST_PREDBC";
			_globalAttributes["CST20.vBC"] = "IMP_ICMS_CST_VBC";
			_globalAttributes["CST20.pICMS"] = "IMP_ICMS_CST_PICMS";
			_globalAttributes["CST20.vICMS"] = "IMP_ICMS_CST_VICMS";

			/* Impostos / ICMS / CST 45 */
			_globalAttributes["CST45.CST"] = "IMP_ICMS_CST_CST";

			/* Impostos / ICMS / CST 80 */
			_globalAttributes["CST80.CST"] = "IMP_ICMS_CST_CST";
			_globalAttributes["CST80.vBC"] = "IMP_ICMS_CST_VBC";
			_globalAttributes["CST80.pICMS"] = "IMP_ICMS_CST_PICMS";
			// This one CST80 value goes to IMP_ICMS_CST80_VICMS, while every other group's vICMS
			// shares IMP_ICMS_CST_VICMS.
			_globalAttributes["CST80.vICMS"] = "IMP_ICMS_CST80_VICMS";
			// In this table group 80 maps vCred, whereas the supplemented table's group 80 maps
			// vRec instead.
			_globalAttributes["CST80.vCred"] = "IMP_ICMS_CST_VCRED";

			/* Impostos / ICMS / CST 81 */
			_globalAttributes["CST81.CST"] = "IMP_ICMS_CST_CST";
			_globalAttributes["CST81.pRedBC"] = "IMP_ICMS_CST_PREDBC";
			_globalAttributes["CST81.vBC"] = "IMP_ICMS_CST_VBC";
			_globalAttributes["CST81.pICMS"] = "IMP_ICMS_CST_PICMS";
			_globalAttributes["CST81.vICMS"] = "IMP_ICMS_CST_VICMS";

			/* Impostos / ICMS / CST 90 */
			_globalAttributes["CST90.CST"] = "IMP_ICMS_CST_CST";
			_globalAttributes["CST90.pRedBC"] = "IMP_ICMS_CST_PREDBC";
			_globalAttributes["CST90.vBC"] = "IMP_ICMS_CST_VBC";
			_globalAttributes["CST90.pICMS"] = "IMP_ICMS_CST_PICMS";
			_globalAttributes["CST90.vICMS"] = "IMP_ICMS_CST_VICMS";
			_globalAttributes["CST90.vCred"] = "IMP_ICMS_CST_VCRED";

			// This key sits at the "imp" level, not inside a CST group.
			_globalAttributes["imp.infAdFisco"] = "IMP_INFADFISCO";

			/* Informações da Carga */
			_globalAttributes["infCarga.vMerc"] = "INFCTENORM_INFCARGA_VMERC";
			// Cargo fields are listed once here; the quantity lines below live in the repeating
			// "infQ" element.
			_globalAttributes["infCarga.proPred"] = "INFCTENORM_INFCARGA_PROPRED";
			_globalAttributes["infCarga.xOutCat"] = "INFCTENORM_INFCARGA_XOUTCAT";

			/* Informações da Carga / Informações das Quantidades de Carga */
			_globalAttributes["infQ.cUnid"] = "INFCTENORM_INFCARGA_INFQ_CUNID";
			// cUnid codes are two-digit strings whose labels come from the
			// INFCTENORM_INFCARGA_INFQ_CUNID table, e.g. "01" to "KG".
			_globalAttributes["infQ.tpMed"] = "INFCTENORM_INFCARGA_INFQ_TPMED";
			_globalAttributes["infQ.qCarga"] = "INFCTENORM_INFCARGA_INFQ_QCARGA";

			/* Informações Normais / Dados dos Containers/Quantidades */
			_globalAttributes["contQt.nCont"] = "INFCTENORM_CONTQT_NCONT";
			// "contQt" repeats (CTeContQt103VO), and its dPrev field name also appears in the
			// masked-field table with the Date mask.
			_globalAttributes["contQt.dPrev"] = "INFCTENORM_CONTQT_DPREV";

			/* Informações Normais / Dados dos Containers/Quantidades / Lacres */
			_globalAttributes["lacContQt.nLacre"] = "INFCTENORM_CONTQT_LACCONTQT_NLACRE";

			/* Informações Normais / Informações do Seguro */
			_globalAttributes["seg.respSeg"] = "INFCTENORM_SEG_RESPSEG";
			// respSeg codes run from "0" to "5", with labels in the INFCTENORM_SEG_RESPSEG table;
			// "seg" is a repeating element.
			_globalAttributes["seg.xSeg"] = "INFCTENORM_SEG_XSEG";
			_globalAttributes["seg.nApol"] = "INFCTENORM_SEG_NAPOL";
			_globalAttributes["seg.nAver"] = "INFCTENORM_SEG_NAVER";
			_globalAttributes["seg.vMerc"] = "INFCTENORM_SEG_VMERC";

			/* Informações Normais / Documento Rodoviarios*/
			_globalAttributes["rodo.RNTRC"] = "INFCTENORM_RODO_RNTRC";
			// rodo.lota gets "0"/"1" labels ("Não"/"Sim") from the INFCTENORM_RODO_LOTA table.
			_globalAttributes["rodo.dPrev"] = "INFCTENORM_RODO_DPREV";
			_globalAttributes["rodo.lota"] = "INFCTENORM_RODO_LOTA";
			
			// CTRB fields nest under INFCTENORM_RODO_ beside the other road-document names.
			_globalAttributes["CTRB.serie"] = "INFCTENORM_RODO_CTRB_SERIE";
			_globalAttributes["CTRB.nCTRB"] = "INFCTENORM_RODO_CTRB_NCTRB";

			// "occ" is a repeating element, and the dEmi field name is masked as DateTime in the
			// masked-field table.
			_globalAttributes["occ.serie"] = "INFCTENORM_RODO_OCC_SERIE";
			_globalAttributes["occ.nOcc"] = "INFCTENORM_RODO_OCC_NOCC";
			_globalAttributes["occ.dEmi"] = "INFCTENORM_RODO_OCC_DEMI";
			
			// Issuer fields of the occ element, nested one level deeper under
			// INFCTENORM_RODO_OCC_EMIOCC_.
			_globalAttributes["emiOcc.CNPJ"] = "INFCTENORM_RODO_OCC_EMIOCC_CNPJ";
			_globalAttributes["emiOcc.cInt"] = "INFCTENORM_RODO_OCC_EMIOCC_CINT";
			_globalAttributes["emiOcc.IE"] = "INFCTENORM_RODO_OCC_EMIOCC_IE";
			_globalAttributes["emiOcc.UF"] = "INFCTENORM_RODO_OCC_EMIOCC_UF";
			_globalAttributes["emiOcc.fone"] = "INFCTENORM_RODO_OCC_EMIOCC_FONE";

			// respPg codes "0" to "5" use the INFCTENORM_RODO_VALEPED_RESPPG table, where "0" is
			// "Emitente"; in the respSeg table "0" is "Remetente".
			_globalAttributes["valePed.nroRE"] = "INFCTENORM_RODO_VALEPED_NRORE";
			_globalAttributes["valePed.vTValePed"] = "INFCTENORM_RODO_VALEPED_VTVALEPED";
			_globalAttributes["valePed.respPg"] = "INFCTENORM_RODO_VALEPED_RESPPG";

			// "disp" repeats and nests under VALEPED in its output names. dVig uses the Date mask.
			_globalAttributes["disp.tpDisp"] = "INFCTENORM_RODO_VALEPED_DISP_TPDISP";
			_globalAttributes["disp.xEmp"] = "INFCTENORM_RODO_VALEPED_DISP_XEMP";
			_globalAttributes["disp.dVig"] = "INFCTENORM_RODO_VALEPED_DISP_DVIG";
			_globalAttributes["disp.nDisp"] = "INFCTENORM_RODO_VALEPED_DISP_NDISP";
			_globalAttributes["disp.nCompC"] = "INFCTENORM_RODO_VALEPED_DISP_NCOMPC";

			// "veic" is a repeating element (CTeVeic103VO), and all of its fields share the
			// INFCTENORM_RODO_VEIC_ prefix.
			_globalAttributes["veic.cInt"] = "INFCTENORM_RODO_VEIC_CINT";
			_globalAttributes["veic.RENAVAM"] = "INFCTENORM_RODO_VEIC_RENAVAM";
			_globalAttributes["veic.placa"] = "INFCTENORM_RODO_VEIC_PLACA";
			_globalAttributes["veic.tara"] = "INFCTENORM_RODO_VEIC_TARA";
			_globalAttributes["veic.capKG"] = "INFCTENORM_RODO_VEIC_CAPKG";
			_globalAttributes["veic.capM3"] = "INFCTENORM_RODO_VEIC_CAPM3";
			
			// tpProp uses letter codes "P"/"T", and tpVeic, tpRod and tpCar use numeric codes.
			// Each of the four has its own label table keyed by the output name.
			_globalAttributes["veic.tpProp"] = "INFCTENORM_RODO_VEIC_TPPROP";
			_globalAttributes["veic.tpVeic"] = "INFCTENORM_RODO_VEIC_TPVEIC";
			_globalAttributes["veic.tpRod"] = "INFCTENORM_RODO_VEIC_TPROD";
			_globalAttributes["veic.tpCar"] = "INFCTENORM_RODO_VEIC_TPCAR";
			_globalAttributes["veic.UF"] = "INFCTENORM_RODO_VEIC_UF";

            // The owner's CPF and CNPJ merge into one CPFCNPJ name, nested under VEIC_PROP.
            _globalAttributes["prop.CPF"] = "INFCTENORM_RODO_VEIC_PROP_CPFCNPJ";
            _globalAttributes["prop.CNPJ"] = "INFCTENORM_RODO_VEIC_PROP_CPFCNPJ";
			_globalAttributes["prop.RNTRC"] = "INFCTENORM_RODO_VEIC_PROP_RNTRC";
			_globalAttributes["prop.xNome"] = "INFCTENORM_RODO_VEIC_PROP_XNOME";
			_globalAttributes["prop.IE"] = "INFCTENORM_RODO_VEIC_PROP_IE";
			_globalAttributes["prop.UF"] = "INFCTENORM_RODO_VEIC_PROP_UF";
			_globalAttributes["prop.tpProp"] = "INFCTENORM_RODO_VEIC_PROP_TPPROP";

			// "moto" repeats (CTeMoto103VO), and each driver maps to one name plus one CPF.
			_globalAttributes["moto.xNome"] = "INFCTENORM_RODO_MOTO_XNOME";
			_globalAttributes["moto.CPF"] = "INFCTENORM_RODO_MOTO_CPF";

			/* Informações Normais / Documento Aéreos*/
			_globalAttributes["aereo.nMinu"] = "INFCTENORM_AEREO_NMINU";
			// Air-mode fields; aereo.dPrev shares the dPrev date mask with the other modes.
			_globalAttributes["aereo.nOCA"] = "INFCTENORM_AEREO_NOCA";
			_globalAttributes["aereo.dPrev"] = "INFCTENORM_AEREO_DPREV";
			_globalAttributes["aereo.xLAgEmi"] = "INFCTENORM_AEREO_XLAGEMI";
			_globalAttributes["aereo.cIATA"] = "INFCTENORM_AEREO_CIATA";

			// Fare fields nest under INFCTENORM_AEREO_TARIFA_.
			_globalAttributes["tarifa.trecho"] = "INFCTENORM_AEREO_TARIFA_TRECHO";
			_globalAttributes["tarifa.CL"] = "INFCTENORM_AEREO_TARIFA_CL";
			_globalAttributes["tarifa.cTar"] = "INFCTENORM_AEREO_TARIFA_CTAR";
			_globalAttributes["tarifa.vTar"] = "INFCTENORM_AEREO_TARIFA_VTAR";

			/* Informações Normais / Documento Aquaviario*/
			_globalAttributes["aquav.vPrest"] = "INFCTENORM_AQUAV_VPREST";
			// "direc" and "tpNav" have label tables, and direc uses one-letter codes "N", "L",
			// "S", "O".
			_globalAttributes["aquav.vAFRMM"] = "INFCTENORM_AQUAV_VAFRMM";
			_globalAttributes["aquav.nBooking"] = "INFCTENORM_AQUAV_NBOOKING";
			_globalAttributes["aquav.nCtrl"] = "INFCTENORM_AQUAV_NCTRL";
			_globalAttributes["aquav.xNavio"] = "INFCTENORM_AQUAV_XNAVIO";
			_globalAttributes["aquav.nViag"] = "INFCTENORM_AQUAV_NVIAG";
			_globalAttributes["aquav.direc"] = "INFCTENORM_AQUAV_DIREC";
			_globalAttributes["aquav.prtEmb"] = "INFCTENORM_AQUAV_PRTEMB";
			_globalAttributes["aquav.prtTrans"] = "INFCTENORM_AQUAV_PRTTRANS";
			_globalAttributes["aquav.prtDest"] = "INFCTENORM_AQUAV_PRTDEST";
			_globalAttributes["aquav.tpNav"] = "INFCTENORM_AQUAV_TPNAV";
			_globalAttributes["aquav.irin"] = "INFCTENORM_AQUAV_IRIN";

			// The "lacre" prefix is registered with CTeLacre103VO, and its seal number nests under
			// the waterway names.
			_globalAttributes["lacre.nLacre"] = "INFCTENORM_AQUAV_LACRE_NLACRE";

			/* Informações Normais / Documento Ferroviario*/
			_globalAttributes["ferrov.tpTraf"] = "INFCTENORM_FERROV_TPTRAF";
			// tpTraf labels exist for codes "0", "1", "2" and "5", so other codes have no label in
			// that table.
			_globalAttributes["ferrov.fluxo"] = "INFCTENORM_FERROV_FLUXO";
			_globalAttributes["ferrov.idTrem"] = "INFCTENORM_FERROV_IDTREM";
			_globalAttributes["ferrov.vFrete"] = "INFCTENORM_FERROV_VFRETE";

			// Substitute rail company fields nest under INFCTENORM_FERROV_FERROSUB_.
			_globalAttributes["ferroSub.CNPJ"] = "INFCTENORM_FERROV_FERROSUB_CNPJ";
			_globalAttributes["ferroSub.cInt"] = "INFCTENORM_FERROV_FERROSUB_CINT";
			_globalAttributes["ferroSub.IE"] = "INFCTENORM_FERROV_FERROSUB_IE";
			_globalAttributes["ferroSub.xNome"] = "INFCTENORM_FERROV_FERROSUB_XNOME";

			// The address nests under FERROSUB_ENDERFERRO, and unlike the party addresses it has
			// no country or auxiliary "endereco" key.
			_globalAttributes["enderFerro.xLgr"] = "INFCTENORM_FERROV_FERROSUB_ENDERFERRO_XLGR";
			_globalAttributes["enderFerro.nro"] = "INFCTENORM_FERROV_FERROSUB_ENDERFERRO_NRO";
			_globalAttributes["enderFerro.xCpl"] = "INFCTENORM_FERROV_FERROSUB_ENDERFERRO_XCPL";
			_globalAttributes["enderFerro.xBairro"] = "INFCTENORM_FERROV_FERROSUB_ENDERFERRO_XBAIRRO";
			_globalAttributes["enderFerro.cMun"] = "INFCTENORM_FERROV_FERROSUB_ENDERFERRO_CMUN";
			_globalAttributes["enderFerro.xMun"] = "INFCTENORM_FERROV_FERROSUB_ENDERFERRO_XMUN";
			_globalAttributes["enderFerro.CEP"] = "INFCTENORM_FERROV_FERROSUB_ENDERFERRO_CEP";
			_globalAttributes["enderFerro.UF"] = "INFCTENORM_FERROV_FERROSUB_ENDERFERRO_UF";

			/* Informações Normais / Documento Dutoviario */
			_globalAttributes["duto.vTar"] = "INFCTENORM_DUTO_VTAR";

			/* Informações Subsitutas */
			_globalAttributes["infCteSub.chCte"] = "INFCTESUB_CHCTE";

			/* Informações Subsitutas / Tomador do Serviço de CT-e a ser Substituído */
			_globalAttributes["tomaICMS.refNFe"] = "INFCTESUB_TOMAICMS_REFNFE";
			// Both references go under INFCTESUB_TOMAICMS_ beside the refNF fields below.
			_globalAttributes["tomaICMS.refCte"] = "INFCTESUB_TOMAICMS_REFCTE";
			
			// refNF fields nest under INFCTESUB_TOMAICMS_REFNF_, and the dEmi field name carries
			// the DateTime mask.
			_globalAttributes["refNF.CNPJ"] = "INFCTESUB_TOMAICMS_REFNF_CNPJ";
			_globalAttributes["refNF.mod"] = "INFCTESUB_TOMAICMS_REFNF_MOD";
			_globalAttributes["refNF.serie"] = "INFCTESUB_TOMAICMS_REFNF_SERIE";
			_globalAttributes["refNF.subserie"] = "INFCTESUB_TOMAICMS_REFNF_SUBSERIE";
			_globalAttributes["refNF.nro"] = "INFCTESUB_TOMAICMS_REFNF_NRO";
			_globalAttributes["refNF.valor"] = "INFCTESUB_TOMAICMS_REFNF_VALOR";
			_globalAttributes["refNF.dEmi"] = "INFCTESUB_TOMAICMS_REFNF_DEMI";

			/* Informações Anuladas */
			_globalAttributes["infCteAnu.chCte"] = "INFCTEANU_CHCTE";
			// The annulled CT-e key and its date are mapped under INFCTEANU_.
			_globalAttributes["infCteAnu.dEmi"] = "INFCTEANU_DEMI";

			/* Tomador */
			_globalAttributes["tomador.CNPJ_COLD"] = "TOMADOR_CNPJ";
			// The tomador has the same "_COLD" split as the other parties, but its address fields
			// sit directly under the "tomador" prefix and map to TOMADOR_ENDERTOMA_ names.
			_globalAttributes["tomador.CPF_COLD"] = "TOMADOR_CPF";
            _globalAttributes["tomador.CNPJ"] = "TOMADOR_CPFCNPJ";
            _globalAttributes["tomador.CPF"] = "TOMADOR_CPFCNPJ";
			_globalAttributes["tomador.IE"] = "TOMADOR_IE";
			_globalAttributes["tomador.xNome"] = "TOMADOR_XNOME";
			_globalAttributes["tomador.xFant"] = "TOMADOR_XFANT";
			_globalAttributes["tomador.fone"] = "TOMADOR_FONE";
			
			_globalAttributes["tomador.endereco"] = "TOMADOR_ENDERTOMA_ENDERECO"; //atributo auxiliar
			// Only city, CEP, state and country are mapped for the tomador address, next to the
			// auxiliary "endereco" key above.
			_globalAttributes["tomador.xMun"] = "TOMADOR_ENDERTOMA_XMUN";
			_globalAttributes["tomador.CEP"] = "TOMADOR_ENDERTOMA_CEP";
			_globalAttributes["tomador.UF"] = "TOMADOR_ENDERTOMA_UF";
			_globalAttributes["tomador.xPais"] = "TOMADOR_ENDERTOMA_XPAIS";

			/* Local da Retira */
			_globalAttributes["locRetExped.titulo"] = "LOCRET_EXPED_TITULO";
            // "titulo" is the first key under this prefix, and the plain CNPJ/CPF keys merge into
            // LOCRET_EXPED_CPFCNPJ.
            _globalAttributes["locRetExped.CNPJ"] = "LOCRET_EXPED_CPFCNPJ";
            _globalAttributes["locRetExped.CPF"] = "LOCRET_EXPED_CPFCNPJ";
			_globalAttributes["locRetExped.IE"] = "LOCRET_EXPED_IE";
			_globalAttributes["locRetExped.xNome"] = "LOCRET_EXPED_XNOME";
			_globalAttributes["locRetExped.fone"] = "LOCRET_EXPED_FONE";
			_globalAttributes["locRetExped.xLgr"] = "LOCRET_EXPED_XLGR";
			_globalAttributes["locRetExped.nro"] = "LOCRET_EXPED_NRO";
			_globalAttributes["locRetExped.xCpl"] = "LOCRET_EXPED_XCPL";
			_globalAttributes["locRetExped.xBairro"] = "LOCRET_EXPED_XBAIRRO";
			_globalAttributes["locRetExped.cMun"] = "LOCRET_EXPED_CMUN";
			_globalAttributes["locRetExped.xMun"] = "LOCRET_EXPED_XMUN";
			_globalAttributes["locRetExped.CEP"] = "LOCRET_EXPED_CEP";
			_globalAttributes["locRetExped.UF"] = "LOCRET_EXPED_UF";
			_globalAttributes["locRetExped.cPais"] = "LOCRET_EXPED_CPAIS";
			_globalAttributes["locRetExped.xPais"] = "LOCRET_EXPED_XPAIS";
			_globalAttributes["locRetExped.endereco"] = "LOCRET_EXPED_ENDERECO"; // atributo auxiliar

			/* Local da Entrega */
			_globalAttributes["locEntReceb.titulo"] = "LOCENT_RECEB_TITULO";
            // Same layout as locRetExped, under LOCENT_RECEB_ names.
            _globalAttributes["locEntReceb.CNPJ"] = "LOCENT_RECEB_CPFCNPJ";
            _globalAttributes["locEntReceb.CPF"] = "LOCENT_RECEB_CPFCNPJ";
			_globalAttributes["locEntReceb.IE"] = "LOCENT_RECEB_IE";
			_globalAttributes["locEntReceb.xNome"] = "LOCENT_RECEB_XNOME";
			_globalAttributes["locEntReceb.fone"] = "LOCENT_RECEB_FONE";
			_globalAttributes["locEntReceb.xLgr"] = "LOCENT_RECEB_XLGR";
			_globalAttributes["locEntReceb.nro"] = "LOCENT_RECEB_NRO";
			_globalAttributes["locEntReceb.xCpl"] = "LOCENT_RECEB_XCPL";
			_globalAttributes["locEntReceb.xBairro"] = "LOCENT_RECEB_XBAIRRO";
			_globalAttributes["locEntReceb.cMun"] = "LOCENT_RECEB_CMUN";
			_globalAttributes["locEntReceb.xMun"] = "LOCENT_RECEB_XMUN";
			_globalAttributes["locEntReceb.CEP"] = "LOCENT_RECEB_CEP";
			_globalAttributes["locEntReceb.UF"] = "LOCENT_RECEB_UF";
			_globalAttributes["locEntReceb.cPais"] = "LOCENT_RECEB_CPAIS";
			_globalAttributes["locEntReceb.xPais"] = "LOCENT_RECEB_XPAIS";
			_globalAttributes["locEntReceb.endereco"] = "LOCENT_RECEB_ENDERECO"; // atributo auxiliar
		}
		private static void LoadGlobalArrayListTypes()
		{
			// Keys are bare element names used as prefixes in the attribute tables, e.g. "occ" for
			// "occ.nOcc". The initializer uses Add, so a repeated element name would stop type
			// initialization.
			_globalArrayListTypes = new Dictionary<String, Type>
				{
					{ "ObsCont", typeof(CTeObsCont103VO) },
					{ "ObsFisco", typeof(CTeObsFisco103VO) },
					{ "Comp", typeof(CTeComp103VO) },
					{ "contQt", typeof(CTeContQt103VO) },
					{ "lacre", typeof(CTeLacre103VO) },
					{ "seg", typeof(CTeSeg103VO) },
					{ "peri", typeof(CTePeri103VO) },
					{ "veicNovos", typeof(CTeVeicNovos103VO) },
					{ "infQ", typeof(CTeInfQ103VO) },
					{ "lacContQt", typeof(CTeLacContQt103VO) },
					{ "occ", typeof(CTeOcc103VO) },
					{ "veic", typeof(CTeVeic103VO) },
					{ "lacRodo", typeof(CTeLacRodo103VO) },
					{ "moto", typeof(CTeMoto103VO) },
					{ "disp", typeof(CTeDisp103VO) },
					{ "pass", typeof(CTePass103VO) },
					{ "compComp", typeof(CTeCompComp103VO) },
					{ "infNF", typeof(CTeInfNF103VO) }
				};
		}
		/// <summary>
		/// Builds one Hashtable per coded field and adds it to the dictionary under the output name
		/// whose values it labels.
		/// </summary>
		private static void LoadGlobalFields()
		{
			_globalCodeFields = new Dictionary<String, Hashtable>();

			// Codes are string keys, so "01" and "1" are different entries. IDE_MODAL uses
			// two-digit codes ("01" to "Rodoviário"), while IDE_TPCTE uses one digit ("1" to
			// "Complemento").
			Hashtable hashCom = new Hashtable();
			hashCom.Add("01", "Rodoviário");
			hashCom.Add("02", "Aéreo");
			hashCom.Add("03", "Aquaviário");
			hashCom.Add("04", "Ferroviário");
			hashCom.Add("05", "Dutoviário");
			// Dictionary.Add throws on a repeated output name, so each table must be registered
			// once.
			_globalCodeFields.Add("IDE_MODAL", hashCom);

			// A new Hashtable is assigned before each set of Adds. Without it, later codes would
			// be added to the table already stored under IDE_MODAL, and the stored tables would
			// share entries.
			hashCom = new Hashtable();
			hashCom.Add("0", "Normal");
			hashCom.Add("1", "Complemento");
			hashCom.Add("2", "Anulador");
			hashCom.Add("3", "Substituição");
			_globalCodeFields.Add("IDE_TPCTE", hashCom);

			hashCom = new Hashtable();
			hashCom.Add("0", "Normal");
			hashCom.Add("1", "Subcontratação");
			hashCom.Add("2", "Redespacho");
			hashCom.Add("3", "Redespacho intermediário");
			_globalCodeFields.Add("IDE_TPSERV", hashCom);

			// Same labels as INFCTENORM_SEG_RESPSEG for "0" to "3", but "4" here is "Outros",
			// while in RESPSEG it is "Emitente".
			hashCom = new Hashtable();
			hashCom.Add("0", "Remetente");
			hashCom.Add("1", "Expedidor");
			hashCom.Add("2", "Recebedor");
			hashCom.Add("3", "Destinatário");
			hashCom.Add("4", "Outros");
			_globalCodeFields.Add("IDE_TOMA_TOMA", hashCom);

			// forPag codes "0" to "2".
			hashCom = new Hashtable();
			hashCom.Add("0", "Pago");
			hashCom.Add("1", "A Pagar");
			hashCom.Add("2", "Outros");
			_globalCodeFields.Add("IDE_FORPAG", hashCom);

			hashCom = new Hashtable();
			hashCom.Add("0", "Não");
			hashCom.Add("1", "Sim");
			_globalCodeFields.Add("INFCTENORM_RODO_LOTA", hashCom);

			hashCom = new Hashtable();
			hashCom.Add("0", "Remetente");
			hashCom.Add("1", "Expedidor");
			hashCom.Add("2", "Recebedor");
			hashCom.Add("3", "Destinatário");
			hashCom.Add("4", "Emitente");
			hashCom.Add("5", "Tomador");
			_globalCodeFields.Add("INFCTENORM_SEG_RESPSEG", hashCom);

			// CST codes are two-digit strings, so a value of "0" would not match the "00" entry.
			hashCom = new Hashtable();
			hashCom.Add("00", "ICMS Normal");
			hashCom.Add("20", "ICMS com redução de BC");
			hashCom.Add("40", "Isento");
			hashCom.Add("41", "Não tributada");
			hashCom.Add("51", "Diferido");
			hashCom.Add("80", "ICMS atribuído ao tomador ou ao terceiro previsto na legislação p/ ST");
			hashCom.Add("81", "ICMS Devido para outra UF");
			hashCom.Add("90", "Outros");
			_globalCodeFields.Add("IMP_ICMS_CST_CST", hashCom);

			hashCom = new Hashtable();
			hashCom.Add("00", "M3");
			hashCom.Add("01", "KG");
			hashCom.Add("02", "TON");
			hashCom.Add("03", "UN");
			hashCom.Add("04", "LITRO");
			_globalCodeFields.Add("INFCTENORM_INFCARGA_INFQ_CUNID", hashCom);

			// Codes shift by one against the RESPSEG table: here "0" is "Emitente" and "1" is
			// "Remetente".
			hashCom = new Hashtable();
			hashCom.Add("0", "Emitente");
			hashCom.Add("1", "Remetente");
			hashCom.Add("2", "Expedidor");
			hashCom.Add("3", "Recebedor");
			hashCom.Add("4", "Destinatário");
			hashCom.Add("5", "Tomador");
			_globalCodeFields.Add("INFCTENORM_RODO_VALEPED_RESPPG", hashCom);

			// Letter codes, matched exactly with case, since Hashtable uses the strings' default
			// equality.
			hashCom = new Hashtable();
			hashCom.Add("P", "Próprio");
			hashCom.Add("T", "Terceiro");
			_globalCodeFields.Add("INFCTENORM_RODO_VEIC_TPPROP", hashCom);

			hashCom = new Hashtable();
			hashCom.Add("0", "Tração");
			hashCom.Add("1", "Reboque");
			_globalCodeFields.Add("INFCTENORM_RODO_VEIC_TPVEIC", hashCom);

			// "00" means not applicable in both the TPROD and TPCAR tables.
			hashCom = new Hashtable();
			hashCom.Add("00", "não aplicável");
			hashCom.Add("01", "Truck");
			hashCom.Add("02", "Toco");
			hashCom.Add("03", "Cavalo Mecânico");
			hashCom.Add("04", "VAN");
			hashCom.Add("05", "Utilitário");
			hashCom.Add("06", "Outros");
			_globalCodeFields.Add("INFCTENORM_RODO_VEIC_TPROD", hashCom);
 
			hashCom = new Hashtable();
			hashCom.Add("00", "não aplicável");
			hashCom.Add("01", "Aberta");
			hashCom.Add("02", "Fechada/Baú");
			hashCom.Add("03", "Granelera");
			hashCom.Add("04", "Porta Container");
			hashCom.Add("05", "Sider");
			_globalCodeFields.Add("INFCTENORM_RODO_VEIC_TPCAR", hashCom);

			hashCom = new Hashtable();
			hashCom.Add("0", "Interior");
			hashCom.Add("1", "Cabotagem");
			_globalCodeFields.Add("INFCTENORM_AQUAV_TPNAV", hashCom);

			// One-letter direction codes for the waterway mode.
			hashCom = new Hashtable();
			hashCom.Add("N", "Norte");
			hashCom.Add("L", "Leste");
			hashCom.Add("S", "Sul");
			hashCom.Add("O", "Oeste");
			_globalCodeFields.Add("INFCTENORM_AQUAV_DIREC", hashCom);

			// No entries for "3" or "4"; only the four listed codes have labels.
			hashCom = new Hashtable();
			hashCom.Add("0", "Próprio");
			hashCom.Add("1", "Mútuo");
			hashCom.Add("2", "Rodoferroviário");
			hashCom.Add("5", "Rodoviário");
			_globalCodeFields.Add("INFCTENORM_FERROV_TPTRAF", hashCom);

			hashCom = new Hashtable();
			hashCom.Add("00", "Declaração");
			hashCom.Add("99", "Outros");
			// Uses the indexer rather than Add, so a repeated key would overwrite instead of
			// throwing. The key is an output name of the original-document attributes, and the two
			// entries match the "infOutros.DOCORIG_TPDOC" table.
			_globalCodeFields["DOCORIG_TPDOC"] = hashCom;
		}

		private static void LoadOriginalAttributes()
		{
			// Values come from the original-document part of the layout. Prefixes such as infNF,
			// infOutros and idDocAntPap all feed the shared DOCORIG_ names, e.g. each "nDoc"
			// becomes DOCORIG_NDOC.
			_originalAttributes = new Dictionary<String, String>();

			/* Informações dos Outros Documentos / País Papel */
			_originalAttributes["infNF.nRoma"] = "DOCORIG_NROMA";
			// infNF covers the paper-invoice fields. Its tpDoc, like the tpDoc of infNFe,
			// infOutros, idDocAntPap and idDocAntEle, becomes DOCORIG_TPDOC.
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

			// Pickup-location CNPJ and CPF merge into DOCORIG_CPFCNPJ, the same name emiDocAnt
			// uses below.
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

			/* Informações dos Outros Documentos / País Eletrônico */
			_originalAttributes["infNFe.chave"] = "DOCORIGELE_CHAVE";
			// The electronic key goes to DOCORIGELE_CHAVE, which idDocAntEle.chave shares.
			_originalAttributes["infNFe.PIN"] = "DOCORIGELE_PIN";
			_originalAttributes["infNFe.tpDoc"] = "DOCORIG_TPDOC";

			_originalAttributes["infOutros.tpDoc"] = "DOCORIG_TPDOC";
			// descOutros and vDocFisc appear only under infOutros.
			_originalAttributes["infOutros.descOutros"] = "DOCORIG_DESCOUTROS";
			_originalAttributes["infOutros.nDoc"] = "DOCORIG_NDOC";
			_originalAttributes["infOutros.dEmi"] = "DOCORIG_DEMI";
			_originalAttributes["infOutros.vDocFisc"] = "DOCORIG_VDOCFISC";

			// The issuer of the earlier document shares DOCORIG_ names with the pickup location,
			// e.g. both map xNome to DOCORIG_XNOME.
			_originalAttributes["emiDocAnt.CNPJ"] = "DOCORIG_CPFCNPJ";
			_originalAttributes["emiDocAnt.CPF"] = "DOCORIG_CPFCNPJ";
			_originalAttributes["emiDocAnt.IE"] = "DOCORIG_IE";
			_originalAttributes["emiDocAnt.UF"] = "DOCORIG_UF";
			_originalAttributes["emiDocAnt.xNome"] = "DOCORIG_XNOME";

			// Paper earlier-document fields, where subser maps to DOCORIG_SUBSER; the codes for
			// its tpDoc are labelled in LoadOriginalFields.
			_originalAttributes["idDocAntPap.tpDoc"] = "DOCORIG_TPDOC";
			_originalAttributes["idDocAntPap.serie"] = "DOCORIG_SERIE";
			_originalAttributes["idDocAntPap.subser"] = "DOCORIG_SUBSER";
			_originalAttributes["idDocAntPap.nDoc"] = "DOCORIG_NDOC";
			_originalAttributes["idDocAntPap.dEmi"] = "DOCORIG_DEMI";

			// The electronic earlier document maps only a key and a tpDoc.
			_originalAttributes["idDocAntEle.chave"] = "DOCORIGELE_CHAVE";
			_originalAttributes["idDocAntEle.tpDoc"] = "DOCORIG_TPDOC";
		}
		private static void LoadOriginalArrayListTypes()
		{
			// "idDocAnt" is listed here along with its paper and electronic variants, each bound
			// to its own value-object type.
			_originalArrayListTypes = new Dictionary<String, Type>
				{
                    { "infNF", typeof(CTeInfNF103VO) },
                    { "infNFe", typeof(CTeInfNFe103VO) },
					{ "infOutros", typeof(CTeInfOutros103VO) },
					{ "idDocAnt", typeof(CTeIdDocAnt103VO) },
					{ "idDocAntPap", typeof(CTeIdDocAntPap103VO) },
                    { "idDocAntEle", typeof(CTeIdDocAntEle103VO) }
                };
		}
		/// <summary>
		/// The keys join an element prefix with the output name, because several elements map tpDoc
		/// to the same DOCORIG_TPDOC and only the prefix keeps their code lists apart.
		/// </summary>
		private static void LoadOriginalFields()
		{
			_originalCodeFields = new Dictionary<String, Hashtable>();

			/* Informações dos Outros Documentos / País Papel */
			Hashtable hashCom = new Hashtable();
			// Paper earlier-document types run from "00" to "12" plus "99", e.g. "03" to "NF mod
			// 7".
			hashCom.Add("00", "CTRC");
			hashCom.Add("01", "CTAC");
			hashCom.Add("02", "ACT");
			hashCom.Add("03", "NF mod 7");
			hashCom.Add("04", "NF mod 27");
			hashCom.Add("05", "CAN");
			hashCom.Add("06", "CTMC");
			hashCom.Add("07", "ATRE");
			hashCom.Add("08", "DTA");
			hashCom.Add("09", "CAI");
			hashCom.Add("10", "CPI");
			hashCom.Add("11", "CA");
			hashCom.Add("12", "TIF");
			hashCom.Add("99", "Outros");
			// Indexer assignment, so re-running this line would replace the table instead of
			// throwing.
			_originalCodeFields["idDocAntPap.DOCORIG_TPDOC"] = hashCom;

			/* Informações dos Outros Documentos / Outros */
			hashCom = new Hashtable();
			// The infOutros list holds only "00" and "99".
			hashCom.Add("00", "Declaração");
			hashCom.Add("99", "Outros");
			_originalCodeFields["infOutros.DOCORIG_TPDOC"] = hashCom;
		}

		private static void LoadRoadAttributes()
		{
			_roadAttributes = new Dictionary<String, String>();

			// Fields of the "veicNovos" element, which the global array-list table binds to
			// CTeVeicNovos103VO, map under INFCTENORM_VEICNOVOS_.
			_roadAttributes["veicNovos.chassi"] = "INFCTENORM_VEICNOVOS_CHASSI";
			_roadAttributes["veicNovos.cCor"] = "INFCTENORM_VEICNOVOS_CCOR";
			_roadAttributes["veicNovos.xCor"] = "INFCTENORM_VEICNOVOS_XCOR";
			_roadAttributes["veicNovos.cMod"] = "INFCTENORM_VEICNOVOS_CMOD";
			_roadAttributes["veicNovos.vUnit"] = "INFCTENORM_VEICNOVOS_VUNIT";
			_roadAttributes["veicNovos.vFrete"] = "INFCTENORM_VEICNOVOS_VFRETE";
		}

		private static void LoadRailRoadAttributes()
		{
			// The initializer uses Add, so a repeated key would throw. detVagDCL and detVag map to
			// the same DETVAG names, and contDCL and contVag share the CONTVAG names, while the
			// two seal prefixes keep distinct names.
			_railRodAttributes = new Dictionary<String, String>
				{
					/* Informações Normais / Documento Ferroviario / Empresa Transportes ferroviários (Correntes) */
					{"DCL.serie", "INFCTENORM_FERROV_DCL_SERIE"},
					{"DCL.nDCL", "INFCTENORM_FERROV_DCL_NDCL"},
					{"DCL.dEmi", "INFCTENORM_FERROV_DCL_DEMI"},
					{"DCL.qVag", "INFCTENORM_FERROV_DCL_QVAG"},
					{"DCL.pCalc", "INFCTENORM_FERROV_DCL_PCALC"},
					{"DCL.vTar", "INFCTENORM_FERROV_DCL_VTAR"},
					{"DCL.vFrete", "INFCTENORM_FERROV_DCL_VFRETE"},
					{"DCL.vSAcess", "INFCTENORM_FERROV_DCL_VSACESS"},
					{"DCL.vTServ", "INFCTENORM_FERROV_DCL_VTSERV"},
					{"DCL.idTrem", "INFCTENORM_FERROV_DCL_IDTREM"},

					{"detVagDCL.nVag", "INFCTENORM_FERROV_DETVAG_NVAG"},
					{"detVagDCL.cap", "INFCTENORM_FERROV_DETVAG_CAP"},
					{"detVagDCL.tpVag", "INFCTENORM_FERROV_DETVAG_TPVAG"},
					{"detVagDCL.pesoR", "INFCTENORM_FERROV_DETVAG_PESOR"},
					{"detVagDCL.pesoBC", "INFCTENORM_FERROV_DETVAG_PESOBC"},

					{"lacDetVagDCL.nLacre", "INFCTENORM_FERROV_DCL_DETVAGDCL_LACDETVAGDCL_NLACRE"},

					{"contDCL.nCont", "INFCTENORM_FERROV_DETVAG_CONTVAG_NCONT"},
					{"contDCL.dPrev", "INFCTENORM_FERROV_DETVAG_CONTVAG_DPREV"},

					/* Informações Normais / Documento Ferroviario / Empresa Transportes ferroviários (Vagões) */
					{"detVag.nVag", "INFCTENORM_FERROV_DETVAG_NVAG"},
					{"detVag.cap", "INFCTENORM_FERROV_DETVAG_CAP"},
					{"detVag.tpVag", "INFCTENORM_FERROV_DETVAG_TPVAG"},
					{"detVag.pesoR", "INFCTENORM_FERROV_DETVAG_PESOR"},
					{"detVag.pesoBC", "INFCTENORM_FERROV_DETVAG_PESOBC"},

					{"lacDetVag.nLacre", "INFCTENORM_FERROV_DETVAG_LACDETVAG_NLACRE"},
					 
					{"contVag.nCont", "INFCTENORM_FERROV_DETVAG_CONTVAG_NCONT"},
					{"contVag.dPrev", "INFCTENORM_FERROV_DETVAG_CONTVAG_DPREV"}
				};
		}
		private static void LoadRailRoadArrayListTypes()
		{
            // Binds the rail repeating groups to their value-object types; the DCL-side groups
            // have their own types even where their fields share output names with the wagon side.
            _railRoadArrayListTypes = new Dictionary<String, Type>
				{
                    { "lacDetVag", typeof(CTeLacDetVag103VO) },
                    { "contVag", typeof(CTeContVag103VO) },
                    { "detVagDCL", typeof(CTeDetVagDCL103VO) },
                    { "lacDetVagDCL", typeof(CTeLacDetVagDCL103VO) },
                    { "contDCL", typeof(CTeContDCL103VO) }
                };
		}
	}
}
