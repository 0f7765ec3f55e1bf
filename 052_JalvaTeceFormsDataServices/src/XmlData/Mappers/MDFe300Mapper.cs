/*
 * Builds static lookup tables that relate dotted element paths of a document to flat uppercase
 * target names, and attach masks, repeating-element item types and display texts for coded values.
 * The static constructor fills all of them once, by calling nine loaders in a fixed order. Each
 * loader replaces its dictionary outright rather than merging into it. The global tables cover
 * identification, issuer, modal, totals, seals and authorized parties. Separate tables cover
 * documents under infMunDescarga, the peri group and the seg group. All state is static and
 * reachable through public get/set properties, so a replacement made through a setter is seen by
 * every later reader.
 */
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe300;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using System;
using System.Collections;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
    public class MDFe300Mapper
    {
        #region Constructor

        /// <summary>
        /// Runs once, before the first use of any static member, so every table is filled before
        /// any property is read. Order matters: LoadDangerousAttributes also writes into
        /// _originalAttributes. It must therefore follow LoadOriginalAttributes; otherwise that
        /// field is still null and the entry would be lost, or a NullReferenceException would
        /// follow. Any exception here becomes a TypeInitializationException, and the type then
        /// stays unusable for the rest of the process.
        /// </summary>
        static MDFe300Mapper()
        {
            LoadMaskedFields();
            LoadGlobalArrayListTypes();
            LoadGlobalAttributes();
            LoadGlobalCodeFields();
            LoadOriginalArrayListTypes();
            LoadOriginalAttributes();
            LoadDangerousAttributes();
            LoadSegAttributes();
            LoadSegArrayListTypes();
        }

        #endregion

        #region Fields

        /// <summary>
        /// All maps use the default case-sensitive string comparer, so a lookup key must match the
        /// stored casing exactly. "dEmi" and "DEMI" are different keys.
        /// </summary>
        private static IDictionary<string, MaskTypeEnum> _maskedFields;
        private static IDictionary<string, Type> _globalArrayListTypes;
        private static IDictionary<string, string> _globalAttributes;
        private static IDictionary<string, Hashtable> _globalCodeFields;
        private static IDictionary<string, Type> _originalArrayListTypes;
        private static IDictionary<string, string> _originalAttributes;
        private static IDictionary<string, string> _dangerousAttributes;
        private static IDictionary<string, string> _segAttributes;
        private static IDictionary<string, Type> _segArrayListTypes;

        #endregion

        #region Properties

        /// <summary>
        /// The setters swap a whole dictionary with no copying or checks. Assigning null leaves
        /// later readers with null instead of a table.
        /// </summary>
        public static IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return MDFe300Mapper._maskedFields; }
            set { MDFe300Mapper._maskedFields = value; }
        }
        public static IDictionary<string, Type> GlobalArrayListTypes
        {
            get { return MDFe300Mapper._globalArrayListTypes; }
            set { MDFe300Mapper._globalArrayListTypes = value; }
        }
        public static IDictionary<string, string> GlobalAttributes
        {
            get { return MDFe300Mapper._globalAttributes; }
            set { MDFe300Mapper._globalAttributes = value; }
        }
        public static IDictionary<string, Hashtable> GlobalCodeFields
        {
            get { return MDFe300Mapper._globalCodeFields; }
            set { MDFe300Mapper._globalCodeFields = value; }
        }
        public static IDictionary<string, Type> OriginalArrayListTypes
        {
            get { return MDFe300Mapper._originalArrayListTypes; }
            set { MDFe300Mapper._originalArrayListTypes = value; }
        }
        public static IDictionary<string, string> OriginalAttributes
        {
            get { return MDFe300Mapper._originalAttributes; }
            set { MDFe300Mapper._originalAttributes = value; }
        }
        public static IDictionary<string, string> DangerousAttributes
        {
            get { return MDFe300Mapper._dangerousAttributes; }
            set { MDFe300Mapper._dangerousAttributes = value; }
        }
        public static IDictionary<string, string> SegAttributes
        {
            get { return MDFe300Mapper._segAttributes; }
            set { MDFe300Mapper._segAttributes = value; }
        }
        public static IDictionary<string, Type> SegArrayListTypes
        {
            get { return MDFe300Mapper._segArrayListTypes; }
            set { MDFe300Mapper._segArrayListTypes = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Keys are bare element names, unlike the "parent.child" keys of the attribute maps. Every
        /// element called "CNPJ" therefore gets the same mask, whatever its parent. "dhEmi" and
        /// "dEmi" get DateTime, while "dPrev", "dVig" and "dVoo" get Date. The collection
        /// initializer calls Add, so a repeated key throws during type initialization.
        /// </summary>
        private static void LoadMaskedFields()
        {
            MaskedFields = new Dictionary<string, MaskTypeEnum>()
            {
                {"CNPJ", MaskTypeEnum.CNPJ},
                {"CPF", MaskTypeEnum.CPF},
                {"dhEmi", MaskTypeEnum.DateTime},
                {"dPrev", MaskTypeEnum.Date},
                {"CEP", MaskTypeEnum.CEP},
                {"dVig", MaskTypeEnum.Date},
                {"dVoo", MaskTypeEnum.Date},
                {"dEmi", MaskTypeEnum.DateTime},
            };
        }

        /// <summary>
        /// Maps a bare element name to the value-object type used for each item of that repeating
        /// element. Several of these names also act as path prefixes in _globalAttributes, for
        /// example "prop" in "veicTracao.prop.CPF" and "vag" in "vag.pesoBC".
        /// </summary>
        private static void LoadGlobalArrayListTypes()
        {
            _globalArrayListTypes = new Dictionary<string, Type>()
            {
                { "infMunCarrega", typeof(MDFeInfMunCarrega300VO) },
                { "infPercurso", typeof(MDFeInfPercurso300VO) },
                { "infMunDescarga", typeof(MDFeInfMunDescarga300VO) },
                { "infCTe", typeof(MDFeInfCTe300VO) },
                { "infNFe", typeof(MDFeInfNFe300VO) },
                { "infMDFeTransp", typeof(MDFeInfMDFeTransp300VO) },
                { "lacres", typeof(MDFeLacres300VO) },
                { "autXML", typeof(MDFeAutXML300VO) },
                { "condutor", typeof(MDFeCondutor300VO)},
                { "veicReboque", typeof(MDFeVeicReboque300VO)},
                { "disp", typeof(MDFeDisp300VO)},
                { "infTermCarreg", typeof(MDFeInfTermCarreg300VO)},
                { "infTermDescarreg", typeof(MDFeInfTermDescarreg300VO)},
                { "infEmbComb", typeof(MDFeInfEmbComb300VO)},
                { "infUnidCargaVazia", typeof(MDFeInfUnidCargaVazia300VO)},
                { "vag", typeof(MDFeVag300VO)},
                { "prop", typeof(MDFeProp300VO)},
                { "infCIOT", typeof(MDFeInfCIOT300VO)}
            };
        }

        /// <summary>
        /// Keys are the nearest parent element plus the child, for example "enderEmit.UF". Values
        /// spell out the full path in uppercase, for example "EMIT_ENDEREMIT_UF". Entries are set
        /// through the indexer, so a repeated key silently overwrites the earlier target instead of
        /// throwing as Add would.
        /// </summary>
        private static void LoadGlobalAttributes()
        {
            _globalAttributes = new Dictionary<string, string>();

            // The ide group. "ide.nProt" and "ide.nProtCold" are the exceptions here: they point
            // at names with the PROTMDFE_INFPROT prefix rather than IDE.
            _globalAttributes["ide.cUF"] = "IDE_CUF";
            _globalAttributes["ide.tpAmb"] = "IDE_TPAMB";
            _globalAttributes["ide.tpEmit"] = "IDE_TPEMIT";
            _globalAttributes["ide.tpTransp"] = "IDE_TPTRANSP";
            _globalAttributes["ide.mod"] = "IDE_MOD";
            _globalAttributes["ide.serie"] = "IDE_SERIE";
            _globalAttributes["ide.nMDF"] = "IDE_NMDF";
            _globalAttributes["ide.cMDF"] = "IDE_CMDF";
            _globalAttributes["ide.cDV"] = "IDE_CDV";
            _globalAttributes["ide.modal"] = "IDE_MODAL";
            _globalAttributes["ide.dhEmi"] = "IDE_DHEMI";
            _globalAttributes["ide.tpEmis"] = "IDE_TPEMIS";
            _globalAttributes["ide.procEmi"] = "IDE_PROCEMI";
            _globalAttributes["ide.verProc"] = "IDE_VERPROC";
            _globalAttributes["ide.UFIni"] = "IDE_UFINI";
            _globalAttributes["ide.UFFim"] = "IDE_UFFIM";
            _globalAttributes["ide.nProt"] = "PROTMDFE_INFPROT_NPROT";
            _globalAttributes["ide.nProtCold"] = "PROTMDFE_INFPROT_NPROTCOLD";
            _globalAttributes["ide.dhIniViagem"] = "IDE_DHINIVIAGEM";
            _globalAttributes["ide.indCanalVerde"] = "IDE_INDCANALVERDE";
            _globalAttributes["ide.indCarregaPosterior"] = "IDE_INDCARREGAPOSTERIOR";

            // The repeating infMunCarrega and infPercurso items map to targets under IDE_, even
            // though their keys do not start with "ide.".
            _globalAttributes["infMunCarrega.cMunCarrega"] = "IDE_INFMUNCARREGA_CMUNCARREGA";
            _globalAttributes["infMunCarrega.xMunCarrega"] = "IDE_INFMUNCARREGA_XMUNCARREGA";

            _globalAttributes["infPercurso.UFPer"] = "IDE_INFPERCURSO_UFPER";

            // Both CNPJ and CPF of the issuer are mapped, and those bare names are also
            // MaskedFields keys.
            _globalAttributes["emit.CNPJ"] = "EMIT_CNPJ";
            _globalAttributes["emit.CPF"] = "EMIT_CPF";
            _globalAttributes["emit.IE"] = "EMIT_IE";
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
            _globalAttributes["enderEmit.email"] = "EMIT_ENDEREMIT_EMAIL";

            // The road modal group. "codAgPorto" is a single-segment key with no parent prefix, so
            // a lookup for it must use the bare name.
            _globalAttributes["infANTT.RNTRC"] = "INFMODAL_RODO_INFANTT_RNTRC";
            _globalAttributes["codAgPorto"] = "INFMODAL_RODO_CODAGPORTO";
            _globalAttributes["lacRodo.nLacre"] = "INFMODAL_RODO_LACRODO_NLACRE";

            // The parent prefix is what tells apart children with the same name. "infCIOT.CPF",
            // "condutor.CPF", "disp.CPFPg" and "emit.CPF" each reach a different target.
            _globalAttributes["infCIOT.CIOT"] = "INFMODAL_RODO_INFANTT_INFCIOT_CIOT";
            _globalAttributes["infCIOT.CPF"] = "INFMODAL_RODO_INFANTT_INFCIOT_CPF";
            _globalAttributes["infCIOT.CNPJ"] = "INFMODAL_RODO_INFANTT_INFCIOT_CNPJ";
            _globalAttributes["disp.CNPJForn"] = "INFMODAL_RODO_INFANTT_VALEPED_DISP_CNPJFORN";
            _globalAttributes["disp.CNPJPg"] = "INFMODAL_RODO_INFANTT_VALEPED_DISP_CNPJPG";
            _globalAttributes["disp.CPFPg"] = "INFMODAL_RODO_INFANTT_VALEPED_DISP_CPFPG";
            _globalAttributes["disp.nCompra"] = "INFMODAL_RODO_INFANTT_VALEPED_DISP_NCOMPRA";
            _globalAttributes["disp.vValePed"] = "INFMODAL_RODO_INFANTT_VALEPED_DISP_VVALEPED";
            _globalAttributes["disp.tpValePed"] = "INFMODAL_RODO_INFANTT_VALEPED_DISP_TPVALEPED";
            _globalAttributes["valePed.categCombVeic"] = "INFMODAL_RODO_INFANTT_VALEPED_CATEGCOMBVEIC";
            _globalAttributes["infContratante.CPF"] = "INFMODAL_RODO_INFANTT_INFCONTRATANTE.CPF";
            _globalAttributes["infContratante.CNPJ"] = "INFMODAL_RODO_INFANTT_INFCONTRATANTE.CNPJ";
            _globalAttributes["veicTracao.cInt"] = "INFMODAL_RODO_VEICTRACAO_CINT";
            _globalAttributes["veicTracao.placa"] = "INFMODAL_RODO_VEICTRACAO_PLACA";
            _globalAttributes["veicTracao.RENAVAM"] = "INFMODAL_RODO_VEICTRACAO_RENAVAM";
            _globalAttributes["veicTracao.tara"] = "INFMODAL_RODO_VEICTRACAO_TARA";
            _globalAttributes["veicTracao.capKG"] = "INFMODAL_RODO_VEICTRACAO_CAPKG";
            _globalAttributes["veicTracao.capM3"] = "INFMODAL_RODO_VEICTRACAO_CAPM3";
            _globalAttributes["veicTracao.tpRod"] = "INFMODAL_RODO_VEICTRACAO_TPROD";
            _globalAttributes["veicTracao.tpCar"] = "INFMODAL_RODO_VEICTRACAO_TPCAR";
            _globalAttributes["veicTracao.UF"] = "INFMODAL_RODO_VEICTRACAO_UF";
            // Owner data uses three-segment keys, so the traction vehicle and trailer owners
            // ("veicReboque.prop.CPF") stay separate even though both repeat "prop.CPF".
            _globalAttributes["veicTracao.prop.CPF"] = "INFMODAL_RODO_VEICTRACAO_PROP_CPF";
            _globalAttributes["veicTracao.prop.CNPJ"] = "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ";
            _globalAttributes["veicTracao.prop.RNTRC"] = "INFMODAL_RODO_VEICTRACAO_PROP_RNTRC";
            _globalAttributes["veicTracao.prop.xNome"] = "INFMODAL_RODO_VEICTRACAO_PROP_XNOME";
            _globalAttributes["veicTracao.prop.IE"] = "INFMODAL_RODO_VEICTRACAO_PROP_IE";
            _globalAttributes["veicTracao.prop.UF"] = "INFMODAL_RODO_VEICTRACAO_PROP_UF";
            _globalAttributes["veicTracao.prop.tpProp"] = "INFMODAL_RODO_VEICTRACAO_PROP_TPPROP";
            _globalAttributes["condutor.xNome"] = "INFMODAL_RODO_VEICTRACAO_CONDUTOR_XNOME";
            _globalAttributes["condutor.CPF"] = "INFMODAL_RODO_VEICTRACAO_CONDUTOR_CPF";
            _globalAttributes["veicReboque.cInt"] = "INFMODAL_RODO_VEICREBOQUE_CINT";
            _globalAttributes["veicReboque.placa"] = "INFMODAL_RODO_VEICREBOQUE_PLACA";
            _globalAttributes["veicReboque.RENAVAM"] = "INFMODAL_RODO_VEICREBOQUE_RENAVAM";
            _globalAttributes["veicReboque.tara"] = "INFMODAL_RODO_VEICREBOQUE_TARA";
            _globalAttributes["veicReboque.capKG"] = "INFMODAL_RODO_VEICREBOQUE_CAPKG";
            _globalAttributes["veicReboque.capM3"] = "INFMODAL_RODO_VEICREBOQUE_CAPM3";
            _globalAttributes["veicReboque.tpCar"] = "INFMODAL_RODO_VEICREBOQUE_TPCAR";
            _globalAttributes["veicReboque.UF"] = "INFMODAL_RODO_VEICREBOQUE_UF";
            _globalAttributes["veicReboque.prop.CPF"] = "INFMODAL_RODO_VEICREBOQUE_PROP_CPF";
            _globalAttributes["veicReboque.prop.CNPJ"] = "INFMODAL_RODO_VEICREBOQUE_PROP_CNPJ";
            _globalAttributes["veicReboque.prop.RNTRC"] = "INFMODAL_RODO_VEICREBOQUE_PROP_RNTRC";
            _globalAttributes["veicReboque.prop.xNome"] = "INFMODAL_RODO_VEICREBOQUE_PROP_XNOME";
            _globalAttributes["veicReboque.prop.IE"] = "INFMODAL_RODO_VEICREBOQUE_PROP_IE";
            _globalAttributes["veicReboque.prop.UF"] = "INFMODAL_RODO_VEICREBOQUE_PROP_UF";
            _globalAttributes["veicReboque.prop.tpProp"] = "INFMODAL_RODO_VEICREBOQUE_PROP_TPPROP";

            // The air modal group. Its "dVoo" child is also listed in MaskedFields as a Date.
            _globalAttributes["aereo.nac"] = "INFMODAL_AEREO_NAC";
            _globalAttributes["aereo.matr"] = "INFMODAL_AEREO_MATR";
            _globalAttributes["aereo.nVoo"] = "INFMODAL_AEREO_NVOO";
            _globalAttributes["aereo.cAerEmb"] = "INFMODAL_AEREO_CAEREMB";
            _globalAttributes["aereo.cAerDes"] = "INFMODAL_AEREO_CAERDES";
            _globalAttributes["aereo.dVoo"] = "INFMODAL_AEREO_DVOO";

            // The waterway modal group. "aquav.tpNav" and the two empty-unit type fields resolve
            // to targets that have code tables in _globalCodeFields.
            _globalAttributes["aquav.irin"] = "INFMODAL_AQUAV_IRIN";
            _globalAttributes["aquav.tpEmb"] = "INFMODAL_AQUAV_TPEMB";
            _globalAttributes["aquav.cEmbar"] = "INFMODAL_AQUAV_CEMBAR";
            _globalAttributes["aquav.xEmbar"] = "INFMODAL_AQUAV_XEMBAR";
            _globalAttributes["aquav.nViag"] = "INFMODAL_AQUAV_NVIAG";
            _globalAttributes["aquav.cPrtEmb"] = "INFMODAL_AQUAV_CPRTEMB";
            _globalAttributes["aquav.cPrtDest"] = "INFMODAL_AQUAV_CPRTDEST";
            _globalAttributes["aquav.prtTrans"] = "INFMODAL_AQUAV_PRTTRANS";
            _globalAttributes["aquav.tpNav"] = "INFMODAL_AQUAV_TPNAV";
            _globalAttributes["infTermCarreg.cTermCarreg"] = "INFMODAL_AQUAV_INFTERMCARREG_CTERMCARREG";
            _globalAttributes["infTermCarreg.xTermCarreg"] = "INFMODAL_AQUAV_INFTERMCARREG_XTERMCARREG";
            _globalAttributes["infTermDescarreg.cTermDescarreg"] = "INFMODAL_AQUAV_INFTERMDESCARREG_CTERMDESCARREG";
            _globalAttributes["infTermDescarreg.xTermDescarreg"] = "INFMODAL_AQUAV_INFTERMDESCARREG_XTERMDESCARREG";
            _globalAttributes["infEmbComb.cEmbComb"] = "INFMODAL_AQUAV_INFEMBCOMB_CEMBCOMB";
            _globalAttributes["infEmbComb.xBalsa"] = "INFMODAL_AQUAV_INFEMBCOMB_XBALSA";
            _globalAttributes["infUnidCargaVazia.idUnidCargaVazia"] = "INFMODAL_AQUAV_INFUNIDCARGAVAZIA_IDUNIDCARGAVAZIA";
            _globalAttributes["infUnidCargaVazia.tpUnidCargaVazia"] = "INFMODAL_AQUAV_INFUNIDCARGAVAZIA_TPUNIDCARGAVAZIA";
            _globalAttributes["infUnidTranspVazia.idUnidTranspVazia"] = "INFMODAL_AQUAV_INFUNIDTRANSPVAZIA_IDUNIDTRANSPVAZIA";
            _globalAttributes["infUnidTranspVazia.tpUnidTranspVazia"] = "INFMODAL_AQUAV_INFUNIDTRANSPVAZIA_TPUNIDTRANSPVAZIA";

            // The rail modal group: train header fields under "trem.", then per-wagon fields under
            // "vag.", whose item type is MDFeVag300VO.
            _globalAttributes["trem.xPref"] = "INFMODAL_FERROV_TREM_XPREF";
            _globalAttributes["trem.dhTrem"] = "INFMODAL_FERROV_TREM_DHTREM";
            _globalAttributes["trem.xOri"] = "INFMODAL_FERROV_TREM_XORI";
            _globalAttributes["trem.xDest"] = "INFMODAL_FERROV_TREM_XDEST";
            _globalAttributes["trem.qVag"] = "INFMODAL_FERROV_TREM_QVAG";
            _globalAttributes["vag.pesoBC"] = "INFMODAL_FERROV_VAG_PESOBC";
            _globalAttributes["vag.pesoR"] = "INFMODAL_FERROV_VAG_PESOR";
            _globalAttributes["vag.tpVag"] = "INFMODAL_FERROV_VAG_TPVAG";
            _globalAttributes["vag.serie"] = "INFMODAL_FERROV_VAG_SERIE";
            _globalAttributes["vag.nVag"] = "INFMODAL_FERROV_VAG_NVAG";
            _globalAttributes["vag.nSeq"] = "INFMODAL_FERROV_VAG_NSEQ";
            _globalAttributes["vag.TU"] = "INFMODAL_FERROV_VAG_TU";

            _globalAttributes["infAdic.infAdFisco"] = "INFADIC_INFADFISCO";
            _globalAttributes["infAdic.infCpl"] = "INFADIC_INFCPL";

            // The totals group. "tot.cUnid" resolves to TOT_CUNID, which has its own code table:
            // "1" gives KG and "2" gives TON.
            _globalAttributes["tot.qCTe"] = "TOT_QCTE";
            _globalAttributes["tot.qCT"] = "TOT_QCT";
            _globalAttributes["tot.qNFe"] = "TOT_QNFE";
            _globalAttributes["tot.qNF"] = "TOT_QNF";
            _globalAttributes["tot.qMDFe"] = "TOT_QMDFE";
            _globalAttributes["tot.vCarga"] = "TOT_VCARGA";
            _globalAttributes["tot.cUnid"] = "TOT_CUNID";
            _globalAttributes["tot.qCarga"] = "TOT_QCARGA";

            _globalAttributes["lacres.nLacre"] = "LACRES_NLACRE";

            _globalAttributes["autXML.CNPJ"] = "AUTXML_CNPJ";
            _globalAttributes["autXML.CPF"] = "AUTXML_CPF";

            // The same key also exists in _originalAttributes with a different target,
            // DOCORIG_CMUNDESCARGA. The two maps are separate dictionaries, so the result depends
            // on which one is consulted.
            _globalAttributes["infMunDescarga.cMunDescarga"] = "INFDOC_INFMUNDESCARGA_CMUNDESCARGA";
            _globalAttributes["infMunDescarga.xMunDescarga"] = "INFDOC_INFMUNDESCARGA_XMUNDESCARGA";
        }

        /// <summary>
        /// Keyed by target name, the values found in _globalAttributes, and not by element path.
        /// Each Hashtable turns a code string into a display text. Tracing one case: "ide.modal"
        /// maps to IDE_MODAL, and its table turns "1" into "Rodoviário". Codes are stored as
        /// strings, so a boxed int 1 would not match.
        /// </summary>
        private static void LoadGlobalCodeFields()
        {
            _globalCodeFields = new Dictionary<string, Hashtable>();

            // The variable is reused, but each block assigns a new Hashtable before its Add calls.
            // Without that, codes would be added into the table already registered and "1" would
            // throw a duplicate-key ArgumentException.
            Hashtable table = new Hashtable();
            table.Add("1", "Rodoviário");
            table.Add("2", "Aéreo");
            table.Add("3", "Aquaviário");
            table.Add("4", "Ferroviário");
            _globalCodeFields.Add("IDE_MODAL", table);

            table = new Hashtable();
            table.Add("1", "KG");
            table.Add("2", "TON");
            _globalCodeFields.Add("TOT_CUNID", table);

            table = new Hashtable();
            table.Add("1", "Prestador de serviço de transporte");
            table.Add("2", "Não prestador de serviço de transporte.");
            table.Add("3", "Prestador de serviço de transporte que emitirá CT-e Globalizado");
            _globalCodeFields.Add("IDE_TPEMIT", table);

            table = new Hashtable();
            table.Add("1", "ETC");
            table.Add("2", "TAC");
            table.Add("3", "CTC");
            _globalCodeFields.Add("IDE_TPTRANSP", table);

            table = new Hashtable();
            table.Add("1", "Interior");
            table.Add("2", "Cabotagem");
            _globalCodeFields.Add("INFMODAL_AQUAV_TPNAV", table);

            table = new Hashtable();
            table.Add("1", "Container");
            table.Add("2", "ULD");
            table.Add("3", "Pallet");
            table.Add("4", "Outros");
            _globalCodeFields.Add("INFMODAL_AQUAV_INFUNIDCARGAVAZIA_TPUNIDCARGAVAZIA", table);

            table = new Hashtable();
            table.Add("1", "Caminhão");
            table.Add("2", "Carreta");
            _globalCodeFields.Add("INFMODAL_AQUAV_INFUNIDTRANSPVAZIA_TPUNIDTRANSPVAZIA", table);

            table = new Hashtable();
            table.Add("1", "Truck");
            table.Add("2", "Toco");
            table.Add("3", "Cavalo Mecânico");
            table.Add("4", "VAN");
            table.Add("5", "Utilitário");
            table.Add("6", "Outros");
            _globalCodeFields.Add("INFMODAL_RODO_VEICTRACAO_TPROD", table);

            // This table and the trailer's TPCAR table have identical contents but are separate
            // instances, so editing one leaves the other unchanged. Codes here start at "0", not
            // "1".
            table = new Hashtable();
            table.Add("0", "Não aplicável");
            table.Add("1", "Aberta");
            table.Add("2", "Fechada/Baú");
            table.Add("3", "Granelera");
            table.Add("4", "Porta Container");
            table.Add("5", "Sider");
            _globalCodeFields.Add("INFMODAL_RODO_VEICTRACAO_TPCAR", table);

            // Owner type codes start at "0". The same code, "0", means "Não aplicável" in the
            // body-type tables but "TAC Agregado" here, so the target name must pick the table.
            table = new Hashtable();
            table.Add("0", "TAC Agregado");
            table.Add("1", "TAC Independente");
            table.Add("2", "Outros");
            _globalCodeFields.Add("INFMODAL_RODO_VEICTRACAO_PROP_TPPROP", table);

            table = new Hashtable();
            table.Add("0", "Não aplicável");
            table.Add("1", "Aberta");
            table.Add("2", "Fechada/Baú");
            table.Add("3", "Granelera");
            table.Add("4", "Porta Container");
            table.Add("5", "Sider");
            _globalCodeFields.Add("INFMODAL_RODO_VEICREBOQUE_TPCAR", table);

            table = new Hashtable();
            table.Add("0", "TAC Agregado");
            table.Add("1", "TAC Independente");
            table.Add("2", "Outros");
            _globalCodeFields.Add("INFMODAL_RODO_VEICREBOQUE_PROP_TPPROP", table);
        }
        /// <summary>
        /// Unlike the global list, keys are dotted paths under infMunDescarga. They reuse the same
        /// value-object types that the global list assigns to the bare names "infNFe", "infCTe" and
        /// "infMDFeTransp".
        /// </summary>
        private static void LoadOriginalArrayListTypes()
        {
            _originalArrayListTypes = new Dictionary<string, Type>()
            {
                { "infMunDescarga.infNFe", typeof(MDFeInfNFe300VO) },
                { "infMunDescarga.infCTe", typeof(MDFeInfCTe300VO)},
                { "infMunDescarga.infMDFeTransp", typeof(MDFeInfMDFeTransp300VO)}
            };
        }
        /// <summary>
        /// Several keys share one target: chCTe, chNFe and chMDFe all map to DOCORIG_CHAVE. A
        /// reverse lookup from target name to element is therefore not unique. The
        /// infEntregaParcial entries use their own prefix rather than infMunDescarga.
        /// </summary>
        private static void LoadOriginalAttributes()
        {
            _originalAttributes = new Dictionary<string, string>();

            _originalAttributes["infMunDescarga.chCTe"] = "DOCORIG_CHAVE";
            _originalAttributes["infMunDescarga.chNFe"] = "DOCORIG_CHAVE";
            _originalAttributes["infMunDescarga.CNPJ"] = "DOCORIG_CNPJ";
            _originalAttributes["infMunDescarga.UF"] = "DOCORIG_UF";
            _originalAttributes["infMunDescarga.nNF"] = "DOCORIG_NNF";
            _originalAttributes["infMunDescarga.dEmi"] = "DOCORIG_DEMI";
            _originalAttributes["infMunDescarga.vNF"] = "DOCORIG_VNF";
            _originalAttributes["infMunDescarga.PIN"] = "DOCORIG_PIN";
            _originalAttributes["infMunDescarga.nCT"] = "DOCORIG_NCT";
            _originalAttributes["infMunDescarga.serie"] = "DOCORIG_SERIE";
            _originalAttributes["infMunDescarga.subser"] = "DOCORIG_SUBSER";
            _originalAttributes["infMunDescarga.vCarga"] = "DOCORIG_VCARGA";
            _originalAttributes["infMunDescarga.cMunDescarga"] = "DOCORIG_CMUNDESCARGA";
            _originalAttributes["infMunDescarga.XMunDescarga"] = "DOCORIG_XMUNDESCARGA";
            _originalAttributes["infMunDescarga.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["infMunDescarga.chMDFe"] = "DOCORIG_CHAVE";
            _originalAttributes["infEntregaParcial.qtdTotal"] = "DOCORIG_INFENTREGAPARCIAL_QTDTOTAL";
            _originalAttributes["infEntregaParcial.qtdParcial"] = "DOCORIG_INFENTREGAPARCIAL_QTDPARCIAL";
            _originalAttributes["infMunDescarga.indPrestacaoParcial"] = "DOCORIG_INDPRESTACAOPARCIAL";
        }

        /// <summary>
        /// Maps the peri group's children to targets prefixed INFMUNDESCARGA_PERI.
        /// </summary>
        private static void LoadDangerousAttributes()
        {
            _dangerousAttributes = new Dictionary<string, string>();
            _dangerousAttributes["peri.nONU"] = "INFMUNDESCARGA_PERI_NONU";
            _dangerousAttributes["peri.xNomeAE"] = "INFMUNDESCARGA_PERI_XNOMEAE";
            _dangerousAttributes["peri.xClaRisco"] = "INFMUNDESCARGA_PERI_XCLARISCO";
            _dangerousAttributes["peri.grEmb"] = "INFMUNDESCARGA_PERI_GREMB";
            _dangerousAttributes["peri.qTotProd"] = "INFMUNDESCARGA_PERI_QTOTPROD";
            _dangerousAttributes["peri.qVolTipo"] = "INFMUNDESCARGA_PERI_QVOLTIPO";
            // This entry goes into _originalAttributes, not _dangerousAttributes, which is why the
            // static constructor must call LoadOriginalAttributes first.
            _originalAttributes["infNFePrestParcial.chNFe"] = "DOCORIG_INFNFEPRESTPARCIAL_CHNFE";
        }

        /// <summary>
        /// Holds two prefixes. "seg." and "infResp." map to SEG_ targets, while "infSeg." maps to
        /// INFSEG_ targets.
        /// </summary>
        private static void LoadSegAttributes()
        {
            _segAttributes = new Dictionary<string, string>();
            _segAttributes["seg.nApol"] = "SEG_NAPOL";
            _segAttributes["seg.nAver"] = "SEG_NAVER";
            _segAttributes["infResp.respSeg"] = "SEG_INFRESP_RESPSEG";
            _segAttributes["infResp.CNPJ"] = "SEG_INFRESP_CNPJ";
            _segAttributes["infResp.CPF"] = "SEG_INFRESP_CPF";

            _segAttributes["infSeg.xSeg"] = "INFSEG_XSEG";
            _segAttributes["infSeg.CNPJ"] = "INFSEG_CNPJ";
        }

        /// <summary>
        /// "nAver" repeats as plain text values, so its item type is string rather than a
        /// value-object class. The key is the bare name, while _segAttributes uses "seg.nAver".
        /// </summary>
        private static void LoadSegArrayListTypes()
        {
            SegArrayListTypes = new Dictionary<string, Type>()
            {
                { "nAver", typeof(string) }
            };
        }

        #endregion
    }
}
