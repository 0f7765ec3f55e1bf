/*
 * Holds the static lookup tables that turn MDFe XML tags into value objects and flat column names.
 * The tables say which tags get masked, which repeating tags become lists of which value-object
 * type, which dotted tag paths map to which column, and which coded columns have descriptions. The
 * static constructor fills all six tables once, before the class is first used, and the public
 * static properties expose them for reading or for wholesale replacement. The global tables apply
 * to a tag at any depth. The original tables use paths under infMunDescarga and feed the DOCORIG_
 * columns. Code tables are keyed by column names that also appear as values in the global
 * attribute table, such as IDE_MODAL, which links a mapped column to its code descriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.MDFe100;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
    /// <summary>
    /// Classe de map nas tags do XML de MDFe
    /// </summary>
    public class MDFe100Mapper
    {
        #region Atributos Estáticos

        /// <summary>
        /// Campos que devem ser mascarados
        /// </summary>
        private static IDictionary<String, MaskTypeEnum> _maskedFields;

        /// <summary>
        /// Listas que não vão entrar no properties abaixo {ArrayList, Tipo}
        /// Global = qualquer tag da lista mapeiar esse tipo, pode ser dentro de qualquer hierarquia
        /// </summary>
        private static IDictionary<String, Type> _globalArrayListTypes;

        /// <summary>
        /// Attributes para o Header
        /// </summary>
        private static IDictionary<String, String> _globalAttributes;

        /// <summary>
        /// Maps a column name to a Hashtable of code string to description. Its keys match values
        /// of _globalAttributes, so "ide.modal" resolves to IDE_MODAL, and the code read there,
        /// such as "02", can then be described here.
        /// </summary>
        private static IDictionary<String, Hashtable> _globalCodeFields;
        /// <summary>
        /// Listas que não vão entrar no properties abaixo {ArrayList, Tipo}
        /// Restrito = somente esse caminho da hierarquia (. é o separador) vai produtir esse tipo.
        /// </summary>
        private static IDictionary<String, Type> _originalArrayListTypes;

        /// <summary>
        /// Attributes dos documentos originários
        /// </summary>
        private static IDictionary<String, String> _originalAttributes;


        #endregion

        #region Construtores

        /// <summary>
        /// Construtor estático
        /// </summary>
        static MDFe100Mapper()
        {
            // No loader reads another loader's table, so the order of these calls carries no
            // dependency. If any call throws, for example on a repeated key passed to Add, the
            // runtime raises TypeInitializationException on this and every later use of the class.
            LoadMaskedFields();
            LoadGlobalArrayListTypes();
            LoadGlobalAttributes();
            LoadGlobalCodeFields();
            LoadOriginalArrayListTypes();
            LoadOriginalAttributes();
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Campos que devem ser mascarados
        /// </summary>
        public static IDictionary<String, MaskTypeEnum> MaskedFields
        {
            // The field is static, so a table assigned through this setter replaces the one every
            // other caller sees, and a null assigned here is handed back as is.
            get { return _maskedFields; }
            set { _maskedFields = value; }
        }

        /// <summary>
        /// Listas que não vão entrar no properties abaixo {ArrayList, Tipo}
        /// Global = qualquer tag da lista mapeiar esse tipo, pode ser dentro de qualquer hierarquia
        /// </summary>
        public static IDictionary<String, Type> GlobalArrayListTypes
        {
            // Replacing this table changes list typing for every later mapping in the process, not
            // just for one document.
            get { return _globalArrayListTypes; }
            set { _globalArrayListTypes = value; }
        }

        /// <summary>
        /// Attributes para o Header
        /// </summary>
        public static IDictionary<String, String> GlobalAttributes
        {
            get { return _globalAttributes; }
            set { _globalAttributes = value; }
        }

        /// <summary>
        /// Attributes de FK
        /// </summary>
        public static IDictionary<String, Hashtable> GlobalCodeFields
        {
            // The getter hands out the live dictionary, so adding a code to it through this
            // property affects all readers.
            get { return _globalCodeFields; }
            set { _globalCodeFields = value; }
        }

        /// <summary>
        /// Listas que não vão entrar no properties abaixo {ArrayList, Tipo}
        /// Restrito = somente esse caminho da hierarquia (. é o separador) vai produtir esse tipo.
        /// </summary>
        public static IDictionary<String, Type> OriginalArrayListTypes
        {
            get { return _originalArrayListTypes; }
            set { _originalArrayListTypes = value; }
        }

        /// <summary>
        /// Attributes dos documentos originários
        /// </summary>
        public static IDictionary<String, String> OriginalAttributes
        {
            get { return _originalAttributes; }
            set { _originalAttributes = value; }
        }


        #endregion

        #region Métodos

        /// <summary>
        /// Carregar campos mascarados
        /// </summary>
        private static void LoadMaskedFields()
        {
            // Keys are bare tag names with no parent path, so "CNPJ" applies to emit.CNPJ,
            // autXML.CNPJ and the prop CNPJ tags alike. dhEmi and dEmi get DateTime while dPrev
            // and dVig get Date. The collection initializer calls Add, so a repeated key would
            // fail type initialization.
            MaskedFields = new Dictionary<String, MaskTypeEnum>
                               {
                                   {"CNPJ", MaskTypeEnum.CNPJ},
                                   {"CPF", MaskTypeEnum.CPF},
                                   {"dhEmi", MaskTypeEnum.DateTime},
                                   {"dPrev", MaskTypeEnum.Date},
                                   {"CEP", MaskTypeEnum.CEP},
                                   {"dVig", MaskTypeEnum.Date},
                                   {"dEmi", MaskTypeEnum.DateTime}
                               };
        }


        /// <summary>
        /// Carregar campos com codigos.
        /// A chave do map deverá ser o nome do campo e o valor a tabela de códigos com suas descrições.
        /// </summary>
        private static void LoadGlobalCodeFields()
        {
            //Mapa referência de dados da lista
            _globalCodeFields = new Dictionary<string, Hashtable>();
            // One variable is reused across the groups. Each group assigns a fresh Hashtable
            // before adding to it; without that, later codes would land in the table already
            // stored under IDE_MODAL.
            Hashtable _codeFieldTemp = new Hashtable();
            //IDE_MODAL
            _codeFieldTemp.Add("01", "Rodoviário");
            // Codes are two-digit strings, and Hashtable compares keys by object equality, so a
            // lookup with "2" or with the integer 2 finds nothing.
            _codeFieldTemp.Add("02", "Aéreo");
            _codeFieldTemp.Add("03", "Aquaviário");
            _codeFieldTemp.Add("04", "Ferroviário");
            // Dictionary.Add throws ArgumentException if the column name is already present,
            // unlike the indexer used in the other loaders.
            _globalCodeFields.Add("IDE_MODAL", _codeFieldTemp);

            //TOT_CUNID
            _codeFieldTemp = new Hashtable();
            // TOT_CUNID is the column that tot.cUnid maps to in the global attributes, so a cargo
            // unit of "01" reads as KG.
            _codeFieldTemp.Add("01", "KG");
            _codeFieldTemp.Add("02", "TON");
            _globalCodeFields.Add("TOT_CUNID", _codeFieldTemp);

            //IDE_TPEMIT
            _codeFieldTemp = new Hashtable();
            // IDE_TPEMIT receives the value of ide.tpEmit, which supplies the code looked up here.
            _codeFieldTemp.Add("01", "Prestador de serviço de transporte");
            _codeFieldTemp.Add("02", "Não prestador de serviço de transporte.");
            _globalCodeFields.Add("IDE_TPEMIT", _codeFieldTemp);
        }

        /// <summary>
        /// Método para carregar atributos globais
        /// Disponíveis para qualquer hierarquia
        /// </summary>
        private static void LoadGlobalAttributes()
        {

            // Entries are written with the indexer, so a repeated key silently overwrites the
            // earlier column instead of throwing.
            _globalAttributes = new Dictionary<String, String>();

             // Fixos
            _globalAttributes["ide.cUF"] = "IDE_CUF";
            // Each key is "parent.tag" and each value is a column name, for example "ide.tpAmb"
            // gives IDE_TPAMB.
            _globalAttributes["ide.tpAmb"] = "IDE_TPAMB";
            _globalAttributes["ide.tpEmit"] = "IDE_TPEMIT";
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
            // Both keys sit under ide but target PROTMDFE_INFPROT_ columns, so a key's parent does
            // not have to match the column's prefix.
            _globalAttributes["ide.nProt"] = "PROTMDFE_INFPROT_NPROT";
            _globalAttributes["ide.nProtCold"] = "PROTMDFE_INFPROT_NPROTCOLD";
            _globalAttributes["ide.dhIniViagem"] = "IDE_DHINIVIAGEM";

            // These keys carry no ide segment, yet their columns start with IDE_. infMunCarrega
            // and infPercurso are also list types in GlobalArrayListTypes.
            _globalAttributes["infMunCarrega.cMunCarrega"] = "IDE_INFMUNCARREGA_CMUNCARREGA";
            _globalAttributes["infMunCarrega.xMunCarrega"] = "IDE_INFMUNCARREGA_XMUNCARREGA";

            _globalAttributes["infPercurso.UFPer"] = "IDE_INFPERCURSO_UFPER";

            // CNPJ is also in the masked fields by its bare tag name, so EMIT_CNPJ receives a
            // masked value source.
            _globalAttributes["emit.CNPJ"] = "EMIT_CNPJ";
            _globalAttributes["emit.IE"] = "EMIT_IE";
            _globalAttributes["emit.xNome"] = "EMIT_XNOME";
            _globalAttributes["emit.xFant"] = "EMIT_XFANT";

            // Keys use enderEmit as the parent, while the columns add the EMIT_ level above it.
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

            // The key uses rodo alone, while every column in this group adds the INFMODAL_ level.
            _globalAttributes["rodo.RNTRC"] = "INFMODAL_RODO_RNTRC";
            _globalAttributes["rodo.CIOT"] = "INFMODAL_RODO_CIOT";
            // rodo.CIOT and rodo.CIOTComplete are two keys for the same column INFMODAL_RODO_CIOT.
            _globalAttributes["rodo.CIOTComplete"] = "INFMODAL_RODO_CIOT";
            _globalAttributes["rodo.codAgPorto"] = "INFMODAL_RODO_CODAGPORTO";

            _globalAttributes["veicTracao.cInt"] = "INFMODAL_RODO_VEICTRACAO_CINT";
            _globalAttributes["veicTracao.RENAVAM"] = "INFMODAL_RODO_VEICTRACAO_RENAVAM";
            _globalAttributes["veicTracao.placa"] = "INFMODAL_RODO_VEICTRACAO_PLACA";
            _globalAttributes["veicTracao.tara"] = "INFMODAL_RODO_VEICTRACAO_TARA";
            _globalAttributes["veicTracao.capKG"] = "INFMODAL_RODO_VEICTRACAO_CAPKG";
            _globalAttributes["veicTracao.capM3"] = "INFMODAL_RODO_VEICTRACAO_CAPM3";
            _globalAttributes["veicTracao.tpRod"] = "INFMODAL_RODO_VEICTRACAO_TPROD";
            _globalAttributes["veicTracao.tpCar"] = "INFMODAL_RODO_VEICTRACAO_TPCAR";
            _globalAttributes["veicTracao.UF"] = "INFMODAL_RODO_VEICTRACAO_UF";
            _globalAttributes["veicTracao.prop"] = "INFMODAL_RODO_VEICTRACAO_PROP";
            // These keys have three segments, with prop nested under veicTracao. prop is also
            // registered as the list type MDFeProp100VO in the global list table.
            _globalAttributes["veicTracao.prop.CPF"] = "INFMODAL_RODO_VEICTRACAO_PROP_CPF";
            _globalAttributes["veicTracao.prop.CNPJ"] = "INFMODAL_RODO_VEICTRACAO_PROP_CNPJ";
            _globalAttributes["veicTracao.prop.RNTRC"] = "INFMODAL_RODO_VEICTRACAO_PROP_RNTRC";
            _globalAttributes["veicTracao.prop.xNome"] = "INFMODAL_RODO_VEICTRACAO_PROP_XNOME";
            _globalAttributes["veicTracao.prop.IE"] = "INFMODAL_RODO_VEICTRACAO_PROP_IE";
            _globalAttributes["veicTracao.prop.UF"] = "INFMODAL_RODO_VEICTRACAO_PROP_UF";
            _globalAttributes["veicTracao.prop.tpProp"] = "INFMODAL_RODO_VEICTRACAO_PROP_TPPROP";

            // The condutor keys name no vehicle, yet their columns include VEICTRACAO. condutor is
            // also a global list type.
            _globalAttributes["condutor.xNome"] = "INFMODAL_RODO_VEICTRACAO_CONDUTOR_XNOME";
            _globalAttributes["condutor.CPF"] = "INFMODAL_RODO_VEICTRACAO_CONDUTOR_CPF";

            // veicReboque is a global list type, so these columns describe entries of that list.
            _globalAttributes["veicReboque.cInt"] = "INFMODAL_RODO_VEICREBOQUE_CINT";
            _globalAttributes["veicReboque.placa"] = "INFMODAL_RODO_VEICREBOQUE_PLACA";
            _globalAttributes["veicReboque.RENAVAM"] = "INFMODAL_RODO_VEICREBOQUE_RENAVAM";
            _globalAttributes["veicReboque.tara"] = "INFMODAL_RODO_VEICREBOQUE_TARA";
            _globalAttributes["veicReboque.capKG"] = "INFMODAL_RODO_VEICREBOQUE_CAPKG";
            _globalAttributes["veicReboque.capM3"] = "INFMODAL_RODO_VEICREBOQUE_CAPM3";
            _globalAttributes["veicReboque.tpCar"] = "INFMODAL_RODO_VEICREBOQUE_TPCAR";
            _globalAttributes["veicReboque.UF"] = "INFMODAL_RODO_VEICREBOQUE_UF";

            // The same prop fields as the veicTracao group, under veicReboque. This group has no
            // bare veicReboque.prop key to match veicTracao.prop.
            _globalAttributes["veicReboque.prop.CPF"] = "INFMODAL_RODO_VEICREBOQUE_PROP_CPF";
            _globalAttributes["veicReboque.prop.CNPJ"] = "INFMODAL_RODO_VEICREBOQUE_PROP_CNPJ";
            _globalAttributes["veicReboque.prop.RNTRC"] = "INFMODAL_RODO_VEICREBOQUE_PROP_RNTRC";
            _globalAttributes["veicReboque.prop.xNome"] = "INFMODAL_RODO_VEICREBOQUE_PROP_XNOME";
            _globalAttributes["veicReboque.prop.IE"] = "INFMODAL_RODO_VEICREBOQUE_PROP_IE";
            _globalAttributes["veicReboque.prop.UF"] = "INFMODAL_RODO_VEICREBOQUE_PROP_UF";
            _globalAttributes["veicReboque.prop.tpProp"] = "INFMODAL_RODO_VEICREBOQUE_PROP_TPPROP";

            // The disp keys skip the valePed level that appears in the column names. disp is a
            // global list type.
            _globalAttributes["disp.CNPJForn"] = "INFMODAL_RODO_VALEPED_DISP_CNPJFORN";
            _globalAttributes["disp.CNPJPg"] = "INFMODAL_RODO_VALEPED_DISP_CNPJPG";
            _globalAttributes["disp.nCompra"] = "INFMODAL_RODO_VALEPED_DISP_NCOMPRA";

            // The aereo keys map straight to INFMODAL_AEREO_ columns, one key per column.
            _globalAttributes["aereo.nac"] = "INFMODAL_AEREO_NAC";
            _globalAttributes["aereo.matr"] = "INFMODAL_AEREO_MATR";
            _globalAttributes["aereo.nVoo"] = "INFMODAL_AEREO_NVOO";
            _globalAttributes["aereo.cAerEmb"] = "INFMODAL_AEREO_CAEREMB";
            _globalAttributes["aereo.cAerDes"] = "INFMODAL_AEREO_CAERDES";
            _globalAttributes["aereo.dVoo"] = "INFMODAL_AEREO_DVOO";
            
            // The aquav keys map to INFMODAL_AQUAV_ columns. The nested groups below keep the same
            // prefix even though their keys omit aquav.
            _globalAttributes["aquav.CNPJAgeNav"] = "INFMODAL_AQUAV_CNPJAGENAV";
            _globalAttributes["aquav.tpEmb"] = "INFMODAL_AQUAV_TPEMB";
            _globalAttributes["aquav.cEmbar"] = "INFMODAL_AQUAV_CEMBAR";
            _globalAttributes["aquav.xEmbar"] = "INFMODAL_AQUAV_XEMBAR";
            _globalAttributes["aquav.nViag"] = "INFMODAL_AQUAV_NVIAG";
            _globalAttributes["aquav.cPrtEmb"] = "INFMODAL_AQUAV_CPRTEMB";
            _globalAttributes["aquav.cPrtDest"] = "INFMODAL_AQUAV_CPRTDEST";

            // infTermCarreg, infTermDescarreg, infEmbComb and infUnidCargaVazia are all global
            // list types, so these columns belong to repeating entries.
            _globalAttributes["infTermCarreg.cTermCarreg"] = "INFMODAL_AQUAV_INFTERMCARREG_CTERMCARREG";
            _globalAttributes["infTermCarreg.xTermCarreg"] = "INFMODAL_AQUAV_INFTERMCARREG_XTERMCARREG";

            _globalAttributes["infTermDescarreg.cTermDescarreg"] = "INFMODAL_AQUAV_INFTERMDESCARREG_CTERMDESCARREG";
            _globalAttributes["infTermDescarreg.xTermDescarreg"] = "INFMODAL_AQUAV_INFTERMDESCARREG_XTERMDESCARREG";

            _globalAttributes["infEmbComb.cEmbComb"] = "INFMODAL_AQUAV_INFEMBCOMB_CEMBCOMB";

            _globalAttributes["infUnidCargaVazia.idUnidCargaVazia"] = "INFMODAL_AQUAV_INFUNIDCARGAVAZIA_IDUNIDCARGAVAZIA";
            _globalAttributes["infUnidCargaVazia.tpUnidCargaVazia"] = "INFMODAL_AQUAV_INFUNIDCARGAVAZIA_TPUNIDCARGAVAZIA";

            // The trem keys go to INFMODAL_FERROV_TREM_ columns. vag below is a global list type
            // under the same FERROV prefix.
            _globalAttributes["trem.xPref"] = "INFMODAL_FERROV_TREM_XPREF";
            _globalAttributes["trem.dhTrem"] = "INFMODAL_FERROV_TREM_DHTREM";
            _globalAttributes["trem.xOri"] = "INFMODAL_FERROV_TREM_XORI";
            _globalAttributes["trem.xDest"] = "INFMODAL_FERROV_TREM_XDEST";
            _globalAttributes["trem.qVag"] = "INFMODAL_FERROV_TREM_QVAG";

            _globalAttributes["vag.serie"] = "INFMODAL_FERROV_VAG_SERIE";
            _globalAttributes["vag.nVag"] = "INFMODAL_FERROV_VAG_NVAG";
            _globalAttributes["vag.nSeq"] = "INFMODAL_FERROV_VAG_NSEQ";
            _globalAttributes["vag.TU"] = "INFMODAL_FERROV_VAG_TU";

            // The infAdic keys map to INFADIC_ columns, with no further nesting.
            _globalAttributes["infAdic.infAdFisco"] = "INFADIC_INFADFISCO";
            _globalAttributes["infAdic.infCpl"] = "INFADIC_INFCPL";


            // Totais
            _globalAttributes["tot.qCTe"] = "TOT_QCTE";
            // Each total keeps its tag name in the column. TOT_CUNID is also a code field,
            // described in GlobalCodeFields.
            _globalAttributes["tot.qCT"] = "TOT_QCT";
            _globalAttributes["tot.qNFe"] = "TOT_QNFE";
            _globalAttributes["tot.qNF"] = "TOT_QNF"; 
            _globalAttributes["tot.qMDFe"] = "TOT_QMDFE";
            _globalAttributes["tot.vCarga"] = "TOT_VCARGA";
            _globalAttributes["tot.cUnid"] = "TOT_CUNID";
            _globalAttributes["tot.qCarga"] = "TOT_QCARGA";

            // Lacres
            _globalAttributes["lacres.nLacre"] = "LACRES_NLACRE";


            // AutXml
            _globalAttributes["autXML.CNPJ"] = "AUTXML_CNPJ";
            // autXML is a global list type, and CNPJ and CPF are also masked by their bare tag
            // names.
            _globalAttributes["autXML.CPF"] = "AUTXML_CPF";
        }

        /// <summary>
        /// Método para carregar listas globais
        /// Disponíveis para qualquer hierarquia
        /// </summary>
        private static void LoadGlobalArrayListTypes()
        {
            // Keys are bare tag names, so an element with that name at any depth becomes a list of
            // the given type. infCTe, infNFe, infNF and infMDFeTransp also appear with a full path
            // in OriginalArrayListTypes.
            _globalArrayListTypes = new Dictionary<String, Type>();
            _globalArrayListTypes["infMunCarrega"] = typeof(MDFeInfMunCarrega100VO);
            _globalArrayListTypes["infPercurso"] = typeof(MDFeInfPercurso100VO);
            _globalArrayListTypes["infMunDescarga"] = typeof(MDFeInfMunDescarga100VO);
            _globalArrayListTypes["infCTe"] = typeof(MDFeInfCTe100VO);
            _globalArrayListTypes["infNFe"] = typeof(MDFeInfNFe100VO);
            _globalArrayListTypes["infNF"] = typeof(MDFeInfNF100VO);
            _globalArrayListTypes["infMDFeTransp"] = typeof(MDFeInfMDFeTransp100VO);
            _globalArrayListTypes["lacres"] = typeof(MDFeLacres100VO);
            _globalArrayListTypes["autXML"] = typeof(MDFeAutXML100VO);
            _globalArrayListTypes["condutor"] = typeof(MDFeCondutor100VO);
            _globalArrayListTypes["veicReboque"] = typeof(MDFeVeicReboque100VO);
            _globalArrayListTypes["disp"] = typeof(MDFeDisp100VO);
            _globalArrayListTypes["infTermCarreg"] = typeof(MDFeInfTermCarreg100VO);
            _globalArrayListTypes["infTermDescarreg"] = typeof(MDFeInfTermDescarreg100VO);
            _globalArrayListTypes["infEmbComb"] = typeof(MDFeInfEmbComb100VO);
            _globalArrayListTypes["infUnidCargaVazia"] = typeof(MDFeInfUnidCargaVazia100VO);
            _globalArrayListTypes["vag"] = typeof(MDFeVag100VO);
            _globalArrayListTypes["prop"] = typeof(MDFeProp100VO);
        }

        /// <summary>
        /// Método para carregar listas originais
        /// </summary>
        private static void LoadOriginalArrayListTypes()
        {
            // Keys are dotted paths where "." separates levels, so "infMunDescarga.infNFe" matches
            // only infNFe directly under infMunDescarga. The types repeat those in the global
            // table for the same tag names.
            _originalArrayListTypes = new Dictionary<String, Type>();
            _originalArrayListTypes["infMunDescarga.infNF"] = typeof(MDFeInfNF100VO);
            _originalArrayListTypes["infMunDescarga.infNFe"] = typeof(MDFeInfNFe100VO);
            _originalArrayListTypes["infMunDescarga.infCTe"] = typeof(MDFeInfCTe100VO);
            _originalArrayListTypes["infMunDescarga.infMDFeTransp"] = typeof(MDFeInfMDFeTransp100VO);
        }

        /// <summary>
        /// Método para carregar atributos originais
        /// </summary>
        private static void LoadOriginalAttributes()
        {
            // Every key is infMunDescarga followed by a single tag name, with no intermediate list
            // level such as infNFe or infCTe in the key.
            _originalAttributes = new Dictionary<String, String>();
            // Documentos Originarios
            _originalAttributes["infMunDescarga.chCTe"] = "DOCORIG_CHAVE";
            // chCTe, chNFe and chMDFe all target DOCORIG_CHAVE, so one column holds the access key
            // whatever kind of document carries it.
            _originalAttributes["infMunDescarga.chNFe"] = "DOCORIG_CHAVE";
            _originalAttributes["infMunDescarga.CNPJ"] = "DOCORIG_CNPJ";
            _originalAttributes["infMunDescarga.UF"] = "DOCORIG_UF";
            _originalAttributes["infMunDescarga.nNF"] = "DOCORIG_NNF";
            // dEmi is also in the masked fields as DateTime, so DOCORIG_DEMI is fed by a masked
            // tag.
            _originalAttributes["infMunDescarga.dEmi"] = "DOCORIG_DEMI";
            _originalAttributes["infMunDescarga.vNF"] = "DOCORIG_VNF";
            _originalAttributes["infMunDescarga.PIN"] = "DOCORIG_PIN";
            _originalAttributes["infMunDescarga.nCT"] = "DOCORIG_NCT";
            _originalAttributes["infMunDescarga.serie"] = "DOCORIG_SERIE";
            _originalAttributes["infMunDescarga.subser"] = "DOCORIG_SUBSER";
            // The same tag name vCarga is mapped separately in the global table as tot.vCarga to
            // TOT_VCARGA, and the parent segment keeps the two apart.
            _originalAttributes["infMunDescarga.vCarga"] = "DOCORIG_VCARGA";
            _originalAttributes["infMunDescarga.cMunDescarga"] = "DOCORIG_CMUNDESCARGA";
            _originalAttributes["infMunDescarga.xMunDescarga"] = "DOCORIG_XMUNDESCARGA";
            _originalAttributes["infMunDescarga.tpDoc"] = "DOCORIG_TPDOC";
            // This third mapping onto DOCORIG_CHAVE uses the indexer with a distinct key, so it
            // adds an entry rather than overwriting the chCTe or chNFe mappings.
            _originalAttributes["infMunDescarga.chMDFe"] = "DOCORIG_CHAVE";
        }

        #endregion
    }
}
