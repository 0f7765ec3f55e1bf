/*
 * Builds, once per process, static lookup tables for CT-e 4.00 documents: dotted source paths such
 * as "ide.modal" mapped to uppercase target names, repeating-group names mapped to value-object
 * types, code-to-label tables, and leaf element names mapped to mask kinds. The static constructor
 * fills every table by calling one loader per field before any member is first used. The public
 * static properties then hand out those same shared instances. Tables are split by scope into
 * Global, WayWater, Original, Road and Multi groups. Code tables are keyed by the same target
 * names that the attribute tables produce, which is how a mapped field is paired with its labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{ 
    /// <summary>
    /// Holds no instance state: every member is static, so all callers share one copy of each table
    /// for the life of the AppDomain.
    /// </summary>
    public class CTe400Mapper {
        /// <summary>
        /// Keys are bare leaf names with no parent prefix, unlike the dotted keys of the attribute
        /// tables, so one entry such as "CNPJ" is not tied to emit, rem or any other group. Keys
        /// compare case-sensitively under the default string comparer.
        /// </summary>
        private static IDictionary<string, MaskTypeEnum> _maskedFields;
        /// <summary>
        /// Holds the peri group's dotted paths apart from GlobalAttributes, which has no peri keys.
        /// The targets follow the INFCTENORM_INFMODAL_AEREO_ naming used by the aereo entries
        /// there.
        /// </summary>
        private static IDictionary<string, string> _dangerousAttributes;
        /// <summary>
        /// Maps a repeating group's name to the value-object type for one item of that group. The
        /// same names appear as prefixes of attribute keys, for example "occ" here and "occ.nOcc"
        /// in GlobalAttributes.
        /// </summary>
        private static IDictionary<string, Type> _globalArrayListTypes;
        /// <summary>
        /// Dotted "group.element" paths to uppercase target names, covering every modal type.
        /// Several paths may share one target, and a target may also be a key of GlobalCodeFields.
        /// </summary>
        private static IDictionary<string, string> _globalAttributes;
        /// <summary>
        /// The outer key is a target name from GlobalAttributes; the inner Hashtable maps a raw
        /// code string to its label. Hashtable keys compare by object equality, so the string "01"
        /// and the integer 1 are different keys.
        /// </summary>
        private static IDictionary<string, Hashtable> _globalCodeFields;

        /// <summary>
        /// Holds a plain "infDoc" entry as well as dotted "infDoc.infNF"-style entries; the dotted
        /// ones also appear in GlobalArrayListTypes with the same types.
        /// </summary>
        private static IDictionary<string, Type> _wayWaterlArrayListTypes;
        /// <summary>
        /// Three-part paths under detCont and infDoc, mapped to AQUAV_DETCONT targets.
        /// GlobalAttributes has no key in this three-part form.
        /// </summary>
        private static IDictionary<string, string> _wayWaterAttributes;

        /// <summary>
        /// Repeating-group types for the idDocAnt family only.
        /// </summary>
        private static IDictionary<string, Type> _originalArrayListTypes;
        /// <summary>
        /// Two-part paths for original documents, mapped to DOCORIG_ or DOCORIGELE_ targets. Many
        /// paths share one target: tpDoc under six different groups all map to DOCORIG_TPDOC.
        /// </summary>
        private static IDictionary<string, string> _originalAttributes;
        /// <summary>
        /// Keyed by "group.TARGET" rather than by the bare target. DOCORIG_TPDOC and DOCORIG_MOD
        /// are fed from several groups whose code lists differ, so each group needs its own table.
        /// </summary>
        private static IDictionary<string, Hashtable> _originalCodeFields;

        /// <summary>
        /// Holds only the veicNovos fields. Their repeating-group type lives in
        /// GlobalArrayListTypes, not in a road-specific table.
        /// </summary>
        private static IDictionary<string, string> _roadAttributes;

        /// <summary>
        /// Holds the single infCTeMultimodal group type; its only attribute key is in
        /// MultiAttributes.
        /// </summary>
        private static IDictionary<string, Type> _multiArrayListTypes;
        private static IDictionary<string, string> _multiAttributes;

        /// <summary>
        /// Each getter and setter hands out or replaces the shared instance directly. A caller that
        /// adds to the returned dictionary, or assigns a new one, changes what every later reader
        /// sees; assigning null leaves the property null.
        /// </summary>
        public static IDictionary<string, MaskTypeEnum> MaskedFields {
            get { return _maskedFields; }
            set { _maskedFields = value; }
        }

        public static IDictionary<string, string> DangerousAttributes {
            get { return _dangerousAttributes; }
            set { _dangerousAttributes = value; }
        }

        public static IDictionary<string, Type> GlobalArrayListTypes {
            get { return _globalArrayListTypes; }
            set { _globalArrayListTypes = value; }
        }

        public static IDictionary<string, string> GlobalAttributes {
            get { return _globalAttributes; }
            set { _globalAttributes = value; }
        }

        /// <summary>
        /// Replacing this table also drops every code list loaded by LoadGlobalFields, because the
        /// setter swaps the whole outer dictionary.
        /// </summary>
        public static IDictionary<string, Hashtable> GlobalCodeFields {
            get { return _globalCodeFields; }
            set { _globalCodeFields = value; }
        }

        public static IDictionary<string, Type> WayWaterlArrayListTypes {
            get { return _wayWaterlArrayListTypes; }
            set { _wayWaterlArrayListTypes = value; }
        }

        public static IDictionary<string, string> WayWaterAttributes {
            get { return _wayWaterAttributes; }
            set { _wayWaterAttributes = value; }
        }

        public static IDictionary<string, Type> OriginalArrayListTypes {
            get { return _originalArrayListTypes; }
            set { _originalArrayListTypes = value; }
        }

        public static IDictionary<string, string> OriginalAttributes {
            get { return _originalAttributes; }
            set { _originalAttributes = value; }
        }

        /// <summary>
        /// Lookups against this table need the "group.TARGET" form of key; a bare target name such
        /// as "DOCORIG_TPDOC" is not a key here.
        /// </summary>
        public static IDictionary<string, Hashtable> OriginalCodeFields {
            get { return _originalCodeFields; }
            set { _originalCodeFields = value; }
        }

        public static IDictionary<string, string> RoadAttributes {
            get { return _roadAttributes; }
            set { _roadAttributes = value; }
        }

        public static IDictionary<string, Type> MultiArrayListTypes {
            get { return _multiArrayListTypes; }
            set { _multiArrayListTypes = value; }
        }

        public static IDictionary<string, string> MultiAttributes {
            get { return _multiAttributes; }
            set { _multiAttributes = value; }
        }

        /// <summary>
        /// The CLR runs this once, before the first access to any static member. Each loader
        /// creates a new dictionary and assigns it to one field, and none reads another loader's
        /// table, so the order of the calls does not change the results. A duplicate key passed to
        /// Add throws ArgumentException here, which surfaces as TypeInitializationException and
        /// leaves the type unusable for the rest of the AppDomain.
        /// </summary>
        static CTe400Mapper() {
            LoadMaskedFields();
            LoadDangerousAttributes();

            //Global Fields
            LoadGlobalAttributes();
            LoadGlobalArrayListTypes();
            // Runs after the attributes are loaded, but its keys are string literals, so it does
            // not depend on that earlier call even though it is keyed by the targets the
            // attributes produce.
            LoadGlobalFields();

            //WayWater Fields
            LoadWayWaterAttributes();
            LoadWayWaterArrayListTypes();

            //Original Fields
            LoadOriginalAttributes();
            LoadOriginalArrayListTypes();
            // Code lists for original documents are kept apart from GlobalCodeFields, which has
            // its own bare DOCORIG_TPDOC table listing only 00 and 99.
            LoadOriginalFields();

            //Road Fields
            LoadRoadAttributes();

            // Multimodal Fields
            LoadMultiAttributes();
            LoadMultiArrayListTypes();
        }

        /// <summary>
        /// Tags nine leaf names. CNPJ, CPF and CEP get their own mask kinds, dhEmi and dEmi are
        /// DateTime, and dProg, dPrev, dVig and dPrevAereo are Date. A leaf not listed, such as
        /// dIni or dVenc, has no entry: the Dictionary indexer throws KeyNotFoundException for it,
        /// while TryGetValue returns false.
        /// </summary>
        private static void LoadMaskedFields() {
            _maskedFields = new Dictionary<string, MaskTypeEnum>() {
                {"CNPJ", MaskTypeEnum.CNPJ},
                {"CPF", MaskTypeEnum.CPF},
                {"dhEmi", MaskTypeEnum.DateTime},
                {"dProg", MaskTypeEnum.Date},
                {"dPrev", MaskTypeEnum.Date},
                {"CEP", MaskTypeEnum.CEP},
                {"dVig", MaskTypeEnum.Date},
                {"dPrevAereo", MaskTypeEnum.Date},
                {"dEmi", MaskTypeEnum.DateTime}
            };

        }

        /// <summary>
        /// Uses the index-initializer form, so a repeated key silently overwrites the earlier
        /// value. The Add-based initializers elsewhere throw on a repeated key instead.
        /// </summary>
        private static void LoadDangerousAttributes() {
            _dangerousAttributes = new Dictionary<string, string>
            {
                ["peri.nONU"] = "INFCTENORM_INFMODAL_AEREO_PERI_NONU",
                ["peri.qTotEmb"] = "INFCTENORM_INFMODAL_AEREO_PERI_QTOTEMB",
                ["infTotAP.qTotProd"] = "INFCTENORM_INFMODAL_AEREO_PERI_INFTOTAP_QTOTPROD",
                ["infTotAP.uniAP"] = "INFCTENORM_INFMODAL_AEREO_PERI_INFTOTAP_UNIAP",
            };
        }


        /// <summary>
        /// Builds one Hashtable of code-to-label pairs per coded target and stores it under that
        /// target's name. The variable codes is pointed at a fresh Hashtable before each Add, so
        /// every target keeps its own instance rather than sharing one.
        /// </summary>
        private static void LoadGlobalFields() {
            _globalCodeFields = new Dictionary<string, Hashtable>();

            #region IDE ( Identificação )
            // ide.modal maps to IDE_MODAL in GlobalAttributes. For a raw value of "02", this
            // table's indexer returns "Aéreo". For a code that is not listed, such as "07", the
            // Hashtable indexer returns null rather than throwing.
            var codes = new Hashtable()
            {
                {"01", "Rodoviário"},
                {"02", "Aéreo"},
                {"03", "Aquaviário"},
                {"04", "Ferroviário"},
                {"05", "Dutoviário"},
                {"06", "Multimodal"}
            };
            // Add throws ArgumentException if the key is already present, so each target name can
            // be registered only once in this method.
            _globalCodeFields.Add("IDE_MODAL", codes);

            //tpCTe
            codes = new Hashtable()
            {
                {"0", "Normal" },
                {"1", "Complemento" },
                {"2", "Anulador" },
                {"3", "Substituição" }
            };
            _globalCodeFields.Add("IDE_TPCTE", codes);

            //tpServ
            codes = new Hashtable()
            {
                {"0", "Normal" },
                {"1", "Subcontratação" },
                {"2", "Redespacho" },
                {"3", "Redespacho intermediário" },
                {"4", "Serviço Vinculado a Multimodal" }
            };
            _globalCodeFields.Add("IDE_TPSERV", codes);

            //toma
            codes = new Hashtable()
            {
                {"0", "Remetente" },
                {"1", "Expedidor" },
                {"2", "Recebedor" },
                {"3", "Destinatário" },
                {"4", "Outros" }
            };
            // Serves both toma3.toma and toma4.toma, since both paths map to IDE_TOMA_TOMA.
            _globalCodeFields.Add("IDE_TOMA_TOMA", codes);

            codes = new Hashtable()
            {
                {"0", "Pago" },
                {"1", "A Pagar" },
                {"2", "Outros" }
            };
            _globalCodeFields.Add("IDE_FORPAG", codes);

            #endregion

            #region Rodoviário

            codes = new Hashtable()
            {
                {"0", "Não" },
                {"1", "Sim" }
            };
            // String keys only: "1" yields "Sim", but an integer 1 or a value with surrounding
            // spaces finds no entry.
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_LOTA", codes);
            #endregion

            #region Seguro
            codes = new Hashtable()
            {
                {"0", "Remetente" },
                {"1", "Expedidor" },
                {"2", "Recebedor" },
                {"3", "Destinatário" },
                {"4", "Emitente" },
                {"5", "Tomador" }
            };
            _globalCodeFields.Add("INFCTENORM_SEG_RESPSEG", codes);
            #endregion

            #region ICMS
            //cst
            codes = new Hashtable()
            {
                {"00", "Tributação normal ICMS" },
                {"20", "Tributação com BC reduzida do ICMS" },
                {"40", "ICMS isenção" },
                {"41", "ICMS não tributada" },
                {"51", "ICMS diferido" },
                {"60", "ICMS cobrado anteriormente por substituição tributária" },
                {"90", "ICMS outros" }
            };
            // Every ICMS group in GlobalAttributes sends its CST to IMP_ICMS_ICMS_CST, so this
            // single table labels the code whichever group is present. For example, "60" yields
            // the substituição tributária label.
            _globalCodeFields.Add("IMP_ICMS_ICMS_CST", codes);

            //indSN
            codes = new Hashtable()
            {
                {"1", "Sim" }
            };
            // Only "1" is listed, so any other indSN value gets null from the Hashtable indexer.
            _globalCodeFields.Add("IMP_ICMS_ICMS_INDSN", codes);
            #endregion

            #region Carga
            codes = new Hashtable()
            {
                {"00", "M3" },
                {"01", "KG" },
                {"02", "TON" },
                {"03", "UN" },
                {"04", "LITRO" },
                {"05", "MMBTU" }
            };
            // Keys are two-digit strings: "01" yields "KG", while "1" finds nothing.
            _globalCodeFields.Add("INFCTENORM_INFCARGA_INFQ_CUNID", codes);
            #endregion

            #region Modal Rodoviario

            //tpProp - Tipo Propriedade do Veículo
            codes = new Hashtable()
            {
                {"P", "Próprio" },
                {"T", "Terceiro" }
            };
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPPROP", codes);

            //tpVeic
            codes = new Hashtable()
            {
                {"0", "Tração" },
                {"1", "Reboque" }
            };
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPVEIC", codes);

            //tpRod
            codes = new Hashtable()
            {
                {"00", "não aplicável" },
                {"01", "Truck" },
                {"02", "Toco" },
                {"03", "Cavalo Mecânico" },
                {"04", "VAN" },
                {"05", "Utilitário" },
                {"06", "Outros" }
            };
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPROD", codes);

            //tpCar
            codes = new Hashtable()
            {
                {"00", "não aplicável" },
                {"01", "Aberta" },
                {"02", "Fechada/Baú" },
                {"03", "Granelera" },
                {"04", "Porta Container" },
                {"05", "Sider" }
            };
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPCAR", codes);
            #endregion

            #region Modal Aéreo
            //CL
            codes = new Hashtable()
            {
                {"M", "Tarifa Mínima" },
                {"G", "Tarifa Geral" },
                {"E", "Tarifa Específica" }
            };
            // Keys are single uppercase letters; a lowercase "m" does not match "M".
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_TARIFA_CL", codes);

            //CINFMANU
            codes = new Hashtable()
            {
                {"01", "01" },
                {"02", "02" },
                {"03", "03" },
                {"04", "04" },
                {"05", "05" },
                {"06", "06" },
                {"07", "07" },
                {"08", "08" },
                {"09", "09" },
                {"10", "10" },
                {"11", "11" },
                {"12", "12" },
                {"13", "13" },
                {"14", "14" },
                {"15", "15" },
                {"99", "99" }
            };
            // Each code maps to itself, so a lookup returns the same text. The table still limits
            // labelled values to 01 through 15 and 99.
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU", codes);
            #endregion

            #region Modal Aquaviário

            //tpNav
            codes = new Hashtable()
            {
                {"0", "Interior" },
                {"1", "Cabotagem" }
            };
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_TPNAV", codes);

            //direc
            codes = new Hashtable()
            {
                {"N", "Norte" },
                {"L", "Leste" },
                {"S", "Sul" },
                {"O", "Oeste" }
            };
            // Keys are the single-letter direction codes; targets come from aquav.direc in
            // GlobalAttributes.
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_DIREC", codes);

            #endregion

            #region Modal Ferroviário

            //tpTraf
            codes = new Hashtable()
            {
                {"0", "Próprio" },
                {"1", "Mútuo" },
                {"2", "Rodoferroviário" },
                {"3", "Rodoviário" }
            };
            _globalCodeFields.Add("INFCTENORM_INFMODAL_FERROV_TPTRAF", codes);


            #endregion

            #region Docs. Originarios
            codes = new Hashtable()
            {
                {"00", "Declaração" },
                {"99", "Outros" }
            };
            // Set through the indexer instead of Add, so it would replace an existing entry rather
            // than throw. This bare DOCORIG_TPDOC table is separate from the group-qualified
            // tables in OriginalCodeFields.
            _globalCodeFields["DOCORIG_TPDOC"] = codes;
            #endregion

            #region Multimodal
            codes = new Hashtable()
            {
                {"1", "Ferrovia de Origem" },
                {"2", "Ferrovia de Destino" }
            };
            // Paired with trafMut.respFat in GlobalAttributes, although it sits in the Multimodal
            // region.
            _globalCodeFields.Add("INFCTENORM_INFMODAL_FERROV_TRAFMUT_RESPFAT", codes);
            codes = new Hashtable()
            {
                {"1", "Ferrovia de Origem" },
                {"2", "Ferrovia de Destino" }
            };
            // Holds the same pairs as the respFat table, but as a separate Hashtable instance, so
            // changing one at run time leaves the other as it is.
            _globalCodeFields.Add("INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERREMI", codes);
            #endregion
        }

        /// <summary>
        /// Fills the table through the indexer, so a repeated key keeps only its last assignment.
        /// Keys use each group's own spelling and case, for example "ObsCont", "Comp" and "ICMS00".
        /// Targets are uppercase names that usually, but not always, follow the path.
        /// </summary>
        private static void LoadGlobalAttributes() {
            _globalAttributes = new Dictionary<string, string>();

            #region infCteComp - Chave do CT-e Complementado
            // The target carries a ".0" suffix, unlike the other targets in this table.
            _globalAttributes["infCteComp.chCTe"] = "INFCTECOMP_CHAVE.0";
            #endregion 

            #region IDE - Identificação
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
            _globalAttributes["ide.indGlobalizado"] = "IDE_INDGLOBALIZADO";
            _globalAttributes["ide.cMunEnv"] = "IDE_CMUNENV";
            _globalAttributes["ide.xMunEnv"] = "IDE_XMUNENV";
            _globalAttributes["ide.UFEnv"] = "IDE_UFENV";
            _globalAttributes["ide.modal"] = "IDE_MODAL";
            _globalAttributes["ide.tpServ"] = "IDE_TPSERV";
            _globalAttributes["ide.cMunIni"] = "IDE_CMUNINI";
            // Targets do not always echo the source: xMunIni goes to IDE_ORIGEM and xMunFim to
            // IDE_DESTINO, so search for these entries by value.
            _globalAttributes["ide.xMunIni"] = "IDE_ORIGEM";
            _globalAttributes["ide.UFIni"] = "IDE_UFINI";
            _globalAttributes["ide.cMunFim"] = "IDE_CMUNFIM";
            _globalAttributes["ide.xMunFim"] = "IDE_DESTINO";
            _globalAttributes["ide.UFFim"] = "IDE_UFFIM";
            _globalAttributes["ide.retira"] = "IDE_RETIRA";
            _globalAttributes["ide.xDetRetira"] = "IDE_XDETRETIRA";
            _globalAttributes["ide.indIEToma"] = "IDE_INDIETOMA";
            // These ide paths write targets outside the IDE_ prefix: nProt and nProtCold go to
            // PROTCTE_INFPROT_ names, and msgRePrint goes to MSG_REPRINT.
            _globalAttributes["ide.nProt"] = "PROTCTE_INFPROT_NPROT";
            _globalAttributes["ide.nProtCold"] = "PROTCTE_INFPROT_NPROTCOLD";
            _globalAttributes["ide.msgRePrint"] = "MSG_REPRINT";
            _globalAttributes["ide.dhCont"] = "IDE_DHCONT";
            _globalAttributes["ide.xJust"] = "IDE_XJUST";
            #endregion

            #region IDE - Identificação - Toma
            // toma3.toma and toma4.toma share one target, which is also keyed in GlobalCodeFields,
            // so either group's code gets the same labels.
            _globalAttributes["toma3.toma"] = "IDE_TOMA_TOMA";
            _globalAttributes["toma4.toma"] = "IDE_TOMA_TOMA";
            // CNPJ and CPF write the same combined target, so whichever of the two elements is
            // present fills IDE_TOMA4_CPFCNPJ.
            _globalAttributes["toma4.CNPJ"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.CPF"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.IE"] = "IDE_TOMA4_IE";
            _globalAttributes["toma4.xNome"] = "IDE_TOMA4_XNOME";
            _globalAttributes["toma4.xFant"] = "IDE_TOMA4_XFANT";
            _globalAttributes["toma4.fone"] = "IDE_TOMA4_FONE";
            _globalAttributes["toma4.email"] = "IDE_TOMA4_EMAIL";
            #endregion

            #region IDE - Identificação - EnderToma 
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
            _globalAttributes["enderToma.email"] = "IDE_TOMA4_ENDERTOMA_XPAIS";

            // endereco and enderecoLogradouro sit beside the plain address elements and get
            // targets of their own, ENDERECO and ENDERECO_LOGRADOURO.
            _globalAttributes["enderToma.endereco"] = "IDE_TOMA4_ENDERTOMA_ENDERECO";
            _globalAttributes["enderToma.enderecoLogradouro"] = "IDE_TOMA4_ENDERTOMA_ENDERECO_LOGRADOURO";
            #endregion


            #region Compl - Complemento
            _globalAttributes["compl.xCaracAd"] = "COMPL_XCARACAD";
            _globalAttributes["compl.xCaracSer"] = "COMPL_XCARACSER";
            _globalAttributes["compl.xEmi"] = "COMPL_XEMI";
            _globalAttributes["compl.origCalc"] = "COMPL_ORIGCALC";
            _globalAttributes["compl.destCalc"] = "COMPL_DESTCALC";
            _globalAttributes["compl.xObs"] = "COMPL_XOBS";
            #endregion

            #region Fluxo - [UF] UFPer é o fluxo da viagem
            // Keys under fluxo and pass map to COMPL_FLUXO_ targets. pass is also registered in
            // GlobalArrayListTypes with CTePass400VO.
            _globalAttributes["fluxo.xOrig"] = "COMPL_FLUXO_XORIG";
            _globalAttributes["fluxo.xDest"] = "COMPL_FLUXO_XDEST";
            _globalAttributes["fluxo.xRota"] = "COMPL_FLUXO_XROTA";
            _globalAttributes["pass.xPass"] = "COMPL_FLUXO_PASS_XPASS";
            #endregion

            #region Entrega 

            #region Entrega SemData
            // Each delivery variant has its own target for tpPer or tpHor, so semData, comData and
            // noPeriodo never share a field, and neither do semHora, comHora and noInter.
            _globalAttributes["semData.tpPer"] = "COMPL_ENTREGA_SEMDATA_TPPER";
            #endregion

            #region Entrega ComData
            _globalAttributes["comData.tpPer"] = "COMPL_ENTREGA_COMDATA_TPPER";
            // MaskedFields lists dProg as Date, matching this leaf.
            _globalAttributes["comData.dProg"] = "COMPL_ENTREGA_COMDATA_DPROG";
            #endregion

            #region Entrega NoPeriodo
            _globalAttributes["noPeriodo.tpPer"] = "COMPL_ENTREGA_NOPERIODO_TPPER";
            _globalAttributes["noPeriodo.dIni"] = "COMPL_ENTREGA_NOPERIODO_DINI";
            _globalAttributes["noPeriodo.dFim"] = "COMPL_ENTREGA_NOPERIODO_DFIM";
            #endregion

            #region Entrega SemHora
            _globalAttributes["semHora.tpHor"] = "COMPL_ENTREGA_SEMHORA_TPHOR";
            #endregion

            #region Entrega ComHora
            _globalAttributes["comHora.tpHor"] = "COMPL_ENTREGA_COMHORA_TPHOR";
            _globalAttributes["comHora.hProg"] = "COMPL_ENTREGA_COMHORA_HPROG";
            #endregion

            #region Entrega NoInter
            _globalAttributes["noInter.tpHor"] = "COMPL_ENTREGA_NOINTER_TPHOR";
            _globalAttributes["noInter.hIni"] = "COMPL_ENTREGA_NOINTER_HINI";
            _globalAttributes["noInter.hFim"] = "COMPL_ENTREGA_NOINTER_HFIM";
            #endregion

            #endregion [* infCTE-> comp -> entrega -> semData,comData,NoPeriodo, semHora, comHora, noInter]

            #region ObsCont - Observações de interesse do Contribuinte
            _globalAttributes["ObsCont.xCampo"] = "COMPL_OBSCONT_XCAMPO";
            _globalAttributes["ObsCont.xTexto"] = "COMPL_OBSCONT_XTEXTO";
            #endregion

            #region ObsFisco - Observações do Fisco
            _globalAttributes["ObsFisco.xCampo"] = "COMPL_OBSFISCO_XCAMPO";
            _globalAttributes["ObsFisco.xTexto"] = "COMPL_OBSFISCO_XTEXTO";
            #endregion

            #region infCTENorm [-> EMIT]

            #region Emit - Dados do Emitente do CT-e
            _globalAttributes["emit.CNPJ"] = "EMIT_CNPJ";
            _globalAttributes["emit.IE"] = "EMIT_IE";
            _globalAttributes["emit.IEST"] = "EMIT_IEST";
            _globalAttributes["emit.xNome"] = "EMIT_XNOME";
            _globalAttributes["emit.xFant"] = "EMIT_XFANT";
            #endregion

            #region EnderEmit - Endereço
            _globalAttributes["enderEmit.xLgr"] = "EMIT_ENDEREMIT_XLGR";
            _globalAttributes["enderEmit.nro"] = "EMIT_ENDEREMIT_NRO";
            _globalAttributes["enderEmit.xCpl"] = "EMIT_ENDEREMIT_XCPL";
            _globalAttributes["enderEmit.xBairro"] = "EMIT_ENDEREMIT_XBAIRRO";
            _globalAttributes["enderEmit.cMun"] = "EMIT_ENDEREMIT_CMUN";
            _globalAttributes["enderEmit.xMun"] = "EMIT_ENDEREMIT_XMUN";
            _globalAttributes["enderEmit.CEP"] = "EMIT_ENDEREMIT_CEP";
            _globalAttributes["enderEmit.UF"] = "EMIT_ENDEREMIT_UF";
            _globalAttributes["enderEmit.fone"] = "EMIT_ENDEREMIT_FONE";
            _globalAttributes["enderEmit.endereco"] = "EMIT_ENDEREMIT_ENDERECO";
            _globalAttributes["enderEmit.enderecoLogradouro"] = "EMIT_ENDEREMIT_LOGRADOURO";
            #endregion

            #endregion [* infCTENorm -> EMIT]  

            #region infCTENorm [--> REM,EXPED,RECEB,DEST]

            #region REM - INFORMAÇÕES DO REMETENTE DA CARGA
            // Each party has two kinds of document-number keys. CNPJ_COLD and CPF_COLD keep
            // separate targets, while CNPJ and CPF both write the combined _CPFCNPJ target. The
            // same pattern repeats for exped, receb, dest and tomador.
            _globalAttributes["rem.CNPJ_COLD"] = "REM_CNPJ";
            _globalAttributes["rem.CPF_COLD"] = "REM_CPF";
            _globalAttributes["rem.CNPJ"] = "REM_CPFCNPJ";
            _globalAttributes["rem.CPF"] = "REM_CPFCNPJ";
            _globalAttributes["rem.IE"] = "REM_IE";
            _globalAttributes["rem.xNome"] = "REM_XNOME";
            _globalAttributes["rem.xFant"] = "REM_XFANT";
            _globalAttributes["rem.fone"] = "REM_FONE";
            _globalAttributes["rem.email"] = "REM_EMAIL";
            #endregion

            #region REM - ENDERECO  DO REMETENTE DA CARGA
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
            // The endereco key here maps to the bare REM_ENDERREME name, while the emit and
            // enderToma groups map theirs to names ending in _ENDERECO.
            _globalAttributes["enderReme.endereco"] = "REM_ENDERREME";
            _globalAttributes["enderReme.enderecoLogradouro"] = "REM_ENDERREME_LOGRADOURO";
            #endregion

            #region EXPED - INFORMAÇÕES DO EXPEDIDOR DA CARGA
            _globalAttributes["exped.CNPJ_COLD"] = "EXPED_CNPJ";
            _globalAttributes["exped.CPF_COLD"] = "EXPED_CPF";
            _globalAttributes["exped.CNPJ"] = "EXPED_CPFCNPJ";
            _globalAttributes["exped.CPF"] = "EXPED_CPFCNPJ";
            _globalAttributes["exped.IE"] = "EXPED_IE";
            _globalAttributes["exped.xNome"] = "EXPED_XNOME";
            _globalAttributes["exped.fone"] = "EXPED_FONE";
            _globalAttributes["exped.email"] = "EXPED_EMAIL";
            #endregion

            #region EXPED - ENDEREXPED - Endereço do Expedidor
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
            _globalAttributes["enderExped.endereco"] = "EXPED_ENDEREXPED";
            _globalAttributes["enderExped.enderecoLogradouro"] = "EXPED_ENDEREXPED_LOGRADOURO";
            #endregion

            #region RECEB - Informações do recebedor da carga
            _globalAttributes["receb.CNPJ_COLD"] = "RECEB_CNPJ";
            _globalAttributes["receb.CPF_COLD"] = "RECEB_CPF";
            _globalAttributes["receb.CNPJ"] = "RECEB_CPFCNPJ";
            _globalAttributes["receb.CPF"] = "RECEB_CPFCNPJ";
            _globalAttributes["receb.IE"] = "RECEB_IE";
            _globalAttributes["receb.xNome"] = "RECEB_XNOME";
            _globalAttributes["receb.fone"] = "RECEB_FONE";
            _globalAttributes["receb.email"] = "RECEB_EMAIL";
            #endregion

            #region RECEB - Endereço do Recebedor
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
            _globalAttributes["enderReceb.endereco"] = "RECEB_ENDERRECEB";
            _globalAttributes["enderReceb.enderecoLogradouro"] = "RECEB_ENDERRECEB_LOGRADOURO";
            #endregion

            #region DEST - Informações do Destinatário da CT-e
            _globalAttributes["dest.CNPJ_COLD"] = "DEST_CNPJ";
            _globalAttributes["dest.CPF_COLD"] = "DEST_CPF";
            _globalAttributes["dest.CNPJ"] = "DEST_CPFCNPJ";
            _globalAttributes["dest.CPF"] = "DEST_CPFCNPJ";
            _globalAttributes["dest.IE"] = "DEST_IE";
            _globalAttributes["dest.xNome"] = "DEST_XNOME";
            _globalAttributes["dest.fone"] = "DEST_FONE";
            _globalAttributes["dest.ISUF"] = "DEST_ISUF";
            _globalAttributes["dest.email"] = "DEST_EMAIL";
            #endregion

            #region DEST - Endereço do Destinatario 	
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
            _globalAttributes["enderDest.endereco"] = "DEST_ENDERDEST";
            _globalAttributes["enderDest.enderecoLogradouro"] = "DEST_ENDERDEST_LOGRADOURO";
            #endregion

            #endregion [* infCTENorm -> rem, exped, receb, dest, endereRece, enderDest] 

            #region vPrest - Valores da Prestação de Serviço
            // vPrest paths go to VPREST_ targets; aquav.vPrest has a separate INFCTENORM target,
            // so the two do not collide.
            _globalAttributes["vPrest.vTPrest"] = "VPREST_VTPREST";
            _globalAttributes["vPrest.vRec"] = "VPREST_VREC";
            #endregion

            #region Comp - Componentes do Valor da Prestação
            // Comp is also a repeating group in GlobalArrayListTypes, so these two keys describe
            // one component item.
            _globalAttributes["Comp.xNome"] = "VPREST_COMP_XNOME";
            _globalAttributes["Comp.vComp"] = "VPREST_COMP_VCOMP";
            #endregion

            #region ICMS
            #region ICMS00 - Tributação do ICMS 00 – Tributação normal do ICMS
            // The ICMS variants below are alternatives that all fill one common set of
            // IMP_ICMS_ICMS_ targets. Where two variants share an element name such as vBC, they
            // write the same target.
            _globalAttributes["ICMS00.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS00.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS00.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS00.vICMS"] = "IMP_ICMS_ICMS_VICMS";
            #endregion

            #region ICMS20 - Tributação do ICMS 20 – Tributação com BC reduzida do ICMS
            _globalAttributes["ICMS20.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS20.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMS20.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS20.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS20.vICMS"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMS20.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMS20.cBenef"] = "IMP_ICMS_ICMS_CBENEF";
            #endregion

            #region ICMS45 - Tributação do ICMS 45 – ICMS isenção
            _globalAttributes["ICMS45.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS45.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMS45.cBenef"] = "IMP_ICMS_ICMS_CBENEF";
            #endregion

            #region ICMS60 - Tributação do ICMS 60 – ICMS cobrado anteriormente
            _globalAttributes["ICMS60.CST"] = "IMP_ICMS_ICMS_CST";
            // ICMS60 reuses the generic names: vBCSTRet goes to IMP_ICMS_ICMS_VBC and pICMSSTRet
            // to IMP_ICMS_ICMS_PICMS, while vICMSSTRet keeps its own VICMSSTRET target.
            _globalAttributes["ICMS60.vBCSTRet"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS60.vICMSSTRet"] = "IMP_ICMS_ICMS_VICMSSTRET";
            _globalAttributes["ICMS60.pICMSSTRet"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS60.vCred"] = "IMP_ICMS_ICMS_VCRED";
            _globalAttributes["ICMS60.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMS60.cBenef"] = "IMP_ICMS_ICMS_CBENEF";
            #endregion

            #region ICMS90 - Tributação do ICMS 90 – ICMS Outros
            _globalAttributes["ICMS90.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS90.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMS90.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS90.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS90.vICMS"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMS90.vCred"] = "IMP_ICMS_ICMS_VCRED";
            _globalAttributes["ICMS90.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMS90.cBenef"] = "IMP_ICMS_ICMS_CBENEF";
            #endregion

            #region ICMSOutraUF -Tributação do ICMS par o UF diferente da UF de Origem - UFori>UFde
            _globalAttributes["ICMSOutraUF.CST"] = "IMP_ICMS_ICMS_CST";
            // The OutraUF suffix is dropped in the targets: pRedBCOutraUF goes to PREDBC,
            // vBCOutraUF to VBC, and so on.
            _globalAttributes["ICMSOutraUF.pRedBCOutraUF"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMSOutraUF.vBCOutraUF"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMSOutraUF.pICMSOutraUF"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMSOutraUF.vICMSOutraUF"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMSOutraUF.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMSOutraUF.cBenef"] = "IMP_ICMS_ICMS_CBENEF";
            #endregion

            #region ICMSSN -Tributação do ICMS pelo SIMPLES NACIONAL
            _globalAttributes["ICMSSN.CST"] = "IMP_ICMS_ICMS_CST";
            // indSN's target is keyed in GlobalCodeFields, where only "1" has a label.
            _globalAttributes["ICMSSN.indSN"] = "IMP_ICMS_ICMS_INDSN";
            #endregion
            #endregion

            #region IMP - Informações relativas aos Impostos

            #region infAdFisco - Informações Adicionais de Interesse do Fisco
            _globalAttributes["imp.infAdFisco"] = "IMP_INFADFISCO";
            #endregion

            #region vTotDFe - Valor Total dos Documentos Fiscais
            _globalAttributes["imp.vTotDFe"] = "IMP_VTOTDFE";
            #endregion

            #endregion

            #region INFCARGA - Informações da Carga do CT-e
            _globalAttributes["infCarga.vCarga"] = "INFCTENORM_INFCARGA_VCARGA";
            _globalAttributes["infCarga.proPred"] = "INFCTENORM_INFCARGA_PROPRED";
            _globalAttributes["infCarga.xOutCat"] = "INFCTENORM_INFCARGA_XOUTCAT";
            _globalAttributes["infCarga.vCargaAverb"] = "INFCTENORM_INFCARGA_VCARGAAVERB";
            #endregion [* infCTENorm -> INFCARGA]

            #region InfQ <infCarga> - Informações de carga CT-e
            // infQ is also a repeating group in GlobalArrayListTypes, and cUnid's target has a
            // code table of two-digit unit codes.
            _globalAttributes["infQ.cUnid"] = "INFCTENORM_INFCARGA_INFQ_CUNID";
            _globalAttributes["infQ.tpMed"] = "INFCTENORM_INFCARGA_INFQ_TPMED";
            _globalAttributes["infQ.qCarga"] = "INFCTENORM_INFCARGA_INFQ_QCARGA";
            #endregion

            #region ModalRodoviario

            #region rodo Informações de Modal Rodoviário
            // RNTRC is a single value under rodo, while occ entries belong to the occ repeating
            // group registered in GlobalArrayListTypes.
            _globalAttributes["rodo.RNTRC"] = "INFCTENORM_INFMODAL_RODO_RNTRC";

            #region Informações da Ordem de Coleta associada
            _globalAttributes["occ.serie"] = "INFCTENORM_INFMODAL_RODO_OCC_SERIE";
            _globalAttributes["occ.nOcc"] = "INFCTENORM_INFMODAL_RODO_OCC_NOCC";
            // MaskedFields marks dEmi as DateTime, matching this leaf.
            _globalAttributes["occ.dEmi"] = "INFCTENORM_INFMODAL_RODO_OCC_DEMI";
            #endregion

            #region Identificação da Empresa Emissora da OCC
            // emiOcc targets nest under RODO_OCC_, so they belong to the occ item they appear in.
            _globalAttributes["emiOcc.CNPJ"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CNPJ";
            _globalAttributes["emiOcc.cInt"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CINT";
            _globalAttributes["emiOcc.IE"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_IE";
            _globalAttributes["emiOcc.UF"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_UF";
            _globalAttributes["emiOcc.fone"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_FONE";
            #endregion

            #endregion

            #endregion [* infCTENorm -> rodo]

            #region Aereo

            #region INFCTENORM - INFORMAÇÕES DO MODAL 
            #region aereo Informações de Modal Aéreo
            _globalAttributes["aereo.nMinu"] = "INFCTENORM_INFMODAL_AEREO_NMINU";
            _globalAttributes["aereo.nOCA"] = "INFCTENORM_INFMODAL_AEREO_NOCA";
            // The source leaf is dPrevAereo while the target ends in DPREV; MaskedFields has a
            // dPrevAereo entry matching this key's leaf.
            _globalAttributes["aereo.dPrevAereo"] = "INFCTENORM_INFMODAL_AEREO_DPREV";
            #endregion

            #region natCarga - Natureza da Carga
            _globalAttributes["natCarga.xDime"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_XDIME";
            // Paired with the self-mapping CINFMANU table, so only listed codes get a label.
            _globalAttributes["natCarga.cInfManu"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU";
            #endregion

            #region tarifa - Tarifa
            // CL's target is keyed in GlobalCodeFields with the M, G and E tariff codes.
            _globalAttributes["tarifa.CL"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CL";
            _globalAttributes["tarifa.cTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CTAR";
            _globalAttributes["tarifa.vTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_VTAR";
            #endregion
            #endregion

            #endregion

            #region Aquaviario

            #region INFCTENORM - INFORMAÇÕES DO MODAL AQUAVIARIO 
            _globalAttributes["aquav.vPrest"] = "INFCTENORM_INFMODAL_AQUAV_VPREST";
            _globalAttributes["aquav.vAFRMM"] = "INFCTENORM_INFMODAL_AQUAV_VAFRMM";
            _globalAttributes["aquav.xNavio"] = "INFCTENORM_INFMODAL_AQUAV_XNAVIO";
            // balsa.xBalsa sits among the aquav keys, but balsa is its own repeating group in
            // GlobalArrayListTypes.
            _globalAttributes["balsa.xBalsa"] = "INFCTENORM_INFMODAL_AQUAV_BALSA_XBALSA";
            _globalAttributes["aquav.nViag"] = "INFCTENORM_INFMODAL_AQUAV_NVIAG";
            // direc and tpNav both have code tables in GlobalCodeFields under these exact target
            // names.
            _globalAttributes["aquav.direc"] = "INFCTENORM_INFMODAL_AQUAV_DIREC";
            _globalAttributes["aquav.irin"] = "INFCTENORM_INFMODAL_AQUAV_IRIN";
            _globalAttributes["aquav.tpNav"] = "INFCTENORM_INFMODAL_AQUAV_TPNAV";
            #endregion

            #endregion

            #region Ferroviario

            #region INFCTENORM - INFORMAÇÕES DO MODAL FERROVIÁRIO 00-Direto
            #region ferrov - Informações de Modal Ferroviário - Direta e Rodoferroviária
            // tpTraf is labelled through the FERROV_TPTRAF code table; fluxo has no code table.
            _globalAttributes["ferrov.tpTraf"] = "INFCTENORM_INFMODAL_FERROV_TPTRAF";
            _globalAttributes["ferrov.fluxo"] = "INFCTENORM_INFMODAL_FERROV_FLUXO";
            #endregion
            #endregion

            #region INFCTENORM - INFORMAÇÕES DO  MODAL FERROVIÁRIO 01-Mútuo
            #region trafMut - Informações dos Dados de Origem do CT-e
            // respFat and ferrEmi both have code tables under these targets; vFrete does not.
            _globalAttributes["trafMut.respFat"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_RESPFAT";
            _globalAttributes["trafMut.ferrEmi"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERREMI";
            _globalAttributes["trafMut.vFrete"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_VFRETE";

            #region Informações da chave do CT-e do vagão se Origem Intercâmbio
            _globalAttributes["trafMut.chCTeFerroOrigem"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_CHCTEFERROORIGEM";
            #endregion

            #region ferroEnv - Informações da Ferrovia Envolvida
            // ferroEnv is a repeating group, and enderFerro targets nest under FERROENV_, so each
            // address belongs to one ferroEnv item.
            _globalAttributes["ferroEnv.CNPJ"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_CNPJ";
            _globalAttributes["ferroEnv.cInt"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_CINT";
            _globalAttributes["ferroEnv.IE"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_IE";
            _globalAttributes["ferroEnv.xNome"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_XNOME";
            #endregion

            #region enderFerro - Endereço da Ferrovia Envolvida
            _globalAttributes["enderFerro.xLgr"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_XLGR";
            _globalAttributes["enderFerro.nro"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_NRO";
            _globalAttributes["enderFerro.xCpl"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_XCPL";
            _globalAttributes["enderFerro.xBairro"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_XBAIRRO";
            _globalAttributes["enderFerro.cMun"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_CMUN";
            _globalAttributes["enderFerro.xMun"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_XMUN";
            _globalAttributes["enderFerro.CEP"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_CEP";
            _globalAttributes["enderFerro.UF"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_UF";
            #endregion

            #endregion
            #endregion
            #endregion

            #region Duto
            // duto.dIni and dFim have no MaskedFields entries, unlike the dEmi and dProg leaves.
            _globalAttributes["duto.vTar"] = "INFCTENORM_INFMODAL_DUTO_VTAR";
            _globalAttributes["duto.dIni"] = "INFCTENORM_INFMODAL_DUTO_DINI";
            _globalAttributes["duto.dFim"] = "INFCTENORM_INFMODAL_DUTO_DFIM";
            #endregion

            #region CTe - Fatura
            // fat values are single per document; dup is registered as a repeating group for the
            // duplicate entries.
            _globalAttributes["fat.nFat"] = "INFCTENORM_COBR_FAT_NFAT";
            _globalAttributes["fat.vOrig"] = "INFCTENORM_COBR_FAT_VORIG";
            _globalAttributes["fat.vDesc"] = "INFCTENORM_COBR_FAT_VDESC";
            _globalAttributes["fat.vLiq"] = "INFCTENORM_COBR_FAT_VLIQ";
            #endregion

            #region CTe - Duplicatas
            // dup is registered as a repeating group with CTeDup400VO, so these three keys
            // describe one duplicate entry.
            _globalAttributes["dup.nDup"] = "INFCTENORM_COBR_DUP_NDUP";
            _globalAttributes["dup.dVenc"] = "INFCTENORM_COBR_DUP_DVENC";
            _globalAttributes["dup.vDup"] = "INFCTENORM_COBR_DUP_VDUP";
            #endregion

            #region INFCTE - REGIONAIS - Informações Relativas ao CTe Substituido
            #region infCteSub - Informações do CT-e Substituido
            // Keys are case-sensitive: this group spells chCte, while infCteComp spells chCTe, and
            // each spelling matches only its own key.
            _globalAttributes["infCteSub.chCte"] = "INFCTESUB_CHCTE";
            _globalAttributes["infCteSub.refCteAnu"] = "INFCTESUB_REFCTEANU";
            _globalAttributes["infCteSub.indAlteraToma"] = "INFCTESUB_INDALTERATOMA";


            #region tomaICMS - Tomador do Serviço (ICMS. Transp. Outro UF)
            // tomaICMS and refNF targets both nest under INFCTESUB_TOMAICMS_, keeping them apart
            // from the top-level infNF and tomador names.
            _globalAttributes["tomaICMS.refNFe"] = "INFCTESUB_TOMAICMS_REFNFE";
            _globalAttributes["tomaICMS.refCte"] = "INFCTESUB_TOMAICMS_REFCTE";

            #region refNF - Informações da NF Substituida
            _globalAttributes["refNF.CNPJ"] = "INFCTESUB_TOMAICMS_REFNF_CNPJ";
            _globalAttributes["refNF.CPF"] = "INFCTESUB_TOMAICMS_REFNF_CPF";
            _globalAttributes["refNF.mod"] = "INFCTESUB_TOMAICMS_REFNF_MOD";
            _globalAttributes["refNF.serie"] = "INFCTESUB_TOMAICMS_REFNF_SERIE";
            _globalAttributes["refNF.subserie"] = "INFCTESUB_TOMAICMS_REFNF_SUBSERIE";
            _globalAttributes["refNF.nro"] = "INFCTESUB_TOMAICMS_REFNF_NRO";
            _globalAttributes["refNF.valor"] = "INFCTESUB_TOMAICMS_REFNF_VALOR";
            _globalAttributes["refNF.dEmi"] = "INFCTESUB_TOMAICMS_REFNF_DEMI";
            #endregion
            #endregion
            #endregion
            #endregion

            #region Multimodal
            // Multimodal targets sit under INFCTENORM_INFMODAL_MULTIMODAL_; the multimodal key
            // under infServVinc is in MultiAttributes instead.
            _globalAttributes["multimodal.COTM"] = "INFCTENORM_INFMODAL_MULTIMODAL_COTM";
            _globalAttributes["multimodal.indNegociavel"] = "INFCTENORM_INFMODAL_MULTIMODAL_INDNEGOCIAVEL";

            #region Informações do Contratante e Apolice
            _globalAttributes["infSeg.xSeg"] = "INFCTENORM_INFMODAL_MULTIMODAL_SEG_INFSEG_XSEG";
            _globalAttributes["infSeg.CNPJ"] = "INFCTENORM_INFMODAL_MULTIMODAL_SEG_INFSEG_CNPJ";

            // seg is a repeating group registered with CTeSeg400VO, and its targets share the
            // MULTIMODAL_SEG_ prefix with infSeg.
            _globalAttributes["seg.nApol"] = "INFCTENORM_INFMODAL_MULTIMODAL_SEG_NAPOL";
            _globalAttributes["seg.nAver"] = "INFCTENORM_INFMODAL_MULTIMODAL_SEG_NAVER";
            #endregion
            #endregion

            #region InfGlobalizado - Informações de Globalizado
            _globalAttributes["infGlobalizado.xObs"] = "INFGLOBALIZADO_XOBS";
            #endregion

            #region InfCteAnu - Informações de Cancelamento/Inutilização de CTe de Anulação
            // The dEmi leaf here also matches the DateTime entry in MaskedFields.
            _globalAttributes["infCteAnu.chCte"] = "INFCTEANU_CHCTE";
            _globalAttributes["infCteAnu.dEmi"] = "INFCTEANU_DEMI";
            #endregion

            #region INFCTENORM - INFORMAÇÕES DO TOMADOR DO SERVIÇO

            #region Tomador - Informações do tomador quando for tomador outro
            // Follows the same CNPJ/CPF pattern as the other parties, with no email key for
            // tomador.
            _globalAttributes["tomador.CNPJ_COLD"] = "TOMADOR_CNPJ";
            _globalAttributes["tomador.CPF_COLD"] = "TOMADOR_CPF";
            _globalAttributes["tomador.CNPJ"] = "TOMADOR_CPFCNPJ";
            _globalAttributes["tomador.CPF"] = "TOMADOR_CPFCNPJ";
            _globalAttributes["tomador.IE"] = "TOMADOR_IE";
            _globalAttributes["tomador.xNome"] = "TOMADOR_XNOME";
            _globalAttributes["tomador.xFant"] = "TOMADOR_XFANT";
            _globalAttributes["tomador.fone"] = "TOMADOR_FONE";

            #region EnderToma - Endereço do Tomador do Serviço
            // These address keys sit directly under tomador rather than under an enderToma group,
            // so they do not collide with the enderToma keys, which go to IDE_TOMA4_ targets.
            _globalAttributes["tomador.endereco"] = "TOMADOR_ENDERTOMA_ENDERECO";
            _globalAttributes["tomador.enderecoLogradouro"] = "TOMADOR_ENDERTOMA_ENDERECO_LOGRADOURO";
            _globalAttributes["tomador.xMun"] = "TOMADOR_ENDERTOMA_XMUN";
            _globalAttributes["tomador.CEP"] = "TOMADOR_ENDERTOMA_CEP";
            _globalAttributes["tomador.UF"] = "TOMADOR_ENDERTOMA_UF";
            _globalAttributes["tomador.xPais"] = "TOMADOR_ENDERTOMA_XPAIS";
            _globalAttributes["tomador.nro"] = "TOMADOR_ENDERTOMA_NRO";
            _globalAttributes["tomador.xBairro"] = "TOMADOR_ENDERTOMA_XBAIRRO";
            _globalAttributes["tomador.xLgr"] = "TOMADOR_ENDERTOMA_XLGR";
            #endregion

            #endregion

            #endregion
        }

        /// <summary>
        /// Uses an Add-based initializer, so a duplicate name would throw during type
        /// initialization. infDoc.infDCe maps to CTeInfDCeNFe400VO, and the three infDoc entries
        /// are repeated in WayWaterArrayListTypes with the same types.
        /// </summary>
        private static void LoadGlobalArrayListTypes() {
            _globalArrayListTypes = new Dictionary<string, Type>{
                {"ObsCont", typeof(CTeObsCont400VO)},
                {"ObsFisco", typeof(CTeObsFisco400VO)},
                {"Comp", typeof(CTeComp400VO)},
                {"seg", typeof(CTeSeg400VO)},
                {"veicNovos", typeof(CTeVeicNovos400VO)},
                {"infQ", typeof(CTeInfQ400VO)},
                {"occ", typeof(CTeOcc400VO)},
                {"dup", typeof(CTeDup400VO)},
                {"pass", typeof(CTePass400VO)},
                {"balsa", typeof(CTeBalsa400VO)},
                {"ferroEnv", typeof(CTeFerroEnv400VO)},
                {"infDoc.infNF", typeof(CTeInfDocInfNF400VO)},
                {"infDoc.infNFe", typeof(CTeInfDocInfNFe400VO)},
                {"infDoc.infDCe", typeof(CTeInfDCeNFe400VO)},
                {"peri", typeof(CTePeri400VO)}
            };
        }

        /// <summary>
        /// Uses indexer assignment, so a repeated key would keep its last value. Every target
        /// begins with INFCTENORM_INFMODAL_AQUAV_DETCONT_.
        /// </summary>
        private static void LoadWayWaterAttributes() {
            _wayWaterAttributes = new Dictionary<string, string>();

            // Aquaviário 
            _wayWaterAttributes["detCont.nCont"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_NCONT";
            _wayWaterAttributes["detCont.lacre"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_LACRE";
            // Three-part keys write the infDoc path in full. OriginalAttributes instead uses
            // two-part infNF keys for DOCORIG targets, so the same leaf, such as serie or nDoc,
            // maps differently depending on the table used.
            _wayWaterAttributes["infDoc.infNF.serie"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_SERIE";
            _wayWaterAttributes["infDoc.infNF.nDoc"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_NDOC";
            _wayWaterAttributes["infDoc.infNF.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_UNIDRAT";
            _wayWaterAttributes["infDoc.infNFe.chave"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_CHAVE";
            _wayWaterAttributes["infDoc.infNFe.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_UNIDRAT";
        }

        /// <summary>
        /// lacre and infDoc appear only here, while the three dotted infDoc entries duplicate those
        /// in GlobalArrayListTypes.
        /// </summary>
        private static void LoadWayWaterArrayListTypes() {
            _wayWaterlArrayListTypes = new Dictionary<string, Type> {
                { "lacre", typeof(CTeLacre400VO) },
                { "infDoc", typeof(CTeInfDoc400VO) },
                {"infDoc.infNF", typeof(CTeInfDocInfNF400VO)},
                {"infDoc.infNFe", typeof(CTeInfDocInfNFe400VO)},
                {"infDoc.infDCe", typeof(CTeInfDCeNFe400VO)},
            };
        }


        /// <summary>
        /// Keys are two-part paths under each document group. Paper groups map to DOCORIG_ targets,
        /// and electronic keys and numbers map to DOCORIGELE_ targets.
        /// </summary>
        private static void LoadOriginalAttributes() {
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
            // infNF.tpDoc shares DOCORIG_TPDOC with five other groups; OriginalCodeFields holds
            // separate tables keyed by the group prefix.
            _originalAttributes["infNF.tpDoc"] = "DOCORIG_TPDOC";
            // The key here is lowercase cnpj, while locRet and emiDocAnt use CNPJ. Because keys
            // are case-sensitive these are different entries, although all of them target
            // DOCORIG_CPFCNPJ.
            _originalAttributes["infNF.cnpj"] = "DOCORIG_CPFCNPJ";
            // Pairs with the "infNF.DOCORIG_MOD" table in OriginalCodeFields, which lists models
            // 01 and 04.
            _originalAttributes["infNF.mod"] = "DOCORIG_MOD";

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

            // Electronic documents map number, series and key to DOCORIGELE_ targets, but their
            // tpDoc still goes to DOCORIG_TPDOC, shared with the paper groups.
            _originalAttributes["infNFe.nDoc"] = "DOCORIGELE_NDOC";
            _originalAttributes["infNFe.serie"] = "DOCORIGELE_SERIE";
            _originalAttributes["infNFe.chave"] = "DOCORIGELE_CHAVE";
            _originalAttributes["infNFe.PIN"] = "DOCORIGELE_PIN";
            _originalAttributes["infNFe.tpDoc"] = "DOCORIG_TPDOC";

            _originalAttributes["infDCe.nDoc"] = "DOCORIGELE_NDOC";
            _originalAttributes["infDCe.serie"] = "DOCORIGELE_SERIE";
            _originalAttributes["infDCe.chave"] = "DOCORIGELE_CHAVE";

            _originalAttributes["infOutros.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["infOutros.descOutros"] = "DOCORIG_DESCOUTROS";
            _originalAttributes["infOutros.nDoc"] = "DOCORIG_NDOC";
            _originalAttributes["infOutros.dEmi"] = "DOCORIG_DEMI";
            _originalAttributes["infOutros.vDocFisc"] = "DOCORIG_VDOCFISC";
            // infDCe.chave is assigned a second time with the same target; the indexer keeps a
            // single entry, and the later assignment wins if the two ever differ.
            _originalAttributes["infDCe.chave"] = "DOCORIGELE_CHAVE";
            _originalAttributes["infDCe.tpDoc"] = "DOCORIG_TPDOC";

            #region idDocAntPap - Documentos Anteriores, em papel (Transp. Rodo. Carga Fracionada)
            // emiDocAnt shares DOCORIG_CPFCNPJ, DOCORIG_UF and DOCORIG_XNOME with locRet, so both
            // groups write the same target names.
            _originalAttributes["emiDocAnt.CNPJ"] = "DOCORIG_CPFCNPJ";
            _originalAttributes["emiDocAnt.CPF"] = "DOCORIG_CPFCNPJ";
            _originalAttributes["emiDocAnt.IE"] = "DOCORIG_IE";
            _originalAttributes["emiDocAnt.UF"] = "DOCORIG_UF";
            _originalAttributes["emiDocAnt.xNome"] = "DOCORIG_XNOME";
            _originalAttributes["idDocAntPap.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["idDocAntPap.serie"] = "DOCORIG_SERIE";
            _originalAttributes["idDocAntPap.subser"] = "DOCORIG_SUBSER";
            _originalAttributes["idDocAntPap.nDoc"] = "DOCORIG_NDOC";
            _originalAttributes["idDocAntPap.dEmi"] = "DOCORIG_DEMI";
            #endregion

            #region idDocAntEle - Documentos Anteriores, Eletrônicos vinculados ao CT-e(Transp. Rodo. Carga Fracionada)
            // idDocAntEle.chCTe writes the same DOCORIGELE_CHAVE target as the infNFe and infDCe
            // keys.
            _originalAttributes["idDocAntEle.chCTe"] = "DOCORIGELE_CHAVE";
            _originalAttributes["idDocAntEle.tpDoc"] = "DOCORIG_TPDOC";
            #endregion
        }

        /// <summary>
        /// Uses an Add-based initializer, so a duplicate group name would throw during type
        /// initialization.
        /// </summary>
        private static void LoadOriginalArrayListTypes() {
            _originalArrayListTypes = new Dictionary<string, Type>{
                { "idDocAnt", typeof(CTeIdDocAnt400VO) },
                { "idDocAntPap", typeof(CTeIdDocAntPap400VO) },
                { "idDocAntEle", typeof(CTeIdDocAntEle400VO) }
            };
        }

        /// <summary>
        /// For example, a tpDoc of "10" read under infOutros maps to DOCORIG_TPDOC and, looked up
        /// under "infOutros.DOCORIG_TPDOC", yields "Dutoviário". The same "10" under idDocAntPap
        /// yields "CPI" from that group's table, which is why the keys carry the group prefix.
        /// </summary>
        private static void LoadOriginalFields() {
            _originalCodeFields = new Dictionary<string, Hashtable>();

            #region Docs. Originarios
            var codes = new Hashtable()
            {
                { "07", "ATRE"},
                { "08", "DTA" },
                { "09", "CAI" },
                { "10", "CPI" },
                { "11", "CA" },
                { "12", "TIF" },
                { "13", "BL" }
            };
            // Paper previous-document codes run from 07 to 13 only; any other code gets null from
            // the Hashtable indexer.
            _originalCodeFields["idDocAntPap.DOCORIG_TPDOC"] = codes;

            codes = new Hashtable()
            {
                { "00", "Declaração" },
                { "10", "Dutoviário" },
                { "59", "CF-e SAT" },
                { "65", "NFC-e" },
                { "99", "Outros" },
            };

            _originalCodeFields["infOutros.DOCORIG_TPDOC"] = codes;

            codes = new Hashtable()
            {
                { "01", "NF Modelo 01/1A e Avulsa" },
                { "04", "NF de Produtor" },
            };
            // Keyed so that it pairs with infNF.mod, whose target is DOCORIG_MOD.
            _originalCodeFields["infNF.DOCORIG_MOD"] = codes;
            #endregion
        }

        /// <summary>
        /// Builds each key by prefixing chName, so every key becomes "veicNovos.&lt;element&gt;",
        /// matching the veicNovos entry in GlobalArrayListTypes.
        /// </summary>
        private static void LoadRoadAttributes() {
            _roadAttributes = new Dictionary<string, string>();

            var chName = "veicNovos";
            _roadAttributes[chName + ".chassi"] = "INFCTENORM_VEICNOVOS_CHASSI";
            _roadAttributes[chName + ".cCor"] = "INFCTENORM_VEICNOVOS_CCOR";
            _roadAttributes[chName + ".xCor"] = "INFCTENORM_VEICNOVOS_XCOR";
            _roadAttributes[chName + ".cMod"] = "INFCTENORM_VEICNOVOS_CMOD";
            _roadAttributes[chName + ".vUnit"] = "INFCTENORM_VEICNOVOS_VUNIT";
            _roadAttributes[chName + ".vFrete"] = "INFCTENORM_VEICNOVOS_VFRETE";
        }

        /// <summary>
        /// Holds a single path, mapped to an INFSERVVINC_ target, whose group type is registered in
        /// MultiArrayListTypes.
        /// </summary>
        private static void LoadMultiAttributes() {
            _multiAttributes = new Dictionary<string, string>();
            _multiAttributes["infCTeMultimodal.chCTeMultimodal"] = "INFSERVVINC_INFCTEMULTIMODAL_CHCTEMULTIMODAL";
        }

        /// <summary>
        /// Pairs with the infCTeMultimodal prefix of the only key in MultiAttributes.
        /// </summary>
        private static void LoadMultiArrayListTypes() {
            _multiArrayListTypes = new Dictionary<string, Type> {
                { "infCTeMultimodal", typeof(CTeInfCTeMultimodal400VO) }
            };
        }
    }
}
