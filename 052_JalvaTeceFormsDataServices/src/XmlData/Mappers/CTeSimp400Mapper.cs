/*
 * Static lookup tables for turning a CTe document's XML into flat, upper-case field names, plus
 * code-to-label tables, mask types and the item types of repeating groups. The static constructor
 * fills the tables once, before any member is first touched, and each public property returns the
 * shared dictionary itself. A caller that edits a table or assigns a new one changes it for every
 * other user in the AppDomain. Attribute tables key on dotted element paths such as "ide.modal"
 * and give target names such as "IDE_MODAL". The code-field table keys on those same target names,
 * so a raw value can be followed from path to name to label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTeSimp400;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
    /// <summary>
    /// Holds only static state and has no instance members, so creating an instance gives access to
    /// nothing extra.
    /// </summary>
    public class CTeSimp400Mapper
    {
        /// <summary>
        /// Keys are bare element names such as "CNPJ" or "dhEmi", with no parent prefix, unlike the
        /// dotted paths used by the attribute tables.
        /// </summary>
        private static IDictionary<string, MaskTypeEnum> _maskedFields;
        /// <summary>
        /// Keys are dotted paths under "peri" or "infTotAP", and values are target field names in
        /// the same style as GlobalAttributes.
        /// </summary>
        private static IDictionary<string, string> _dangerousAttributes;
        /// <summary>
        /// Keys are element names or path prefixes of repeating groups. Values are the value-object
        /// type to build for each item.
        /// </summary>
        private static IDictionary<string, Type> _globalArrayListTypes;
        /// <summary>
        /// Target-name table for the main document. Several keys share one value, so a lookup by
        /// target name cannot tell which source path produced it.
        /// </summary>
        private static IDictionary<string, string> _globalAttributes;
        /// <summary>
        /// Keys are target names from GlobalAttributes. Each Hashtable maps a raw code string to
        /// its label, so "01" and "1" count as different keys.
        /// </summary>
        private static IDictionary<string, Hashtable> _globalCodeFields;

        /// <summary>
        /// Holds the item types for repeating groups under the container detail, filled by
        /// LoadWayWaterArrayListTypes.
        /// </summary>
        private static IDictionary<string, Type> _wayWaterlArrayListTypes;
        private static IDictionary<string, string> _wayWaterAttributes;

        /// <summary>
        /// Holds only the "det" group type. The static constructor fills it, unlike
        /// OriginalCodeFields.
        /// </summary>
        private static IDictionary<string, Type> _originalArrayListTypes;
        private static IDictionary<string, string> _originalAttributes;
        private static IDictionary<string, Hashtable> _originalCodeFields;

        /// <summary>
        /// The static constructor does not assign this field, so it stays null until a caller sets
        /// RoadAttributes.
        /// </summary>
        private static IDictionary<string, string> _roadAttributes;

        /// <summary>
        /// The static constructor assigns neither this field nor _multiAttributes, so both read as
        /// null until set through their properties.
        /// </summary>
        private static IDictionary<string, Type> _multiArrayListTypes;
        private static IDictionary<string, string> _multiAttributes;        

        /// <summary>
        /// Lista dos campos que deverão ser formatados
        /// </summary>
        public static IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
            set { _maskedFields = value; }
        }

        /// <summary>
        /// Lista dos campos que lançam exceção
        /// </summary>
        public static IDictionary<string, string> DangerousAttributes
        {
            get { return _dangerousAttributes; }
            set { _dangerousAttributes = value; }
        }

        /// <summary>
        /// Lista dos campos que são arrays list de objetos
        /// </summary>
        public static IDictionary<string, Type> GlobalArrayListTypes
        {
            get { return _globalArrayListTypes; }
            set { _globalArrayListTypes = value; }
        }

        /// <summary>
        /// Lista dos campos que os dados do xml serão mapeados
        /// </summary>
        public static IDictionary<string, string> GlobalAttributes
        {
            get { return _globalAttributes; }
            set { _globalAttributes = value; }
        }

        /// <summary>
        /// Lista dos de-para
        /// </summary>
        public static IDictionary<string, Hashtable> GlobalCodeFields
        {
            get { return _globalCodeFields; }
            set { _globalCodeFields = value; }
        }

        /// <summary>
        /// Lista de tipos de object list
        /// </summary>
        public static IDictionary<string, Type> WayWaterlArrayListTypes
        {
            get { return _wayWaterlArrayListTypes; }
            set { _wayWaterlArrayListTypes = value; }
        }
      
        /// <summary>
        /// Attribute table whose keys start at "detCont" or "infDoc", while its target names carry
        /// the full INFCTENORM_INFMODAL_AQUAV_DETCONT prefix.
        /// </summary>
        public static IDictionary<string, string> WayWaterAttributes
        {
            get { return _wayWaterAttributes; }
            set { _wayWaterAttributes = value; }
        }


        /// <summary>
        /// Item types for the original-document group. It holds the same "det" entry as
        /// GlobalArrayListTypes.
        /// </summary>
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

        /// <summary>
        /// The static constructor never loads this table, so its getter returns null unless a
        /// caller has assigned a dictionary first.
        /// </summary>
        public static IDictionary<string, Hashtable> OriginalCodeFields
        {
            get { return _originalCodeFields; }
            set { _originalCodeFields = value; }
        }

        /// <summary>
        /// The getter returns null until a value is assigned, because no Load method fills this
        /// table.
        /// </summary>
        public static IDictionary<string, string> RoadAttributes
        {
            get { return _roadAttributes; }
            set { _roadAttributes = value; }
        }

        /// <summary>
        /// The getter returns null until a value is assigned, because no Load method fills this
        /// table.
        /// </summary>
        public static IDictionary<string, Type> MultiArrayListTypes
        {
            get { return _multiArrayListTypes; }
            set { _multiArrayListTypes = value; }
        }

        /// <summary>
        /// The getter returns null until a value is assigned, because no Load method fills this
        /// table.
        /// </summary>
        public static IDictionary<string, string> MultiAttributes
        {
            get { return _multiAttributes; }
            set { _multiAttributes = value; }
        }



        /// <summary>
        /// Runs once per AppDomain, before the first access to any static member. If any Load call
        /// throws, for example on a duplicate key passed to Add, the type fails with
        /// TypeInitializationException on every later use.
        /// </summary>
        static CTeSimp400Mapper()
        {
            // Each Load method builds its own table and reads no other, so the order of these
            // calls does not change the result.
            LoadMaskedFields();
            LoadDangerousAttributes();

            // The attribute, array-type and code-field tables for the main document are
            // independent dictionaries. They are linked only by shared key and value strings.
            LoadGlobalAttributes();
            LoadGlobalArrayListTypes();
            LoadGlobalFields();

            // Only the attribute and array-type tables exist for this group. There is no
            // code-field table for it.
            LoadWayWaterAttributes();
            LoadWayWaterArrayListTypes();


            // Fills two of the three Original tables. OriginalCodeFields is left unassigned.
            LoadOriginalAttributes();
            LoadOriginalArrayListTypes();
        }

        /// <summary>
        /// Replaces the whole table on each call. Any reference a caller held before keeps the old
        /// dictionary.
        /// </summary>
        private static void LoadMaskedFields()
        {
            // The initializer uses Add, so a repeated key would throw during type initialization.
            // For example, "dhEmi" and "dEmi" both get DateTime, while "dPrev" and "dPrevAereo"
            // get Date.
            _maskedFields = new Dictionary<string, MaskTypeEnum>
            {
                { "CNPJ", MaskTypeEnum.CNPJ }, { "CPF", MaskTypeEnum.CPF }, { "dhEmi", MaskTypeEnum.DateTime }, { "dPrev", MaskTypeEnum.Date }, { "CEP", MaskTypeEnum.CEP
                }, { "dPrevAereo", MaskTypeEnum.Date }, { "dEmi", MaskTypeEnum.DateTime }
            };

        }

        /// <summary>
        /// Uses the indexer rather than Add, so assigning the same key twice keeps the last value
        /// instead of throwing.
        /// </summary>
        private static void LoadDangerousAttributes()
        {
            // Every target name here starts with INFCTENORM_INFMODAL_AEREO_PERI, including the two
            // keys under "infTotAP".
            _dangerousAttributes = new Dictionary<string, string>();
            _dangerousAttributes["peri.nONU"] = "INFCTENORM_INFMODAL_AEREO_PERI_NONU";
            _dangerousAttributes["peri.qTotEmb"] = "INFCTENORM_INFMODAL_AEREO_PERI_QTOTEMB";
            _dangerousAttributes["infTotAP.qTotProd"] = "INFCTENORM_INFMODAL_AEREO_PERI_INFTOTAP_QTOTPROD";
            _dangerousAttributes["infTotAP.uniAP"] = "INFCTENORM_INFMODAL_AEREO_PERI_INFTOTAP_UNIAP";      
        }

        #region De-Para Campo a Campo

        /// <summary>
        /// Builds one Hashtable per coded field and registers it under the target name that
        /// GlobalAttributes produces for that field. For example, "ide.modal" maps to IDE_MODAL,
        /// where code "02" reads "Aéreo".
        /// </summary>
        private static void LoadGlobalFields()
        {
            // The outer dictionary uses Add for every entry but the last, so registering one of
            // those target names twice would throw during type initialization.
            _globalCodeFields = new Dictionary<string, Hashtable>();

            // The variable is reassigned to a new Hashtable before each table is built. Each
            // registered entry therefore keeps its own separate instance.
            var hastTable = new Hashtable();

            // Codes are stored as strings exactly as they appear in the XML, so the leading zeros
            // in "01" to "03" must be kept for a lookup to match.
            hastTable.Add("01", "Rodoviário");
            hastTable.Add("02", "Aéreo");
            hastTable.Add("03", "Aquaviário");
            _globalCodeFields.Add("IDE_MODAL", hastTable);

            // Only codes "5" and "6" are listed for IDE_TPCTE. Any other code has no label in this
            // table.
            hastTable = new Hashtable();
            hastTable.Add("5", "CTe Simplificado");
            hastTable.Add("6", "Substituição CTe Simplificado");
            _globalCodeFields.Add("IDE_TPCTE", hastTable);

            hastTable = new Hashtable();
            hastTable.Add("0", "Normal");
            hastTable.Add("1", "Subcontratação");
            hastTable.Add("2", "Redespacho");
            _globalCodeFields.Add("IDE_TPSERV", hastTable);

            hastTable = new Hashtable();
            hastTable.Add("0", "Remetente");
            hastTable.Add("1", "Expedidor");
            hastTable.Add("2", "Recebedor");
            hastTable.Add("3", "Destinatário");
            hastTable.Add("4", "Outros");
            _globalCodeFields.Add("IDE_TOMA_TOMA", hastTable);
            

            // Keyed by INFCTENORM_INFMODAL_RODO_LOTA, which is not a value in GlobalAttributes.
            // That attribute table has no "rodo.lota" entry.
            hastTable = new Hashtable();
            hastTable.Add("0", "Não");
            hastTable.Add("1", "Sim");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_LOTA", hastTable);

            hastTable = new Hashtable();
            hastTable.Add("00", "Tributação normal ICMS");
            hastTable.Add("20", "Tributação com BC reduzida do ICMS");
            hastTable.Add("40", "ICMS isenção");
            hastTable.Add("41", "ICMS não tributada");
            hastTable.Add("51", "ICMS diferido");
            hastTable.Add("60", "ICMS cobrado anteriormente por substituição tributária");
            hastTable.Add("90", "ICMS outros");
            _globalCodeFields.Add("IMP_ICMS_ICMS_CST", hastTable);

            // IMP_ICMS_ICMS_INDSN lists only "1". Any other indSN value has no label here.
            hastTable = new Hashtable();
            hastTable.Add("1", "Sim");
            _globalCodeFields.Add("IMP_ICMS_ICMS_INDSN", hastTable);

            // Unit codes are two-digit strings. For example, "01" gives "KG", while "1" would not
            // be found.
            hastTable = new Hashtable();
            hastTable.Add("00", "M3");
            hastTable.Add("01", "KG");
            hastTable.Add("02", "TON");
            hastTable.Add("03", "UN");
            hastTable.Add("04", "LITRO");
            hastTable.Add("05", "MMBTU");
            _globalCodeFields.Add("INFCTENORM_INFCARGA_INFQ_CUNID", hastTable);


            hastTable = new Hashtable();
            hastTable.Add("P", "Próprio");
            hastTable.Add("T", "Terceiro");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPPROP", hastTable);


            hastTable = new Hashtable();
            hastTable.Add("0", "Tração");
            hastTable.Add("1", "Reboque");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPVEIC", hastTable);

            hastTable = new Hashtable();
            hastTable.Add("00", "não aplicável");
            hastTable.Add("01", "Truck");
            hastTable.Add("02", "Toco");
            hastTable.Add("03", "Cavalo Mecânico");
            hastTable.Add("04", "VAN");
            hastTable.Add("05", "Utilitário");
            hastTable.Add("06", "Outros");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPROD", hastTable);

            hastTable = new Hashtable();
            hastTable.Add("00", "não aplicável");
            hastTable.Add("01", "Aberta");
            hastTable.Add("02", "Fechada/Baú");
            hastTable.Add("03", "Granelera");
            hastTable.Add("04", "Porta Container");
            hastTable.Add("05", "Sider");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPCAR", hastTable);

            hastTable = new Hashtable();
            hastTable.Add("M", "Tarifa Mínima");
            hastTable.Add("G", "Tarifa Geral");
            hastTable.Add("E", "Tarifa Específica");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_TARIFA_CL", hastTable);

            // Each code maps to itself, so the lookup changes no listed value. It only tells a
            // known code such as "07" apart from an unlisted one such as "16".
            hastTable = new Hashtable();
            hastTable.Add("01", "01");
            hastTable.Add("02", "02");
            hastTable.Add("03", "03");
            hastTable.Add("04", "04");
            hastTable.Add("05", "05");
            hastTable.Add("06", "06");
            hastTable.Add("07", "07");
            hastTable.Add("08", "08");
            hastTable.Add("09", "09");
            hastTable.Add("10", "10");
            hastTable.Add("11", "11");
            hastTable.Add("12", "12");
            hastTable.Add("13", "13");
            hastTable.Add("14", "14");
            hastTable.Add("15", "15");
            hastTable.Add("99", "99");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU", hastTable);

            hastTable = new Hashtable();          
            hastTable.Add("0", "Interior");
            hastTable.Add("1", "Cabotagem");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_TPNAV", hastTable);

            hastTable = new Hashtable();
            hastTable.Add("N", "Norte");
            hastTable.Add("L", "Leste");
            hastTable.Add("S", "Sul");
            hastTable.Add("O", "Oeste");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_DIREC", hastTable);

            // The indexer is used here instead of Add, so this entry overwrites any earlier
            // DOCORIG_TPDOC table without throwing.
            hastTable = new Hashtable();
            hastTable.Add("00", "Declaração");
            hastTable.Add("99", "Outros");
            // GlobalAttributes has no key that produces DOCORIG_TPDOC.
            _globalCodeFields["DOCORIG_TPDOC"] = hastTable;

        }

        #endregion

        #region Atributo a Atributo

        /// <summary>
        /// Every entry is set through the indexer, so a repeated source path keeps its last target
        /// name without throwing.
        /// </summary>
        private static void LoadGlobalAttributes()
        {
            _globalAttributes = new Dictionary<string, string>();

            //IDE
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
            _globalAttributes["ide.UFIni"] = "IDE_UFINI";
            _globalAttributes["ide.UFFim"] = "IDE_UFFIM";
            _globalAttributes["ide.retira"] = "IDE_RETIRA";
            _globalAttributes["ide.xDetRetira"] = "IDE_XDETRETIRA";          
            // This key starts with "toma", but its target name is placed under the IDE_ prefix.
            _globalAttributes["toma.indIEToma"] = "IDE_INDIETOMA";
            // These two "ide" keys lead to protocol target names outside the IDE_ prefix, and
            // "ide.msgRePrint" leads to the bare name MSG_REPRINT.
            _globalAttributes["ide.nProt"] = "PROTCTE_INFPROT_NPROT";
            _globalAttributes["ide.nProtCold"] = "PROTCTE_INFPROT_NPROTCOLD";
            _globalAttributes["ide.msgRePrint"] = "MSG_REPRINT";
            _globalAttributes["ide.dhCont"] = "IDE_DHCONT";
            _globalAttributes["ide.xJust"] = "IDE_XJUST";

            //COMPL
            _globalAttributes["compl.xCaracAd"] = "COMPL_XCARACAD";
            _globalAttributes["compl.xCaracSer"] = "COMPL_XCARACSER";
            _globalAttributes["compl.xObs"] = "COMPL_XOBS";

            //FLUXO
            _globalAttributes["fluxo.xOrig"] = "COMPL_FLUXO_XORIG";
            _globalAttributes["fluxo.xDest"] = "COMPL_FLUXO_XDEST";
            _globalAttributes["fluxo.xRota"] = "COMPL_FLUXO_XROTA";

            //PASS
            _globalAttributes["pass.xPass"] = "COMPL_FLUXO_PASS_XPASS";

            //OBSCONT
            _globalAttributes["ObsCont.xCampo"] = "COMPL_OBSCONT_XCAMPO";
            _globalAttributes["ObsCont.xTexto"] = "COMPL_OBSCONT_XTEXTO";

            //OBSFISCO
            _globalAttributes["ObsFisco.xCampo"] = "COMPL_OBSFISCO_XCAMPO";
            _globalAttributes["ObsFisco.xTexto"] = "COMPL_OBSFISCO_XTEXTO";

            //EMIT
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

            //COMP
            _globalAttributes["Comp.xNome"] = "VPREST_COMP_XNOME";
            _globalAttributes["Comp.vComp"] = "VPREST_COMP_VCOMP";

            //DETICHNFE
            _globalAttributes["det.infNFe.chNFe"] = "DOCORIGELE_CHAVE";
            _globalAttributes["det.infNFe.PIN"] = "DOCORIGELE_PIN";
            _globalAttributes["det.xMunIni"] = "IDE_ORIGEM";
            _globalAttributes["det.xMunFim"] = "IDE_DESTINO";

            //ICMS
            _globalAttributes["ICMS00.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS00.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS00.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS00.vICMS"] = "IMP_ICMS_ICMS_VICMS";



            // The CST key of every ICMS group (00, 20, 45, 60, 90, OutraUF, SN) shares the target
            // IMP_ICMS_ICMS_CST. Its labels come from the matching table in GlobalCodeFields.
            _globalAttributes["ICMS20.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS20.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMS20.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS20.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS20.vICMS"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMS20.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMS20.cBenef"] = "IMP_ICMS_ICMS_CBENEF";


            _globalAttributes["ICMS45.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS45.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMS45.cBenef"] = "IMP_ICMS_ICMS_CBENEF";


            _globalAttributes["ICMS60.CST"] = "IMP_ICMS_ICMS_CST";
            // In the ICMS60 group, vBCSTRet shares IMP_ICMS_ICMS_VBC and pICMSSTRet shares
            // IMP_ICMS_ICMS_PICMS with the plain base and rate of the other groups. vICMSSTRet has
            // a target name of its own.
            _globalAttributes["ICMS60.vBCSTRet"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS60.vICMSSTRet"] = "IMP_ICMS_ICMS_VICMSSTRET";
            _globalAttributes["ICMS60.pICMSSTRet"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS60.vCred"] = "IMP_ICMS_ICMS_VCRED";
            _globalAttributes["ICMS60.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMS60.cBenef"] = "IMP_ICMS_ICMS_CBENEF";

            _globalAttributes["ICMS90.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS90.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMS90.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS90.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS90.vICMS"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMS90.vCred"] = "IMP_ICMS_ICMS_VCRED";
            _globalAttributes["ICMS90.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMS90.cBenef"] = "IMP_ICMS_ICMS_CBENEF";


            // The OutraUF source names carry an "OutraUF" suffix, but they land on the same base,
            // rate and amount targets as ICMS00 and ICMS90.
            _globalAttributes["ICMSOutraUF.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMSOutraUF.pRedBCOutraUF"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMSOutraUF.vBCOutraUF"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMSOutraUF.pICMSOutraUF"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMSOutraUF.vICMSOutraUF"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMSOutraUF.vICMSDeson"] = "IMP_ICMS_ICMS_VICMSDESON";
            _globalAttributes["ICMSOutraUF.cBenef"] = "IMP_ICMS_ICMS_CBENEF";


            // indSN leads to IMP_ICMS_ICMS_INDSN, whose code table has a label only for "1".
            _globalAttributes["ICMSSN.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMSSN.indSN"] = "IMP_ICMS_ICMS_INDSN";

            //IAP
            _globalAttributes["imp.infAdFisco"] = "IMP_INFADFISCO";



            // The key is under "total" but the target name uses the IMP_ prefix, while the other
            // two "total" keys below go to VPREST_ names.
            _globalAttributes["total.vTotDFe"] = "IMP_VTOTDFE";

            //infCargaNorm
            _globalAttributes["infCarga.vCarga"] = "INFCTENORM_INFCARGA_VCARGA";
            _globalAttributes["infCarga.proPred"] = "INFCTENORM_INFCARGA_PROPRED";
            _globalAttributes["infCarga.xOutCat"] = "INFCTENORM_INFCARGA_XOUTCAT";
            _globalAttributes["infCarga.vCargaAverb"] = "INFCTENORM_INFCARGA_VCARGAAVERB";


            // The "infQ" prefix also appears in GlobalArrayListTypes as a repeating group. cUnid
            // has a code table keyed by INFCTENORM_INFCARGA_INFQ_CUNID.
            _globalAttributes["infQ.cUnid"] = "INFCTENORM_INFCARGA_INFQ_CUNID";
            _globalAttributes["infQ.tpMed"] = "INFCTENORM_INFCARGA_INFQ_TPMED";
            _globalAttributes["infQ.qCarga"] = "INFCTENORM_INFCARGA_INFQ_QCARGA";


            //INFMODALROD
            _globalAttributes["rodo.RNTRC"] = "INFCTENORM_INFMODAL_RODO_RNTRC";

            // The "occ" entries sit under a repeating group in GlobalArrayListTypes, while
            // "emiOcc" has no entry there.
            _globalAttributes["occ.serie"] = "INFCTENORM_INFMODAL_RODO_OCC_SERIE";
            _globalAttributes["occ.nOcc"] = "INFCTENORM_INFMODAL_RODO_OCC_NOCC";
            _globalAttributes["occ.dEmi"] = "INFCTENORM_INFMODAL_RODO_OCC_DEMI";
            _globalAttributes["emiOcc.CNPJ"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CNPJ";
            _globalAttributes["emiOcc.cInt"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CINT";
            _globalAttributes["emiOcc.IE"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_IE";
            _globalAttributes["emiOcc.UF"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_UF";
            _globalAttributes["emiOcc.fone"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_FONE";

            //INFMODALAER
            _globalAttributes["aereo.nMinu"] = "INFCTENORM_INFMODAL_AEREO_NMINU";
            _globalAttributes["aereo.nOCA"] = "INFCTENORM_INFMODAL_AEREO_NOCA";
            _globalAttributes["aereo.dPrevAereo"] = "INFCTENORM_INFMODAL_AEREO_DPREV";
            _globalAttributes["natCarga.xDime"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_XDIME";
            _globalAttributes["natCarga.cInfManu"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU";
            _globalAttributes["tarifa.CL"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CL";
            _globalAttributes["tarifa.cTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CTAR";
            _globalAttributes["tarifa.vTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_VTAR";

            //INFMODALAQU
            _globalAttributes["aquav.vPrest"] = "INFCTENORM_INFMODAL_AQUAV_VPREST";
            _globalAttributes["aquav.vAFRMM"] = "INFCTENORM_INFMODAL_AQUAV_VAFRMM";
            _globalAttributes["aquav.xNavio"] = "INFCTENORM_INFMODAL_AQUAV_XNAVIO";
            _globalAttributes["balsa.xBalsa"] = "INFCTENORM_INFMODAL_AQUAV_BALSA_XBALSA";
            _globalAttributes["aquav.nViag"] = "INFCTENORM_INFMODAL_AQUAV_NVIAG";
            _globalAttributes["aquav.direc"] = "INFCTENORM_INFMODAL_AQUAV_DIREC";
            _globalAttributes["aquav.irin"] = "INFCTENORM_INFMODAL_AQUAV_IRIN";
            _globalAttributes["aquav.tpNav"] = "INFCTENORM_INFMODAL_AQUAV_TPNAV";

            //COBR
            _globalAttributes["fat.nFat"] = "INFCTENORM_COBR_FAT_NFAT";
            _globalAttributes["fat.vOrig"] = "INFCTENORM_COBR_FAT_VORIG";
            _globalAttributes["fat.vDesc"] = "INFCTENORM_COBR_FAT_VDESC";
            _globalAttributes["fat.vLiq"] = "INFCTENORM_COBR_FAT_VLIQ";

            _globalAttributes["dup.nDup"] = "INFCTENORM_COBR_DUP_NDUP";
            _globalAttributes["dup.dVenc"] = "INFCTENORM_COBR_DUP_DVENC";
            _globalAttributes["dup.vDup"] = "INFCTENORM_COBR_DUP_VDUP";

            //INFCTESUB
            _globalAttributes["infCteSub.chCte"] = "INFCTESUB_CHCTE";
            _globalAttributes["infCteSub.indAlteraToma"] = "INFCTESUB_INDALTERATOMA";

            //TOMADOR
            _globalAttributes["tomador.toma"] = "IDE_TOMA_TOMA";                
            // The _COLD keys keep CNPJ and CPF in separate targets, TOMADOR_CNPJ and TOMADOR_CPF.
            _globalAttributes["tomador.CNPJ_COLD"] = "TOMADOR_CNPJ";
            _globalAttributes["tomador.CPF_COLD"] = "TOMADOR_CPF";
            // The CNPJ and CPF keys share one combined target, so whichever is written last holds
            // the value.
            _globalAttributes["tomador.CNPJ"] = "TOMADOR_CPFCNPJ";
            _globalAttributes["tomador.CPF"] = "TOMADOR_CPFCNPJ";
            _globalAttributes["tomador.IE"] = "TOMADOR_IE";
            _globalAttributes["tomador.xNome"] = "TOMADOR_XNOME";
            _globalAttributes["tomador.xFant"] = "TOMADOR_XFANT";
            _globalAttributes["tomador.fone"] = "TOMADOR_FONE";
            _globalAttributes["tomador.email"] = "TOMADOR_EMAIL";
            _globalAttributes["tomador.endereco"] = "TOMADOR_ENDERTOMA_ENDERECO";
            _globalAttributes["tomador.enderecoLogradouro"] = "TOMADOR_ENDERTOMA_ENDERECO_LOGRADOURO";
            _globalAttributes["tomador.xMun"] = "TOMADOR_ENDERTOMA_XMUN";
            _globalAttributes["tomador.CEP"] = "TOMADOR_ENDERTOMA_CEP";
            _globalAttributes["tomador.UF"] = "TOMADOR_ENDERTOMA_UF";
            _globalAttributes["tomador.xPais"] = "TOMADOR_ENDERTOMA_XPAIS";
            _globalAttributes["tomador.nro"] = "TOMADOR_ENDERTOMA_NRO";
            _globalAttributes["tomador.xBairro"] = "TOMADOR_ENDERTOMA_XBAIRRO";
            _globalAttributes["tomador.xLgr"] = "TOMADOR_ENDERTOMA_XLGR";
            _globalAttributes["tomador.xCpl"] = "TOMADOR_ENDERTOMA_XCPL";
            _globalAttributes["tomador.cPais"] = "TOMADOR_ENDERTOMA_CPAIS";
            _globalAttributes["tomador.cMun"] = "TOMADOR_ENDERTOMA_CMUN";
            


            //PREST
            _globalAttributes["total.vTPrest"] = "VPREST_VTPREST";
            // The vTRec key leads to VPREST_VREC, a target name that drops the letter T.
            _globalAttributes["total.vTRec"] = "VPREST_VREC";

        }

        /// <summary>
        /// The initializer uses Add, so a repeated key such as a second "infQ" would throw during
        /// type initialization. The trailing comma after the last entry is allowed by collection
        /// initializer syntax.
        /// </summary>
        private static void LoadGlobalArrayListTypes()
        {
            // Both "det" and "det.infNFe" are listed, so a nested group inside a repeating group
            // gets its own item type under the full path.
            _globalArrayListTypes = new Dictionary<string, Type>
            {
                {"ObsCont", typeof(CTeObsCont400VO)}, 
                {"ObsFisco", typeof(CTeObsFisco400VO)}, 
                {"infQ", typeof(CTeInfQ400VO)},
                {"Comp", typeof(CTeComp400VO)},
                {"det", typeof(CTeDet400VO)},
                {"det.infNFe", typeof(CTeinfNFe400VO)},
                {"dup", typeof(CTeDup400VO)},
                {"occ", typeof(CTeOcc400VO)},
                {"pass", typeof(CTePass400VO)},
                {"balsa", typeof(CTeBalsa400VO)},
                {"infDoc.infNF", typeof(CTeInfDocInfNF400VO)},
                {"infDoc.infNFe", typeof(CTeInfDocInfNFe400VO)},
                {"peri", typeof(CTePeri400VO)},
                
            };
        }

        /// <summary>
        /// Replaces the container-detail table on each call. The keys are relative to the container
        /// detail, not full paths from the document root.
        /// </summary>
        private static void LoadWayWaterAttributes()
        {
            _wayWaterAttributes = new Dictionary<string, string>();

            // "detCont.lacre" is a scalar attribute here, while "lacre" alone appears as a
            // repeating group in WayWaterlArrayListTypes.
            _wayWaterAttributes["detCont.nCont"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_NCONT";
            _wayWaterAttributes["detCont.lacre"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_LACRE";
            // The infNF and infNFe paths each have a unidRat entry leading to separate target
            // names, so the two document kinds stay apart.
            _wayWaterAttributes["infDoc.infNF.serie"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_SERIE";
            _wayWaterAttributes["infDoc.infNF.nDoc"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_NDOC";
            _wayWaterAttributes["infDoc.infNF.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_UNIDRAT";

            _wayWaterAttributes["infDoc.infNFe.chave"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_CHAVE";
            _wayWaterAttributes["infDoc.infNFe.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_UNIDRAT";

        }

      
        /// <summary>
        /// The "infDoc.infNF" and "infDoc.infNFe" entries repeat the same types found in
        /// GlobalArrayListTypes. The two tables stay separate dictionaries.
        /// </summary>
        private static void LoadWayWaterArrayListTypes()
        {
            // The initializer uses Add, so a duplicate key would throw during type initialization.
            _wayWaterlArrayListTypes = new Dictionary<string, Type>
            {
                {"lacre", typeof(CTeLacre400VO)},
                {"infDoc", typeof(CTeInfDoc400VO)},
                {"infDoc.infNF", typeof(CTeInfDocInfNF400VO)},
                {"infDoc.infNFe", typeof(CTeInfDocInfNFe400VO)}
            };
        }

    

        /// <summary>
        /// Both entries match those in GlobalAttributes key for key and value for value. This gives
        /// the original-document group a table of its own.
        /// </summary>
        private static void LoadOriginalAttributes()
        {
            // Uses the indexer, so repeating a key overwrites it instead of throwing.
            _originalAttributes = new Dictionary<string, string>();
            _originalAttributes["det.infNFe.chNFe"] = "DOCORIGELE_CHAVE";
            _originalAttributes["det.infNFe.PIN"] = "DOCORIGELE_PIN";
        }

        /// <summary>
        /// Holds a single "det" entry with the same type that GlobalArrayListTypes gives to "det".
        /// </summary>
        private static void LoadOriginalArrayListTypes()
        {
            // Built with a collection initializer, so the dictionary is created and filled in one
            // assignment.
            _originalArrayListTypes = new Dictionary<string, Type>
            {
                 {"det", typeof(CTeDet400VO)}
            };
        }

        #endregion
    }
}
