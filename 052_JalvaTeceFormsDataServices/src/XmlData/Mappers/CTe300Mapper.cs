/*
 * Holds static lookup tables that tie CTe300 document elements to flat upper-case field names:
 * dotted element paths to field names, bare element names to mask kinds, element paths to
 * value-object types, and field names to code-to-description lists. The static constructor fills
 * every table once, before the class is first used. Each loader builds only its own dictionary and
 * reads no other table, so their order in the constructor does not matter. The tables are grouped
 * as Global, WayWater, Original, Road and Multimodal, and each sits in a static field behind a
 * public read-write property, so one assignment changes what every caller in the process sees.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using CTeDocumentObjects = JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe300;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
    /// <summary>
    /// Every member is static, so an instance adds nothing. All keys are strings compared with the
    /// default comparers of Dictionary and Hashtable, which are case-sensitive. That makes
    /// infNF.cnpj and infNF.CNPJ two different keys, so a lookup must match the stored spelling
    /// exactly.
    /// </summary>
    public class CTe300Mapper
    {
        #region Masked Fields
        /// <summary>
        /// Keys are bare element names with no parent prefix. A single CNPJ entry therefore covers
        /// emit, rem, dest and any other group whose element is called CNPJ.
        /// </summary>
        private static IDictionary<string, MaskTypeEnum> _maskedFields;

        /// <summary>
        /// The setter swaps the whole table for every caller at once, because the backing field is
        /// static. Assigning null makes the getter return null rather than an empty dictionary.
        /// </summary>
        public static IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
            set { _maskedFields = value; }
        }
        #endregion Masked Fields

        #region Dangerous Attributes

        /// <summary>
        /// Maps peri.element paths to field names under INFCTENORM_INFMODAL_AEREO_PERI. None of
        /// these paths also appear in _globalAttributes, so this is the only table that resolves
        /// them.
        /// </summary>
        private static IDictionary<string, string> _dangerousAttributes;

        public static IDictionary<string, string> DangerousAttributes
        {
            get { return _dangerousAttributes; }
            set { _dangerousAttributes = value; }
        }
        #endregion Dangerous Attributes

        #region Global Data

        #region Attributes

        /// <summary>
        /// Pairs an element name with the value-object type for that element. Key forms differ:
        /// ObsCont and seg are bare, while infDoc.infNF is dotted. A lookup has to use the same
        /// form that is stored here.
        /// </summary>
        private static IDictionary<string, Type> _globalArrayListTypes;

        public static IDictionary<string, Type> GlobalArrayListTypes
        {
            get { return _globalArrayListTypes; }
            set { _globalArrayListTypes = value; }
        }

        /// <summary>
        /// The main path-to-field table for the Global section. The key is the immediate parent
        /// element and the child element joined by a dot, and the value is the flat field name.
        /// Many keys can share one value, as rem.CNPJ and rem.CPF both do with REM_CPFCNPJ.
        /// </summary>
        private static IDictionary<string, string> _globalAttributes;

        public static IDictionary<string, string> GlobalAttributes
        {
            get { return _globalAttributes; }
            set { _globalAttributes = value; }
        }

        /// <summary>
        /// Maps a flat field name to a Hashtable of code strings and their descriptions. The keys
        /// line up with values of _globalAttributes: ide.tpCTe gives IDE_TPCTE, and that list turns
        /// code 2 into Anulador.
        /// </summary>
        private static IDictionary<string, Hashtable> _globalCodeFields;

        public static IDictionary<string, Hashtable> GlobalCodeFields
        {
            get { return _globalCodeFields; }
            set { _globalCodeFields = value; }
        }
        #endregion Attributes
        #endregion Global Data

        #region WayWater Data

        #region Attributes
        /// <summary>
        /// Does the same job as _globalArrayListTypes for the WayWater section. infDoc.infNF and
        /// infDoc.infNFe appear in both tables with the same types.
        /// </summary>
        private static IDictionary<string, Type> _wayWaterlArrayListTypes;

        public static IDictionary<string, Type> WayWaterlArrayListTypes
        {
            get { return _wayWaterlArrayListTypes; }
            set { _wayWaterlArrayListTypes = value; }
        }

        /// <summary>
        /// WayWater keys can hold more than one dot, as in infDoc.infNF.serie, unlike the two-part
        /// keys of _globalAttributes. Every value here begins with
        /// INFCTENORM_INFMODAL_AQUAV_DETCONT.
        /// </summary>
        private static IDictionary<string, string> _wayWaterAttributes;

        public static IDictionary<string, string> WayWaterAttributes
        {
            get { return _wayWaterAttributes; }
            set { _wayWaterAttributes = value; }
        }
        #endregion Attributes
        #endregion WayWater Data

        #region Original Data

        #region Attributes
        /// <summary>
        /// Pairs the element names of the previous-document groups with their value-object types.
        /// </summary>
        private static IDictionary<string, Type> _originalArrayListTypes;

        public static IDictionary<string, Type> OriginalArrayListTypes
        {
            get { return _originalArrayListTypes; }
            set { _originalArrayListTypes = value; }
        }

        /// <summary>
        /// Several source groups collapse onto the same DOCORIG fields. For example, infNF.serie
        /// and idDocAntPap.serie both give DOCORIG_SERIE, so a field name alone does not tell which
        /// group a value came from.
        /// </summary>
        private static IDictionary<string, string> _originalAttributes;

        public static IDictionary<string, string> OriginalAttributes
        {
            get { return _originalAttributes; }
            set { _originalAttributes = value; }
        }

        /// <summary>
        /// Unlike _globalCodeFields, each key puts a parent element in front of the field name, as
        /// in infOutros.DOCORIG_TPDOC. This lets one field carry a different code list for each
        /// group.
        /// </summary>
        private static IDictionary<string, Hashtable> _originalCodeFields;

        public static IDictionary<string, Hashtable> OriginalCodeFields
        {
            get { return _originalCodeFields; }
            set { _originalCodeFields = value; }
        }
        #endregion Attributes
        #endregion Original Data

        #region Road Data

        /// <summary>
        /// Holds only veicNovos paths. veicNovos also appears in _globalArrayListTypes, with the
        /// type CTeVeicNovos300VO.
        /// </summary>
        private static IDictionary<string, string> _roadAttributes;

        public static IDictionary<string, string> RoadAttributes
        {
            get { return _roadAttributes; }
            set { _roadAttributes = value; }
        }
        #endregion Road Data

        #region Multimodal Data

        #region Attributes
        /// <summary>
        /// Has a single entry, infCTeMultimodal, which is also the parent prefix of the only key in
        /// _multiAttributes.
        /// </summary>
        private static IDictionary<string, Type> _multiArrayListTypes;

        public static IDictionary<string, Type> MultiArrayListTypes
        {
            get { return _multiArrayListTypes; }
            set { _multiArrayListTypes = value; }
        }

        /// <summary>
        /// Fields here start with INFSERVVINC_. The multimodal.* keys in _globalAttributes map to
        /// INFCTENORM_INFMODAL_MULTIMODAL_ fields instead.
        /// </summary>
        private static IDictionary<string, string> _multiAttributes;

        public static IDictionary<string, string> MultiAttributes
        {
            get { return _multiAttributes; }
            set { _multiAttributes = value; }
        }
        #endregion Attributes

        #endregion Multimodal Data

        /// <summary>
        /// Runs once, before the first access to any static member. If a loader throws, for example
        /// because Add meets a key it already holds, the runtime raises
        /// TypeInitializationException. Every later use of the class then fails for the life of the
        /// application domain.
        /// </summary>
        static CTe300Mapper()
        {
            LoadMaskedFields();
            LoadDangerousAttributes();
            LoadGlobalAttributes();
            LoadGlobalArrayListTypes();
            LoadGlobalFields();
            LoadWayWaterAttributes();
            LoadWayWaterArrayListTypes();
            LoadOriginalAttributes();
            LoadOriginalArrayListTypes();
            LoadOriginalFields();
            LoadRoadAttributes();
            LoadMultiAttributes();
            LoadMultiArrayListTypes();
        }

        #region Callback Methods

        #region Masked Fields
        /// <summary>
        /// dhEmi and dEmi get DateTime, while dProg, dPrev, dVig and dPrevAereo get Date. A date
        /// element with no entry here, such as dVenc or dIni, has no mask. The collection
        /// initializer calls Add, so a repeated key throws during static initialization.
        /// </summary>
        private static void LoadMaskedFields()
        {
            _maskedFields = new Dictionary<string, MaskTypeEnum>
            {
                {"CNPJ", MaskTypeEnum.CNPJ},
                {"CPF", MaskTypeEnum.CPF},
                {"dhEmi", MaskTypeEnum.DateTime},
                {"dProg", MaskTypeEnum.Date},
                {"dPrev", MaskTypeEnum.Date},
                {"CEP", MaskTypeEnum.CEP},
                {"dVig", MaskTypeEnum.Date},
                {"dPrevAereo", MaskTypeEnum.Date},
                {"dEmi", MaskTypeEnum.DateTime},
            };
        }
        #endregion Masked Fields

        #region Dangerous Attributes
        /// <summary>
        /// Uses the indexer rather than Add. A repeated path therefore silently replaces the
        /// earlier value instead of throwing, and the same holds for the other loaders written this
        /// way.
        /// </summary>
        private static void LoadDangerousAttributes()
        {
            _dangerousAttributes = new Dictionary<string, string>();
            _dangerousAttributes["peri.nONU"]                 = "INFCTENORM_INFMODAL_AEREO_PERI_NONU";
            _dangerousAttributes["peri.qTotEmb"]              = "INFCTENORM_INFMODAL_AEREO_PERI_QTOTEMB";
            _dangerousAttributes["infTotAP.qTotProd"]         = "INFCTENORM_INFMODAL_AEREO_PERI_INFTOTAP_QTOTPROD";
            _dangerousAttributes["infTotAP.uniAP"]            = "INFCTENORM_INFMODAL_AEREO_PERI_INFTOTAP_UNIAP";
        }
        #endregion Dangerous Attributes

        #region Attributes

        private static void LoadGlobalFields()
        {
            // The outer key is a field name. Each inner Hashtable is keyed by the code string
            // exactly as written, so leading zeros count: 01 finds Rodoviário in IDE_MODAL, while
            // 1 finds no entry and the Hashtable indexer returns null.
            _globalCodeFields = new Dictionary<string, Hashtable>();
            Hashtable auxHashtable = new Hashtable();

            auxHashtable.Add("01", "Rodoviário");
            auxHashtable.Add("02", "Aéreo");
            auxHashtable.Add("03", "Aquaviário");
            auxHashtable.Add("04", "Ferroviário");
            auxHashtable.Add("05", "Dutoviário");
            auxHashtable.Add("06", "Multimodal");
            _globalCodeFields.Add("IDE_MODAL", auxHashtable);

            // A fresh Hashtable is created before each list because the dictionary stores a
            // reference. Reusing the old instance would pour the next codes into the list already
            // stored, and Hashtable.Add would throw on a code both lists share, such as 0.
            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Normal");
            auxHashtable.Add("1", "Complemento");
            auxHashtable.Add("2", "Anulador");
            auxHashtable.Add("3", "Substituição");
             _globalCodeFields.Add("IDE_TPCTE", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Normal");
            auxHashtable.Add("1", "Subcontratação");
            auxHashtable.Add("2", "Redespacho");
            auxHashtable.Add("3", "Redespacho intermediário");
            auxHashtable.Add("4", "Serviço Vinculado a Multimodal");
             _globalCodeFields.Add("IDE_TPSERV", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Remetente");
            auxHashtable.Add("1", "Expedidor");
            auxHashtable.Add("2", "Recebedor");
            auxHashtable.Add("3", "Destinatário");
            auxHashtable.Add("4", "Outros");
            // toma3.toma and toma4.toma both map to IDE_TOMA_TOMA in _globalAttributes, so both
            // resolve their codes through this one list.
            _globalCodeFields.Add("IDE_TOMA_TOMA", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Pago");
            auxHashtable.Add("1", "A Pagar");
            auxHashtable.Add("2", "Outros");
             _globalCodeFields.Add("IDE_FORPAG", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Não");
            auxHashtable.Add("1", "Sim");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_LOTA", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Remetente");
            auxHashtable.Add("1", "Expedidor");
            auxHashtable.Add("2", "Recebedor");
            auxHashtable.Add("3", "Destinatário");
            auxHashtable.Add("4", "Emitente");
            auxHashtable.Add("5", "Tomador");
            _globalCodeFields.Add("INFCTENORM_SEG_RESPSEG", auxHashtable);
            
            auxHashtable = new Hashtable();
            auxHashtable.Add("00", "Tributação normal ICMS");
            auxHashtable.Add("20", "Tributação com BC reduzida do ICMS");
            auxHashtable.Add("40", "ICMS isenção");
            auxHashtable.Add("41", "ICMS não tributada");
            auxHashtable.Add("51", "ICMS diferido");
            auxHashtable.Add("60", "ICMS cobrado anteriormente por substituição tributária");
            auxHashtable.Add("90", "ICMS outros");
            // Every ICMS group's CST path in _globalAttributes leads to IMP_ICMS_ICMS_CST, so this
            // single list describes the CST of any ICMS group. A code not in the list finds no
            // description.
            _globalCodeFields.Add("IMP_ICMS_ICMS_CST", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("1", "Sim");
            // Holds only code 1. Any other indSN value finds no entry.
            _globalCodeFields.Add("IMP_ICMS_ICMS_INDSN", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("00", "M3");
            auxHashtable.Add("01", "KG");
            auxHashtable.Add("02", "TON");
            auxHashtable.Add("03", "UN");
            auxHashtable.Add("04", "LITRO");
            auxHashtable.Add("05", "MMBTU");
            _globalCodeFields.Add("INFCTENORM_INFCARGA_INFQ_CUNID", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("P", "Próprio");
            auxHashtable.Add("T", "Terceiro");
             _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPPROP", auxHashtable);
             
            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Tração");
            auxHashtable.Add("1", "Reboque");
             _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPVEIC", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("00", "não aplicável");
            auxHashtable.Add("01", "Truck");
            auxHashtable.Add("02", "Toco");
            auxHashtable.Add("03", "Cavalo Mecânico");
            auxHashtable.Add("04", "VAN");
            auxHashtable.Add("05", "Utilitário");
            auxHashtable.Add("06", "Outros");
             _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPROD", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("00", "não aplicável");
            auxHashtable.Add("01", "Aberta");
            auxHashtable.Add("02", "Fechada/Baú");
            auxHashtable.Add("03", "Granelera");
            auxHashtable.Add("04", "Porta Container");
            auxHashtable.Add("05", "Sider");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPCAR", auxHashtable);


            auxHashtable = new Hashtable();
            auxHashtable.Add("M", "Tarifa Mínima");
            auxHashtable.Add("G", "Tarifa Geral");
            auxHashtable.Add("E", "Tarifa Específica");
             _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_TARIFA_CL", auxHashtable);

            auxHashtable = new Hashtable();
            // Each code maps to itself, so a lookup returns the same text as the code. 99 is the
            // only entry after 15.
            auxHashtable.Add("01", "01");
            auxHashtable.Add("02", "02");
            auxHashtable.Add("03", "03");
            auxHashtable.Add("04", "04");
            auxHashtable.Add("05", "05");
            auxHashtable.Add("06", "06");
            auxHashtable.Add("07", "07");
            auxHashtable.Add("08", "08");
            auxHashtable.Add("09", "09");
            auxHashtable.Add("10", "10");
            auxHashtable.Add("11", "11");
            auxHashtable.Add("12", "12");
            auxHashtable.Add("13", "13");
            auxHashtable.Add("14", "14");
            auxHashtable.Add("15", "15");
            auxHashtable.Add("99", "99");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU", auxHashtable);


            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Interior");
            auxHashtable.Add("1", "Cabotagem");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_TPNAV", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("N", "Norte");
            auxHashtable.Add("L", "Leste");
            auxHashtable.Add("S", "Sul");
            auxHashtable.Add("O", "Oeste");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_DIREC", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("0", "Próprio");
            auxHashtable.Add("1", "Mútuo");
            auxHashtable.Add("2", "Rodoferroviário");
            auxHashtable.Add("3", "Rodoviário");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_FERROV_TPTRAF", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("00", "Declaração");
            auxHashtable.Add("99", "Outros");
            // Stored with the indexer, unlike the Add calls around it, so another assignment under
            // this key would replace the list instead of throwing. A group-specific list for the
            // same field is kept in _originalCodeFields under prefixed keys such as
            // infOutros.DOCORIG_TPDOC.
            _globalCodeFields["DOCORIG_TPDOC"] = auxHashtable;

            auxHashtable = new Hashtable();
            auxHashtable.Add("1", "Ferrovia de Origem");
            auxHashtable.Add("2", "Ferrovia de Destino");
            // RESPFAT and FERREMI hold the same two codes but in separate Hashtable instances, so
            // changing one list leaves the other untouched.
            _globalCodeFields.Add("INFCTENORM_INFMODAL_FERROV_TRAFMUT_RESPFAT", auxHashtable);

            auxHashtable = new Hashtable();
            auxHashtable.Add("1", "Ferrovia de Origem");
            auxHashtable.Add("2", "Ferrovia de Destino");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERREMI", auxHashtable);
        }

        /// <summary>
        /// Keys use only the immediate parent element, so enderToma.xLgr carries no toma4 prefix
        /// even though its field name does. Field names do not always follow the path: ide.xMunIni
        /// gives IDE_ORIGEM and ide.xMunFim gives IDE_DESTINO. Read the table rather than derive
        /// names from paths.
        /// </summary>
        private static void LoadGlobalAttributes()
        {
            _globalAttributes = new Dictionary<string, string>();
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
            _globalAttributes["ide.indGlobalizado"] = "IDE_INDGLOBALIZADO";
            _globalAttributes["ide.cMunEnv"] = "IDE_CMUNENV";
            _globalAttributes["ide.xMunEnv"] = "IDE_XMUNENV";
            _globalAttributes["ide.UFEnv"] = "IDE_UFENV";
            _globalAttributes["ide.modal"] = "IDE_MODAL";
            _globalAttributes["ide.tpServ"] = "IDE_TPSERV";
            _globalAttributes["ide.cMunIni"] = "IDE_CMUNINI";
            _globalAttributes["ide.xMunIni"] = "IDE_ORIGEM";
            _globalAttributes["ide.UFIni"] = "IDE_UFINI";
            _globalAttributes["ide.cMunFim"] = "IDE_CMUNFIM";
            _globalAttributes["ide.xMunFim"] = "IDE_DESTINO";
            _globalAttributes["ide.UFFim"] = "IDE_UFFIM";
            _globalAttributes["ide.retira"] = "IDE_RETIRA";
            _globalAttributes["ide.xDetRetira"] = "IDE_XDETRETIRA";
            _globalAttributes["ide.indIEToma"] = "IDE_INDIETOMA";
            // These keys use the ide prefix but map outside the IDE_ group, to PROTCTE_INFPROT_
            // fields and to MSG_REPRINT.
            _globalAttributes["ide.nProt"] = "PROTCTE_INFPROT_NPROT";
            _globalAttributes["ide.nProtCold"] = "PROTCTE_INFPROT_NPROTCOLD";
            _globalAttributes["ide.msgRePrint"] = "MSG_REPRINT";
            _globalAttributes["ide.dhCont"] = "IDE_DHCONT";
            _globalAttributes["ide.xJust"] = "IDE_XJUST";
            // Both tomador variants share one field, and that field name is also the key of the
            // IDE_TOMA_TOMA code list in _globalCodeFields.
            _globalAttributes["toma3.toma"] = "IDE_TOMA_TOMA";
            _globalAttributes["toma4.toma"] = "IDE_TOMA_TOMA";
            _globalAttributes["toma4.CNPJ"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.CPF"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.IE"] = "IDE_TOMA4_IE";
            _globalAttributes["toma4.xNome"] = "IDE_TOMA4_XNOME";
            _globalAttributes["toma4.xFant"] = "IDE_TOMA4_XFANT";
            _globalAttributes["toma4.fone"] = "IDE_TOMA4_FONE";
            _globalAttributes["toma4.email"] = "IDE_TOMA4_EMAIL";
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
            _globalAttributes["enderToma.endereco"] = "IDE_TOMA4_ENDERTOMA_ENDERECO";
            _globalAttributes["enderToma.enderecoLogradouro"] = "IDE_TOMA4_ENDERTOMA_ENDERECO_LOGRADOURO";
            _globalAttributes["compl.xCaracAd"] = "COMPL_XCARACAD";
            _globalAttributes["compl.xCaracSer"] = "COMPL_XCARACSER";
            _globalAttributes["compl.xEmi"] = "COMPL_XEMI";
            _globalAttributes["compl.origCalc"] = "COMPL_ORIGCALC";
            _globalAttributes["compl.destCalc"] = "COMPL_DESTCALC";
            _globalAttributes["compl.xObs"] = "COMPL_XOBS";
            _globalAttributes["fluxo.xOrig"] = "COMPL_FLUXO_XORIG";
            _globalAttributes["fluxo.xDest"] = "COMPL_FLUXO_XDEST";
            _globalAttributes["fluxo.xRota"] = "COMPL_FLUXO_XROTA";
            _globalAttributes["pass.xPass"] = "COMPL_FLUXO_PASS_XPASS";
            _globalAttributes["semData.tpPer"] = "COMPL_ENTREGA_SEMDATA_TPPER";
            _globalAttributes["comData.tpPer"] = "COMPL_ENTREGA_COMDATA_TPPER";
            _globalAttributes["comData.dProg"] = "COMPL_ENTREGA_COMDATA_DPROG";
            _globalAttributes["noPeriodo.tpPer"] = "COMPL_ENTREGA_NOPERIODO_TPPER";
            _globalAttributes["noPeriodo.dIni"] = "COMPL_ENTREGA_NOPERIODO_DINI";
            _globalAttributes["noPeriodo.dFim"] = "COMPL_ENTREGA_NOPERIODO_DFIM";
            _globalAttributes["semHora.tpHor"] = "COMPL_ENTREGA_SEMHORA_TPHOR";
            _globalAttributes["comHora.tpHor"] = "COMPL_ENTREGA_COMHORA_TPHOR";
            _globalAttributes["comHora.hProg"] = "COMPL_ENTREGA_COMHORA_HPROG";
            _globalAttributes["noInter.tpHor"] = "COMPL_ENTREGA_NOINTER_TPHOR";
            _globalAttributes["noInter.hIni"] = "COMPL_ENTREGA_NOINTER_HINI";
            _globalAttributes["noInter.hFim"] = "COMPL_ENTREGA_NOINTER_HFIM";
            _globalAttributes["ObsCont.xCampo"] = "COMPL_OBSCONT_XCAMPO";
            _globalAttributes["ObsCont.xTexto"] = "COMPL_OBSCONT_XTEXTO";
            _globalAttributes["ObsFisco.xCampo"] = "COMPL_OBSFISCO_XCAMPO";
            _globalAttributes["ObsFisco.xTexto"] = "COMPL_OBSFISCO_XTEXTO";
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
            _globalAttributes["enderEmit.endereco"] = "EMIT_ENDEREMIT_ENDERECO";
            _globalAttributes["enderEmit.enderecoLogradouro"] = "EMIT_ENDEREMIT_LOGRADOURO";
            // rem, exped, receb, dest and tomador each have CNPJ_COLD and CPF_COLD keys that give
            // separate CNPJ and CPF fields. They also have CNPJ and CPF keys, which both give a
            // single CPFCNPJ field.
            _globalAttributes["rem.CNPJ_COLD"] = "REM_CNPJ";
            _globalAttributes["rem.CPF_COLD"] = "REM_CPF";
            _globalAttributes["rem.CNPJ"] = "REM_CPFCNPJ";
            _globalAttributes["rem.CPF"] = "REM_CPFCNPJ";
            _globalAttributes["rem.IE"] = "REM_IE";
            _globalAttributes["rem.xNome"] = "REM_XNOME";
            _globalAttributes["rem.xFant"] = "REM_XFANT";
            _globalAttributes["rem.fone"] = "REM_FONE";
            _globalAttributes["rem.email"] = "REM_EMAIL";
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
            _globalAttributes["enderReme.endereco"] = "REM_ENDERREME";
            _globalAttributes["enderReme.enderecoLogradouro"] = "REM_ENDERREME_LOGRADOURO";
            _globalAttributes["exped.CNPJ_COLD"] = "EXPED_CNPJ";
            _globalAttributes["exped.CPF_COLD"] = "EXPED_CPF";
            _globalAttributes["exped.CNPJ"] = "EXPED_CPFCNPJ";
            _globalAttributes["exped.CPF"] = "EXPED_CPFCNPJ";
            _globalAttributes["exped.IE"] = "EXPED_IE";
            _globalAttributes["exped.xNome"] = "EXPED_XNOME";
            _globalAttributes["exped.fone"] = "EXPED_FONE";
            _globalAttributes["exped.email"] = "EXPED_EMAIL";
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
            _globalAttributes["receb.CNPJ_COLD"] = "RECEB_CNPJ";
            _globalAttributes["receb.CPF_COLD"] = "RECEB_CPF";
            _globalAttributes["receb.CNPJ"] = "RECEB_CPFCNPJ";
            _globalAttributes["receb.CPF"] = "RECEB_CPFCNPJ";
            _globalAttributes["receb.IE"] = "RECEB_IE";
            _globalAttributes["receb.xNome"] = "RECEB_XNOME";
            _globalAttributes["receb.fone"] = "RECEB_FONE";
            _globalAttributes["receb.email"] = "RECEB_EMAIL";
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
            _globalAttributes["dest.CNPJ_COLD"] = "DEST_CNPJ";
            _globalAttributes["dest.CPF_COLD"] = "DEST_CPF";
            _globalAttributes["dest.CNPJ"] = "DEST_CPFCNPJ";
            _globalAttributes["dest.CPF"] = "DEST_CPFCNPJ";
            _globalAttributes["dest.IE"] = "DEST_IE";
            _globalAttributes["dest.xNome"] = "DEST_XNOME";
            _globalAttributes["dest.fone"] = "DEST_FONE";
            _globalAttributes["dest.ISUF"] = "DEST_ISUF";
            _globalAttributes["dest.email"] = "DEST_EMAIL";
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
            _globalAttributes["vPrest.vTPrest"] = "VPREST_VTPREST";
            _globalAttributes["vPrest.vRec"] = "VPREST_VREC";
            _globalAttributes["Comp.xNome"] = "VPREST_COMP_XNOME";
            _globalAttributes["Comp.vComp"] = "VPREST_COMP_VCOMP";
            // The ICMS00, ICMS20, ICMS45, ICMS60, ICMS90, ICMSOutraUF and ICMSSN groups all feed
            // the shared IMP_ICMS_ICMS_ fields. For instance, ICMS60.vBCSTRet fills
            // IMP_ICMS_ICMS_VBC and ICMSOutraUF.pICMSOutraUF fills IMP_ICMS_ICMS_PICMS.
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
            _globalAttributes["ICMS60.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS60.vBCSTRet"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS60.vICMSSTRet"] = "IMP_ICMS_ICMS_VICMSSTRET";
            _globalAttributes["ICMS60.pICMSSTRet"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS60.vCred"] = "IMP_ICMS_ICMS_VCRED";
            _globalAttributes["ICMS90.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS90.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMS90.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS90.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS90.vICMS"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMS90.vCred"] = "IMP_ICMS_ICMS_VCRED";
            _globalAttributes["ICMSOutraUF.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMSOutraUF.pRedBCOutraUF"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMSOutraUF.vBCOutraUF"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMSOutraUF.pICMSOutraUF"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMSOutraUF.vICMSOutraUF"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMSSN.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMSSN.indSN"] = "IMP_ICMS_ICMS_INDSN";
            _globalAttributes["imp.infAdFisco"] = "IMP_INFADFISCO";
            _globalAttributes["infCarga.vCarga"] = "INFCTENORM_INFCARGA_VCARGA";
            _globalAttributes["infCarga.proPred"] = "INFCTENORM_INFCARGA_PROPRED";
            _globalAttributes["infCarga.xOutCat"] = "INFCTENORM_INFCARGA_XOUTCAT";
            _globalAttributes["infCarga.vCargaAverb"] = "INFCTENORM_INFCARGA_VCARGAAVERB";
            _globalAttributes["infQ.cUnid"] = "INFCTENORM_INFCARGA_INFQ_CUNID";
            _globalAttributes["infQ.tpMed"] = "INFCTENORM_INFCARGA_INFQ_TPMED";
            _globalAttributes["infQ.qCarga"] = "INFCTENORM_INFCARGA_INFQ_QCARGA";
            _globalAttributes["rodo.RNTRC"] = "INFCTENORM_INFMODAL_RODO_RNTRC";
            _globalAttributes["occ.serie"] = "INFCTENORM_INFMODAL_RODO_OCC_SERIE";
            _globalAttributes["occ.nOcc"] = "INFCTENORM_INFMODAL_RODO_OCC_NOCC";
            _globalAttributes["occ.dEmi"] = "INFCTENORM_INFMODAL_RODO_OCC_DEMI";
            _globalAttributes["emiOcc.CNPJ"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CNPJ";
            _globalAttributes["emiOcc.cInt"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CINT";
            _globalAttributes["emiOcc.IE"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_IE";
            _globalAttributes["emiOcc.UF"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_UF";
            _globalAttributes["emiOcc.fone"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_FONE";
            _globalAttributes["aereo.nMinu"] = "INFCTENORM_INFMODAL_AEREO_NMINU";
            _globalAttributes["aereo.nOCA"] = "INFCTENORM_INFMODAL_AEREO_NOCA";
            // The key uses the element name dPrevAereo, which is also the name under which
            // _maskedFields holds its Date mask. The field name drops the Aereo suffix and ends in
            // DPREV.
            _globalAttributes["aereo.dPrevAereo"] = "INFCTENORM_INFMODAL_AEREO_DPREV";
            _globalAttributes["natCarga.xDime"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_XDIME";
            _globalAttributes["natCarga.cInfManu"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU";
            _globalAttributes["tarifa.CL"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CL";
            _globalAttributes["tarifa.cTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CTAR";
            _globalAttributes["tarifa.vTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_VTAR";
            _globalAttributes["aquav.vPrest"] = "INFCTENORM_INFMODAL_AQUAV_VPREST";
            _globalAttributes["aquav.vAFRMM"] = "INFCTENORM_INFMODAL_AQUAV_VAFRMM";
            _globalAttributes["aquav.xNavio"] = "INFCTENORM_INFMODAL_AQUAV_XNAVIO";
            _globalAttributes["balsa.xBalsa"] = "INFCTENORM_INFMODAL_AQUAV_BALSA_XBALSA";
            _globalAttributes["aquav.nViag"] = "INFCTENORM_INFMODAL_AQUAV_NVIAG";
            _globalAttributes["aquav.direc"] = "INFCTENORM_INFMODAL_AQUAV_DIREC";
            _globalAttributes["aquav.irin"] = "INFCTENORM_INFMODAL_AQUAV_IRIN";
            _globalAttributes["aquav.tpNav"] = "INFCTENORM_INFMODAL_AQUAV_TPNAV";
            _globalAttributes["ferrov.tpTraf"] = "INFCTENORM_INFMODAL_FERROV_TPTRAF";
            _globalAttributes["ferrov.fluxo"] = "INFCTENORM_INFMODAL_FERROV_FLUXO";
            _globalAttributes["trafMut.respFat"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_RESPFAT";
            _globalAttributes["trafMut.ferrEmi"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERREMI";
            _globalAttributes["trafMut.vFrete"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_VFRETE";
            _globalAttributes["trafMut.chCTeFerroOrigem"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_CHCTEFERROORIGEM";
            _globalAttributes["ferroEnv.CNPJ"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_CNPJ";
            _globalAttributes["ferroEnv.cInt"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_CINT";
            _globalAttributes["ferroEnv.IE"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_IE";
            _globalAttributes["ferroEnv.xNome"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_XNOME";
            _globalAttributes["enderFerro.xLgr"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_XLGR";
            _globalAttributes["enderFerro.nro"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_NRO";
            _globalAttributes["enderFerro.xCpl"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_XCPL";
            _globalAttributes["enderFerro.xBairro"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_XBAIRRO";
            _globalAttributes["enderFerro.cMun"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_CMUN";
            _globalAttributes["enderFerro.xMun"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_XMUN";
            _globalAttributes["enderFerro.CEP"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_CEP";
            _globalAttributes["enderFerro.UF"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERROENV_ENDERFERRO_UF";
            _globalAttributes["duto.vTar"] = "INFCTENORM_INFMODAL_DUTO_VTAR";
            _globalAttributes["duto.dIni"] = "INFCTENORM_INFMODAL_DUTO_DINI";
            _globalAttributes["duto.dFim"] = "INFCTENORM_INFMODAL_DUTO_DFIM";
            _globalAttributes["fat.nFat"] = "INFCTENORM_COBR_FAT_NFAT";
            _globalAttributes["fat.vOrig"] = "INFCTENORM_COBR_FAT_VORIG";
            _globalAttributes["fat.vDesc"] = "INFCTENORM_COBR_FAT_VDESC";
            _globalAttributes["fat.vLiq"] = "INFCTENORM_COBR_FAT_VLIQ";
            _globalAttributes["dup.nDup"] = "INFCTENORM_COBR_DUP_NDUP";
            _globalAttributes["dup.dVenc"] = "INFCTENORM_COBR_DUP_DVENC";
            _globalAttributes["dup.vDup"] = "INFCTENORM_COBR_DUP_VDUP";
            _globalAttributes["infCteSub.chCte"] = "INFCTESUB_CHCTE";
            _globalAttributes["infCteSub.refCteAnu"] = "INFCTESUB_REFCTEANU";
            _globalAttributes["infCteSub.indAlteraToma"] = "INFCTESUB_INDALTERATOMA";
            _globalAttributes["tomaICMS.refNFe"] = "INFCTESUB_TOMAICMS_REFNFE";
            _globalAttributes["tomaICMS.refCte"] = "INFCTESUB_TOMAICMS_REFCTE";
            _globalAttributes["refNF.CNPJ"] = "INFCTESUB_TOMAICMS_REFNF_CNPJ";
            _globalAttributes["refNF.CPF"] = "INFCTESUB_TOMAICMS_REFNF_CPF";
            _globalAttributes["refNF.mod"] = "INFCTESUB_TOMAICMS_REFNF_MOD";
            _globalAttributes["refNF.serie"] = "INFCTESUB_TOMAICMS_REFNF_SERIE";
            _globalAttributes["refNF.subserie"] = "INFCTESUB_TOMAICMS_REFNF_SUBSERIE";
            _globalAttributes["refNF.nro"] = "INFCTESUB_TOMAICMS_REFNF_NRO";
            _globalAttributes["refNF.valor"] = "INFCTESUB_TOMAICMS_REFNF_VALOR";
            _globalAttributes["refNF.dEmi"] = "INFCTESUB_TOMAICMS_REFNF_DEMI";
            // These multimodal paths resolve here, while the infCTeMultimodal path resolves
            // through _multiAttributes.
            _globalAttributes["multimodal.COTM"] = "INFCTENORM_INFMODAL_MULTIMODAL_COTM";
            _globalAttributes["multimodal.indNegociavel"] = "INFCTENORM_INFMODAL_MULTIMODAL_INDNEGOCIAVEL";
            _globalAttributes["infSeg.xSeg"] = "INFCTENORM_INFMODAL_MULTIMODAL_SEG_INFSEG_XSEG";
            _globalAttributes["infSeg.CNPJ"] = "INFCTENORM_INFMODAL_MULTIMODAL_SEG_INFSEG_CNPJ";
            _globalAttributes["seg.nApol"] = "INFCTENORM_INFMODAL_MULTIMODAL_SEG_NAPOL";
            _globalAttributes["seg.nAver"] = "INFCTENORM_INFMODAL_MULTIMODAL_SEG_NAVER";
            _globalAttributes["infGlobalizado.xObs"] = "INFGLOBALIZADO_XOBS";
            _globalAttributes["infCteAnu.chCte"] = "INFCTEANU_CHCTE";
            _globalAttributes["infCteAnu.dEmi"] = "INFCTEANU_DEMI";
            // tomador keys are flat. Address parts such as tomador.xLgr and tomador.CEP sit
            // directly under tomador instead of under an address group, unlike enderToma for
            // toma4.
            _globalAttributes["tomador.CNPJ_COLD"] = "TOMADOR_CNPJ";
            _globalAttributes["tomador.CPF_COLD"] = "TOMADOR_CPF";
            _globalAttributes["tomador.CNPJ"] = "TOMADOR_CPFCNPJ";
            _globalAttributes["tomador.CPF"] = "TOMADOR_CPFCNPJ";
            _globalAttributes["tomador.IE"] = "TOMADOR_IE";
            _globalAttributes["tomador.xNome"] = "TOMADOR_XNOME";
            _globalAttributes["tomador.xFant"] = "TOMADOR_XFANT";
            _globalAttributes["tomador.fone"] = "TOMADOR_FONE";
            _globalAttributes["tomador.endereco"] = "TOMADOR_ENDERTOMA_ENDERECO";
            _globalAttributes["tomador.enderecoLogradouro"] = "TOMADOR_ENDERTOMA_ENDERECO_LOGRADOURO";
            _globalAttributes["tomador.xMun"] = "TOMADOR_ENDERTOMA_XMUN";
            _globalAttributes["tomador.CEP"] = "TOMADOR_ENDERTOMA_CEP";
            _globalAttributes["tomador.UF"] = "TOMADOR_ENDERTOMA_UF";
            _globalAttributes["tomador.xPais"] = "TOMADOR_ENDERTOMA_XPAIS";
            _globalAttributes["tomador.nro"] = "TOMADOR_ENDERTOMA_NRO";
            _globalAttributes["tomador.xBairro"] = "TOMADOR_ENDERTOMA_XBAIRRO";
            _globalAttributes["tomador.xLgr"] = "TOMADOR_ENDERTOMA_XLGR";
        }

        /// <summary>
        /// Built with a collection initializer, which calls Add. A repeated key throws during
        /// static initialization instead of replacing the earlier type. peri here pairs with the
        /// peri paths kept in _dangerousAttributes.
        /// </summary>
        private static void LoadGlobalArrayListTypes()
        {
            _globalArrayListTypes = new Dictionary<string, Type>
            {
                {
                    "ObsCont",
                    typeof (CTeDocumentObjects.CTeObsCont300VO)
                },
                {
                    "ObsFisco",
                    typeof (CTeDocumentObjects.CTeObsFisco300VO)
                },
                {
                    "Comp",
                    typeof (CTeDocumentObjects.CTeComp300VO)
                },
                {
                    "seg",
                    typeof (CTeDocumentObjects.CTeSeg300VO)
                },
                {
                    "veicNovos",
                    typeof (CTeDocumentObjects.CTeVeicNovos300VO)
                },
                {
                    "infQ",
                    typeof (CTeDocumentObjects.CTeInfQ300VO)
                },
                {
                    "occ",
                    typeof (CTeDocumentObjects.CTeOcc300VO)
                },
                {
                    "dup",
                    typeof (CTeDocumentObjects.CTeDup300VO)
                },
                {
                    "pass",
                    typeof (CTeDocumentObjects.CTePass300VO)
                },
                {
                    "balsa",
                    typeof (CTeDocumentObjects.CTeBalsa300VO)
                },
                {
                    "ferroEnv",
                    typeof (CTeDocumentObjects.CTeFerroEnv300VO)
                },
                 {
                    "infDoc.infNF",
                    typeof (CTeDocumentObjects.CTeInfDocInfNF300VO)
                },
                {
                    "infDoc.infNFe",
                    typeof (CTeDocumentObjects.CTeInfDocInfNFe300VO)
                },
                 {
                    "peri",
                    typeof (CTeDocumentObjects.CTePeri300VO)
                },
            };
        }
        #endregion Global Data

        #region WayWater Data
        /// <summary>
        /// Keys start below detCont and keep the full remaining path. infDoc.infNF.nDoc therefore
        /// needs both infDoc and infNF in the key, unlike the two-part keys of the Global section.
        /// </summary>
        private static void LoadWayWaterAttributes()
        {
            _wayWaterAttributes = new Dictionary<string, string>();
            _wayWaterAttributes["detCont.nCont"]        = "INFCTENORM_INFMODAL_AQUAV_DETCONT_NCONT";
            _wayWaterAttributes["detCont.lacre"]        = "INFCTENORM_INFMODAL_AQUAV_DETCONT_LACRE";
            _wayWaterAttributes["infDoc.infNF.serie"]   = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_SERIE";
            _wayWaterAttributes["infDoc.infNF.nDoc"]    = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_NDOC";
            _wayWaterAttributes["infDoc.infNF.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_UNIDRAT";
            _wayWaterAttributes["infDoc.infNFe.chave"]  = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_CHAVE";
            _wayWaterAttributes["infDoc.infNFe.unidRat"]= "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_UNIDRAT";
        }

        /// <summary>
        /// Lists lacre and infDoc as well as the two dotted infDoc paths, and all four map to
        /// distinct value-object types.
        /// </summary>
        private static void LoadWayWaterArrayListTypes()
        {
            _wayWaterlArrayListTypes = new Dictionary<string, Type>
            {
                {
                    "lacre",
                    typeof (CTeDocumentObjects.CTeLacre300VO)
                },
                {
                    "infDoc",
                    typeof (CTeDocumentObjects.CTeInfDoc300VO)
                },
                {
                    "infDoc.infNF",
                    typeof (CTeDocumentObjects.CTeInfDocInfNF300VO)
                },
                {
                    "infDoc.infNFe",
                    typeof (CTeDocumentObjects.CTeInfDocInfNFe300VO)
                }
            };
        }
        #endregion WayWater Data

        #region Original Data
        /// <summary>
        /// locRet, emiDocAnt and infNF all write DOCORIG_CPFCNPJ, and infNF.cnpj is the only
        /// lower-case element name in these keys. Paper and electronic documents split only where
        /// the field names differ: infNFe.nDoc gives DOCORIGELE_NDOC, but infNFe.tpDoc still gives
        /// DOCORIG_TPDOC.
        /// </summary>
        private static void LoadOriginalAttributes()
        {
            _originalAttributes = new Dictionary<string, string>();
            _originalAttributes["infNF.nRoma"]="DOCORIG_NROMA";
            _originalAttributes["infNF.nPed"]="DOCORIG_NPED";
            _originalAttributes["infNF.serie"]="DOCORIG_SERIE";
            _originalAttributes["infNF.nDoc"]="DOCORIG_NDOC";
            _originalAttributes["infNF.dEmi"]="DOCORIG_DEMI";
            _originalAttributes["infNF.vBC"]="DOCORIG_VBC";
            _originalAttributes["infNF.vICMS"]="DOCORIG_VICMS";
            _originalAttributes["infNF.vBCST"]="DOCORIG_VBCST";
            _originalAttributes["infNF.vST"]="DOCORIG_VST";
            _originalAttributes["infNF.vProd"]="DOCORIG_VPROD";
            _originalAttributes["infNF.vNF"]="DOCORIG_VNF";
            _originalAttributes["infNF.nCFOP"]="DOCORIG_NCFOP";
            _originalAttributes["infNF.nPeso"]="DOCORIG_NPESO";
            _originalAttributes["infNF.PIN"]="DOCORIG_PIN";
            _originalAttributes["infNF.tpDoc"]="DOCORIG_TPDOC";
            _originalAttributes["infNF.cnpj"]="DOCORIG_CPFCNPJ";
            _originalAttributes["infNF.mod"]="DOCORIG_MOD";
            _originalAttributes["locRet.CNPJ"]="DOCORIG_CPFCNPJ";
            _originalAttributes["locRet.CPF"]="DOCORIG_CPFCNPJ";
            _originalAttributes["locRet.xNome"]="DOCORIG_XNOME";
            _originalAttributes["locRet.xLgr"]="DOCORIG_XLGR";
            _originalAttributes["locRet.nro"]="DOCORIG_NRO";
            _originalAttributes["locRet.xCpl"]="DOCORIG_XCPL";
            _originalAttributes["locRet.xBairro"]="DOCORIG_XBAIRRO";
            _originalAttributes["locRet.cMun"]="DOCORIG_CMUN";
            _originalAttributes["locRet.xMun"]="DOCORIG_XMUN";
            _originalAttributes["locRet.UF"]="DOCORIG_UF";
            _originalAttributes["infNFe.nDoc"]="DOCORIGELE_NDOC";
            _originalAttributes["infNFe.serie"]="DOCORIGELE_SERIE";
            _originalAttributes["infNFe.chave"]="DOCORIGELE_CHAVE";
            _originalAttributes["infNFe.PIN"]="DOCORIGELE_PIN";
            _originalAttributes["infNFe.tpDoc"]="DOCORIG_TPDOC";
            _originalAttributes["infOutros.tpDoc"]="DOCORIG_TPDOC";
            _originalAttributes["infOutros.descOutros"]="DOCORIG_DESCOUTROS";
            _originalAttributes["infOutros.nDoc"]="DOCORIG_NDOC";
            _originalAttributes["infOutros.dEmi"]="DOCORIG_DEMI";
            _originalAttributes["infOutros.vDocFisc"]="DOCORIG_VDOCFISC";
            _originalAttributes["emiDocAnt.CNPJ"]="DOCORIG_CPFCNPJ";
            _originalAttributes["emiDocAnt.CPF"]="DOCORIG_CPFCNPJ";
            _originalAttributes["emiDocAnt.IE"]="DOCORIG_IE";
            _originalAttributes["emiDocAnt.UF"]="DOCORIG_UF";
            _originalAttributes["emiDocAnt.xNome"]="DOCORIG_XNOME";
            _originalAttributes["idDocAntPap.tpDoc"]="DOCORIG_TPDOC";
            _originalAttributes["idDocAntPap.serie"]="DOCORIG_SERIE";
            _originalAttributes["idDocAntPap.subser"]="DOCORIG_SUBSER";
            _originalAttributes["idDocAntPap.nDoc"]="DOCORIG_NDOC";
            _originalAttributes["idDocAntPap.dEmi"]="DOCORIG_DEMI";
            _originalAttributes["idDocAntEle.chCTe"]="DOCORIGELE_CHAVE";
            _originalAttributes["idDocAntEle.tpDoc"]="DOCORIG_TPDOC";
        }

        /// <summary>
        /// idDocAnt is bare while its children idDocAntPap and idDocAntEle get their own types. A
        /// lookup by either child name finds its type without the parent prefix.
        /// </summary>
        private static void LoadOriginalArrayListTypes()
        {
            _originalArrayListTypes = new Dictionary<string, Type>
            {
                {
                    "idDocAnt",
                    typeof (CTeDocumentObjects.CTeIdDocAnt300VO)
                },
                {
                    "idDocAntPap",
                    typeof (CTeDocumentObjects.CTeIdDocAntPap300VO)
                },
                {
                    "idDocAntEle",
                    typeof (CTeDocumentObjects.CTeIdDocAntEle300VO)
                }
            };
        }

        /// <summary>
        /// Each key is a parent element joined by a dot to the field name that _originalAttributes
        /// gives that element. idDocAntPap.tpDoc resolves to DOCORIG_TPDOC, which gives the key
        /// idDocAntPap.DOCORIG_TPDOC, and the list there maps 13 to BL.
        /// </summary>
        private static void LoadOriginalFields()
        {
            _originalCodeFields = new Dictionary<string, Hashtable>();
            Hashtable auxHashtable = new Hashtable();
            auxHashtable.Add("07", "ATRE");
            auxHashtable.Add("08", "DTA");
            auxHashtable.Add("09", "CAI");
            auxHashtable.Add("10", "CPI");
            auxHashtable.Add("11", "CA");
            auxHashtable.Add("12", "TIF");
            auxHashtable.Add("13", "BL");

            // Assigned with the indexer, so a later assignment under this key would replace the
            // list rather than throw. The Add calls on the Hashtable still throw on a repeated
            // code.
            _originalCodeFields["idDocAntPap.DOCORIG_TPDOC"] = auxHashtable;
            
            auxHashtable = new Hashtable();
            auxHashtable.Add("00", "Declaração");
            auxHashtable.Add("10", "Dutoviário");
            auxHashtable.Add("59", "CF-e SAT");
            auxHashtable.Add("65", "NFC-e");
            auxHashtable.Add("99", "Outros");
            // Shares codes 00 and 99, with the same texts, with the DOCORIG_TPDOC list in
            // _globalCodeFields, and adds 10, 59 and 65.
            _originalCodeFields["infOutros.DOCORIG_TPDOC"] = auxHashtable;

            auxHashtable = new Hashtable();
            auxHashtable.Add("01", "NF Modelo 01/1A e Avulsa");
            auxHashtable.Add("04", "NF de Produtor");
            // Keyed for infNF.mod, which _originalAttributes maps to DOCORIG_MOD. Only codes 01
            // and 04 have descriptions.
            _originalCodeFields["infNF.DOCORIG_MOD"] = auxHashtable;

        }
 #endregion Original Data
        
        #region Road Data
        /// <summary>
        /// All six keys sit under veicNovos, and their fields begin with INFCTENORM_VEICNOVOS.
        /// </summary>
        private static void LoadRoadAttributes()
        {
            _roadAttributes = new Dictionary<string, string>();
            _roadAttributes["veicNovos.chassi"] = "INFCTENORM_VEICNOVOS_CHASSI";
            _roadAttributes["veicNovos.cCor"]   = "INFCTENORM_VEICNOVOS_CCOR";
            _roadAttributes["veicNovos.xCor"]   = "INFCTENORM_VEICNOVOS_XCOR";
            _roadAttributes["veicNovos.cMod"]   = "INFCTENORM_VEICNOVOS_CMOD";
            _roadAttributes["veicNovos.vUnit"]  = "INFCTENORM_VEICNOVOS_VUNIT";
            _roadAttributes["veicNovos.vFrete"] = "INFCTENORM_VEICNOVOS_VFRETE";
        }
        #endregion Road Data

        #region Multimodal Data
        /// <summary>
        /// Holds one path whose field begins with INFSERVVINC rather than the INFCTENORM prefix
        /// used for the multimodal keys in _globalAttributes.
        /// </summary>
        private static void LoadMultiAttributes()
        {
            _multiAttributes = new Dictionary<string, string>();
            _multiAttributes["infCTeMultimodal.chCTeMultimodal"] = "INFSERVVINC_INFCTEMULTIMODAL_CHCTEMULTIMODAL";
        }

        /// <summary>
        /// Uses the indexer, so a second assignment under infCTeMultimodal would replace the type
        /// instead of throwing.
        /// </summary>
        private static void LoadMultiArrayListTypes()
        {
            _multiArrayListTypes = new Dictionary<string, Type>();
            _multiArrayListTypes["infCTeMultimodal"]  = typeof(CTeDocumentObjects.CTeInfCTeMultimodal300VO);
        }
        #endregion Multimodal Data
#endregion Callback Methods

    }
}
