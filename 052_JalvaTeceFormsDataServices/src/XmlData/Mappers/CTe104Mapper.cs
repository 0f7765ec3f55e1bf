/*
 * Holds the static lookup tables that link CTe 1.04 XML content to flat upper-case field names,
 * display masks and code labels. The static constructor builds every table once, and the public
 * static properties then share them with all callers for the life of the process. Attribute tables
 * turn a "group.element" key into a field name. Array-list tables give the value-object type used
 * for one entry of a group kept as a list. Code tables turn a stored code into a label and are
 * keyed by the same field names the attribute tables produce. The tables are split by document
 * section, so the same element key can map to different fields depending on which table is used.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe104;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using System;
using System.Collections;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{

    /// <summary>
    /// All state is static, so an instance carries nothing of its own. Every reader sees the same
    /// dictionaries, including any table swapped in through a setter.
    /// </summary>
    public class CTe104Mapper
    {

        #region PropertyFields 

        /// <summary>
        /// Keys are bare element names with no group prefix, unlike the attribute tables. An entry
        /// such as CNPJ is therefore not tied to any one group.
        /// </summary>
        private static IDictionary<string, MaskTypeEnum> _maskedFields;
        /// <summary>
        /// Maps the peri.* element paths to INFCTENORM_PERI_ field names. The peri group itself is
        /// listed as a list type in GlobalArrayListTypes.
        /// </summary>
        private static IDictionary<string, string> _dangerousAttributes;

        /// <summary>
        /// Holds only compComp, which GlobalArrayListTypes also lists with the same
        /// CTeCompComp104VO type.
        /// </summary>
        private static IDictionary<string, Type> _supplementedArrayListTypes;
        /// <summary>
        /// Uses the same ICMS group keys as the global table but targets INFCTECOMP_IMPCOMP_
        /// columns. The table a caller chooses therefore decides where a tax value lands.
        /// </summary>
        private static IDictionary<string, string> _supplementedAttributes;
        /// <summary>
        /// Holds only the two compComp element keys, kept apart from SupplementedAttributes.
        /// </summary>
        private static IDictionary<string, string> _prestSupplementedAttributes;

        /// <summary>
        /// Maps group names to the object type for one list entry. Some names carry a parent
        /// prefix, such as rem.infNF or infDoc.infNFe.
        /// </summary>
        private static IDictionary<string, Type> _globalArrayListTypes;
        /// <summary>
        /// The largest table. Reading a path that has no entry through the Dictionary indexer
        /// throws KeyNotFoundException, so a lookup of an unmapped element needs TryGetValue or
        /// ContainsKey.
        /// </summary>
        private static IDictionary<string, string> _globalAttributes;
        /// <summary>
        /// The outer key is a field name that GlobalAttributes produces, such as IDE_MODAL or
        /// IMP_ICMS_ICMS_CST. The inner Hashtable maps a code string to its label.
        /// </summary>
        private static IDictionary<string, Hashtable> _globalCodeFields;

        /// <summary>
        /// The waterway list types, including the nested infDoc.infNF and infDoc.infNFe paths.
        /// </summary>
        private static IDictionary<string, Type> _wayWaterlArrayListTypes;
        /// <summary>
        /// Waterway attribute keys; several of them are three-part paths under infDoc.
        /// </summary>
        private static IDictionary<string, string> _wayWaterAttributes;

        /// <summary>
        /// List types for the original-document groups. rem.infNF here has the same type as its
        /// entry in GlobalArrayListTypes.
        /// </summary>
        private static IDictionary<string, Type> _originalArrayListTypes;
        /// <summary>
        /// Several groups map into a shared set of DOCORIG_ and DOCORIGELE_ columns.
        /// </summary>
        private static IDictionary<string, string> _originalAttributes;
        /// <summary>
        /// Keys are the group prefix plus a field name, such as infOutros.DOCORIG_TPDOC. This lets
        /// groups that fill the same column carry different code sets.
        /// </summary>
        private static IDictionary<string, Hashtable> _originalCodeFields;

        /// <summary>
        /// Holds only veicNovos fields. There is no road list table; veicNovos is listed in
        /// GlobalArrayListTypes instead.
        /// </summary>
        private static IDictionary<string, string> _roadAttributes;

        /// <summary>
        /// Fields of detVag and its child groups, all under INFCTENORM_INFMODAL_FERROV_DETVAG_.
        /// </summary>
        private static IDictionary<string, string> _railRodAttributes;
        /// <summary>
        /// List types for the groups nested in detVag; detVag itself is listed in
        /// GlobalArrayListTypes.
        /// </summary>
        private static IDictionary<string, Type> _railRoadArrayListTypes;

        #endregion

        /// <summary>
        /// The setter replaces the whole table for every caller in the process, because the backing
        /// field is static. The static constructor has already run before the first get or set, so
        /// a replacement made through a setter is never overwritten by the loaders.
        /// </summary>
        public static IDictionary<string, MaskTypeEnum> MaskedFields { get => _maskedFields; set => _maskedFields = value; }
        /// <summary>
        /// Same get/set pattern as MaskedFields. Replacing one table leaves every other table,
        /// including its paired list and code tables, untouched.
        /// </summary>
        public static IDictionary<string, string> DangerousAttributes { get => _dangerousAttributes; set => _dangerousAttributes = value; }

        /// <summary>
        /// The 1.04 dangerous-product group (peri) has no repeated groups of its own.
        /// </summary>
        public static IDictionary<string, Type> DangerousArrayListTypes { get; } = new Dictionary<string, Type>();

        public static IDictionary<string, string> SupplementedAttributes { get => _supplementedAttributes; set => _supplementedAttributes = value; }
        public static IDictionary<string, Type> SupplementedArrayListTypes { get => _supplementedArrayListTypes; set => _supplementedArrayListTypes = value; }

        public static IDictionary<string, string> PrestSupplementedAttributes { get => _prestSupplementedAttributes; set => _prestSupplementedAttributes = value; }
        public static IDictionary<string, Type> GlobalArrayListTypes { get => _globalArrayListTypes; set => _globalArrayListTypes = value; }
        public static IDictionary<string, string> GlobalAttributes { get => _globalAttributes; set => _globalAttributes = value; }
        /// <summary>
        /// Any replacement needs the field names that GlobalAttributes emits as its outer keys.
        /// Otherwise going from an attribute's field name to its code labels finds nothing.
        /// </summary>
        public static IDictionary<string, Hashtable> GlobalCodeFields { get => _globalCodeFields; set => _globalCodeFields = value; }

        public static IDictionary<string, Type> WayWaterlArrayListTypes { get => _wayWaterlArrayListTypes; set => _wayWaterlArrayListTypes = value; }
        public static IDictionary<string, string> WayWaterAttributes { get => _wayWaterAttributes; set => _wayWaterAttributes = value; }

        public static IDictionary<string, Type> OriginalArrayListTypes { get => _originalArrayListTypes; set => _originalArrayListTypes = value; }
        public static IDictionary<string, string> OriginalAttributes { get => _originalAttributes; set => _originalAttributes = value; }
        /// <summary>
        /// Unlike GlobalCodeFields, these keys carry a group prefix (idDocAntPap.DOCORIG_TPDOC), so
        /// a replacement must keep that form.
        /// </summary>
        public static IDictionary<string, Hashtable> OriginalCodeFields { get => _originalCodeFields; set => _originalCodeFields = value; }

        public static IDictionary<string, string> RoadAttributes { get => _roadAttributes; set => _roadAttributes = value; }

        public static IDictionary<string, string> RailRodAttributes { get => _railRodAttributes; set => _railRodAttributes = value; }
        public static IDictionary<string, Type> RailRoadArrayListTypes { get => _railRoadArrayListTypes; set => _railRoadArrayListTypes = value; }


        #region Constructor

        /// <summary>
        /// Runs once, before the first access to any static member, and assigns every backing
        /// field. No loader reads another table, so the call order is free. An exception in any
        /// loader surfaces as TypeInitializationException, and the type stays unusable for the rest
        /// of the process.
        /// </summary>
        static CTe104Mapper()
        {
            // Masks do not depend on the attribute tables, even though they share element names
            // such as CNPJ and CEP.
            LoadMaskedFields();
            LoadDangerousAttributes();

            LoadSupplementedArrayListTypes();
            LoadSupplementedAttributes();
            LoadPrestSupplementedAttributes();

            // The global attributes and global code fields share field names but are built in
            // separate loaders. Renaming a field in LoadGlobalAttributes needs the same rename in
            // LoadGlobalFields, or its labels stop resolving.
            LoadGlobalAttributes();
            LoadGlobalArrayListTypes();
            LoadGlobalFields();

            LoadWayWaterAttributes();
            LoadWayWaterArrayListTypes();

            // The original code tables build their keys from the group of an attribute key plus
            // the field it maps to. For example, infOutros.tpDoc gives DOCORIG_TPDOC, and its
            // codes sit under infOutros.DOCORIG_TPDOC.
            LoadOriginalAttributes();
            LoadOriginalArrayListTypes();
            LoadOriginalFields();

            LoadRoadAttributes();

            LoadRailRoadAttributes();
            LoadRailRoadArrayListTypes();
        }

        #endregion



        #region Methods

        /// <summary>
        /// The element name alone picks the format: dhEmi and dEmi get DateTime, while dPrev and
        /// dVig get Date. The other masks cover the CNPJ, CPF and CEP identifiers.
        /// </summary>
        private static void LoadMaskedFields()
        {
            // A collection initializer calls Add, so a repeated key here throws during type
            // initialization instead of overwriting.
            _maskedFields = new Dictionary<string, MaskTypeEnum>()
            {{ "CNPJ", MaskTypeEnum.CNPJ },
            { "CPF", MaskTypeEnum.CPF },
            { "dhEmi", MaskTypeEnum.DateTime },
            { "dPrev", MaskTypeEnum.Date },
            { "CEP", MaskTypeEnum.CEP },
            { "dVig", MaskTypeEnum.Date },
            { "dEmi", MaskTypeEnum.DateTime }};
        }


        /// <summary>
        /// The seven peri elements, each keyed peri.element and each mapped to its own
        /// INFCTENORM_PERI_ column.
        /// </summary>
        private static void LoadDangerousAttributes()
        {
            // Indexer assignment overwrites on a repeated key, so a path written twice keeps the
            // later value silently. The initializer-built list tables throw instead. The same
            // holds for every attribute loader below.
            _dangerousAttributes = new Dictionary<string, string>();
            _dangerousAttributes["peri.nONU"] = "INFCTENORM_PERI_NONU";
            _dangerousAttributes["peri.xNomeAE"] = "INFCTENORM_PERI_XNOMEAE";
            _dangerousAttributes["peri.xClaRisco"] = "INFCTENORM_PERI_XCLARISCO";
            _dangerousAttributes["peri.grEmb"] = "INFCTENORM_PERI_GREMB";
            _dangerousAttributes["peri.qTotProd"] = "INFCTENORM_PERI_QTOTPROD";
            _dangerousAttributes["peri.qVolTipo"] = "INFCTENORM_PERI_QVOLTIPO";
            _dangerousAttributes["peri.pontoFulgor"] = "INFCTENORM_PERI_PONTOFULGOR";
        }

        /// <summary>
        /// The supplemented section has a single list group.
        /// </summary>
        private static void LoadSupplementedArrayListTypes()
        {
            // Built with an initializer, so a duplicate key throws during type initialization.
            _supplementedArrayListTypes = new Dictionary<string, Type>() {
                {"compComp", typeof(CTeCompComp104VO)}};
        }

        /// <summary>
        /// Order of entries: the complement key and total value first, then one block per ICMS
        /// group, then the impComp totals.
        /// </summary>
        private static void LoadSupplementedAttributes()
        {
            _supplementedAttributes = new Dictionary<string, string>();
            _supplementedAttributes["infCteComp.chave"] = "INFCTECOMP_CHAVE";
            _supplementedAttributes["vPresComp.vTPrest"] = "INFCTECOMP_VPRESCOMP_VTPREST";
            // Each ICMS group spells CST, vBC and so on under its own prefix, yet shares one
            // column. ICMS00.CST, ICMS20.CST and ICMS90.CST all give
            // INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_CST, so whichever group is read fills that field.
            _supplementedAttributes["ICMS00.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_CST";
            _supplementedAttributes["ICMS00.vBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VBC";
            _supplementedAttributes["ICMS00.pICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_PICMS";
            _supplementedAttributes["ICMS00.vICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VICMS";
            _supplementedAttributes["ICMS20.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_CST";
            _supplementedAttributes["ICMS20.pRedBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_PREDBC";
            _supplementedAttributes["ICMS20.vBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VBC";
            _supplementedAttributes["ICMS20.pICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_PICMS";
            _supplementedAttributes["ICMS20.vICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VICMS";
            _supplementedAttributes["ICMS45.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_CST";
            _supplementedAttributes["ICMS60.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_CST";
            _supplementedAttributes["ICMS60.vBCSTRet"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VBCSTRET";
            _supplementedAttributes["ICMS60.vICMSSTRet"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VICMSSTRET";
            _supplementedAttributes["ICMS60.pICMSSTRet"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_PICMSSTRET";
            _supplementedAttributes["ICMS60.vCred"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VCRED";
            _supplementedAttributes["ICMS90.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_CST";
            _supplementedAttributes["ICMS90.pRedBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_PREDBC";
            _supplementedAttributes["ICMS90.vBC"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VBC";
            _supplementedAttributes["ICMS90.pICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_PICMS";
            _supplementedAttributes["ICMS90.vICMS"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VICMS";
            _supplementedAttributes["ICMS90.vCred"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VCRED";
            // Here ICMSOutraUF keeps its own OutraUF-suffixed columns instead of sharing the VBC,
            // PICMS and VICMS columns of the other groups.
            _supplementedAttributes["ICMSOutraUF.CST"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_CST";
            _supplementedAttributes["ICMSOutraUF.pRedBCOutraUF"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_PREDBCOUTRAUF";
            _supplementedAttributes["ICMSOutraUF.vBCOutraUF"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VBCOUTRAUF";
            _supplementedAttributes["ICMSOutraUF.pICMSOutraUF"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_PICMSOUTRAUF";
            _supplementedAttributes["ICMSOutraUF.vICMSOutraUF"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_VICMSOUTRAUF";
            // ICMSSN contributes only indSN.
            _supplementedAttributes["ICMSSN.indSN"] = "INFCTECOMP_IMPCOMP_ICMSCOMP_ICMS_INDSN";
            // The impComp.* entries sit outside the ICMS groups, so they map one level up, under
            // INFCTECOMP_IMPCOMP_.
            _supplementedAttributes["impComp.infAdFisco"] = "INFCTECOMP_IMPCOMP_INFADFISCO";
            _supplementedAttributes["impComp.vTotTrib"] = "INFCTECOMP_IMPCOMP_VTOTTRIB";
        }

        /// <summary>
        /// compComp is also a key of SupplementedArrayListTypes; these two keys name the fields
        /// mapped for that group.
        /// </summary>
        private static void LoadPrestSupplementedAttributes()
        {
            _prestSupplementedAttributes = new Dictionary<string, string>();
            _prestSupplementedAttributes["compComp.xNome"] = "INFCTECOMP_VPRESCOMP_COMPCOMP_XNOME";
            _prestSupplementedAttributes["compComp.vComp"] = "INFCTECOMP_VPRESCOMP_COMPCOMP_VCOMP";
        }

        /// <summary>
        /// Covers ide, toma03/toma4, compl and its sub-groups, emit, rem, exped, receb, dest,
        /// vPrest, the ICMS groups, infCarga, seg, each modal, fat/dup, infCteSub, infCteAnu,
        /// tomador, locRetExped and locEntReceb.
        /// </summary>
        private static void LoadGlobalAttributes()
        {
            // Most keys are group.element paths. The value's prefix often names a longer path than
            // the key does, as with infQ.cUnid giving INFCTENORM_INFCARGA_INFQ_CUNID.
            _globalAttributes = new Dictionary<string, string>();
            _globalAttributes["ide.cUF"] = "IDE_CUF";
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
            _globalAttributes["ide.refCTE"] = "IDE_refCTE";
            _globalAttributes["ide.cMunEnv"] = "IDE_CMUNENV";
            _globalAttributes["ide.xMunEnv"] = "IDE_XMUNENV";
            _globalAttributes["ide.UFEnv"] = "IDE_UFENV";
            _globalAttributes["ide.modal"] = "IDE_MODAL";
            _globalAttributes["ide.tpServ"] = "IDE_TPSERV";
            _globalAttributes["ide.cMunIni"] = "IDE_CMUNINI";
            // The start and end municipality names map to IDE_ORIGEM and IDE_DESTINO, so here the
            // field name does not follow the element name.
            _globalAttributes["ide.xMunIni"] = "IDE_ORIGEM";
            _globalAttributes["ide.UFIni"] = "IDE_UFINI";
            _globalAttributes["ide.cMunFim"] = "IDE_CMUNFIM";
            _globalAttributes["ide.xMunFim"] = "IDE_DESTINO";
            _globalAttributes["ide.UFFim"] = "IDE_UFFIM";
            _globalAttributes["ide.retira"] = "IDE_RETIRA";
            _globalAttributes["ide.xDetRetira"] = "IDE_XDETRETIRA";
            // Keys under ide can target columns outside the IDE_ prefix. ide.nProt goes to
            // PROTCTE_INFPROT_NPROT and ide.msgRePrint goes to MSG_REPRINT.
            _globalAttributes["ide.nProt"] = "PROTCTE_INFPROT_NPROT";
            _globalAttributes["ide.nProtCold"] = "PROTCTE_INFPROT_NPROTCOLD";
            _globalAttributes["ide.msgRePrint"] = "MSG_REPRINT";
            _globalAttributes["ide.dhCont"] = "IDE_DHCONT";
            _globalAttributes["ide.xJust"] = "IDE_XJUST";
            // toma03.toma and toma4.toma both land in IDE_TOMA_TOMA, which is also a key of
            // GlobalCodeFields. A stored "3" there resolves to "Destinatário", and a stored "4"
            // resolves to "Outros".
            _globalAttributes["toma03.toma"] = "IDE_TOMA_TOMA";
            _globalAttributes["toma4.toma"] = "IDE_TOMA_TOMA";
            // CNPJ and CPF share one CPFCNPJ column, so whichever identifier the document carries
            // fills the same field. Most party groups below repeat this pattern.
            _globalAttributes["toma4.CNPJ"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.CPF"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.IE"] = "IDE_TOMA4_IE";
            _globalAttributes["toma4.xNome"] = "IDE_TOMA4_XNOME";
            _globalAttributes["toma4.xFant"] = "IDE_TOMA4_XFANT";
            _globalAttributes["toma4.fone"] = "IDE_TOMA4_FONE";
            _globalAttributes["toma4.email"] = "IDE_TOMA4_EMAIL";
            // The enderToma.* keys map under IDE_TOMA4_ENDERTOMA_, which places the address with
            // the toma4 fields.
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

            // The compl sub-groups (fluxo, pass, the delivery variants, ObsCont, ObsFisco) are
            // keyed by their own short names rather than by compl. Their columns still carry the
            // full COMPL_ path.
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
            // Each delivery variant has its own key prefix and column. For example, semData.tpPer
            // and comData.tpPer map to different fields, so tpPer and tpHor never collide between
            // variants.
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
            // The capitalised ObsCont and ObsFisco keys must match exactly, because the default
            // string comparer is case-sensitive: obsCont.xCampo would not be found. The list table
            // uses the same spelling.
            _globalAttributes["ObsCont.xCampo"] = "COMPL_OBSCONT_XCAMPO";
            _globalAttributes["ObsCont.xTexto"] = "COMPL_OBSCONT_XTEXTO";
            _globalAttributes["ObsFisco.xCampo"] = "COMPL_OBSFISCO_XCAMPO";
            _globalAttributes["ObsFisco.xTexto"] = "COMPL_OBSFISCO_XTEXTO";
            // emit has CNPJ, IE, xNome and xFant keys and no CPF entry.
            _globalAttributes["emit.CNPJ"] = "EMIT_CNPJ";
            _globalAttributes["emit.IE"] = "EMIT_IE";
            _globalAttributes["emit.xNome"] = "EMIT_XNOME";
            _globalAttributes["emit.xFant"] = "EMIT_XFANT";
            // enderEmit has no cPais or xPais keys, unlike the other party addresses, but adds
            // fone.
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
            // The _COLD keys give separate REM_CNPJ and REM_CPF columns, while rem.CNPJ and
            // rem.CPF below both fill REM_CPFCNPJ. The key a caller builds decides which pair of
            // columns it reaches. exped, receb, dest and tomador repeat this pattern.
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
            // enderReme.endereco maps to the bare REM_ENDERREME name, while its sibling
            // enderecoLogradouro adds _LOGRADOURO.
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
            // dest adds ISUF and has no xFant key. enderDest has an endereco entry but no
            // enderecoLogradouro entry.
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
            // Unlike the parties above, locEnt keeps separate CNPJ and CPF columns. Its address
            // elements sit directly under locEnt rather than in an ender group.
            _globalAttributes["locEnt.CNPJ"] = "DEST_LOCENT_CNPJ";
            _globalAttributes["locEnt.CPF"] = "DEST_LOCENT_CPF";
            _globalAttributes["locEnt.xNome"] = "DEST_LOCENT_XNOME";
            _globalAttributes["locEnt.xLgr"] = "DEST_LOCENT_XLGR";
            _globalAttributes["locEnt.nro"] = "DEST_LOCENT_NRO";
            _globalAttributes["locEnt.xCpl"] = "DEST_LOCENT_XCPL";
            _globalAttributes["locEnt.xBairro"] = "DEST_LOCENT_XBAIRRO";
            _globalAttributes["locEnt.cMun"] = "DEST_LOCENT_CMUN";
            _globalAttributes["locEnt.xMun"] = "DEST_LOCENT_XMUN";
            _globalAttributes["locEnt.UF"] = "DEST_LOCENT_UF";
            // The totals of the vPrest group map under VPREST_.
            _globalAttributes["vPrest.vTPrest"] = "VPREST_VTPREST";
            _globalAttributes["vPrest.vRec"] = "VPREST_VREC";
            // Comp is a list group (GlobalArrayListTypes maps it to CTeComp104VO), so these two
            // keys describe a single component entry.
            _globalAttributes["Comp.xNome"] = "VPREST_COMP_XNOME";
            _globalAttributes["Comp.vComp"] = "VPREST_COMP_VCOMP";
            // Same ICMS keys as SupplementedAttributes but targeting IMP_ICMS_ICMS_ columns. The
            // CST column is a code-table key, so "20" resolves to "Tributação com BC reduzida do
            // ICMS".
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
            // Unlike the supplemented table, the OutraUF elements here collapse into the shared
            // PREDBC, VBC, PICMS and VICMS columns.
            _globalAttributes["ICMSOutraUF.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMSOutraUF.pRedBCOutraUF"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMSOutraUF.vBCOutraUF"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMSOutraUF.pICMSOutraUF"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMSOutraUF.vICMSOutraUF"] = "IMP_ICMS_ICMS_VICMS";
            // IMP_ICMS_ICMS_INDSN has a code table with a single entry, so only "1" resolves to a
            // label.
            _globalAttributes["ICMSSN.indSN"] = "IMP_ICMS_ICMS_INDSN";
            _globalAttributes["imp.infAdFisco"] = "IMP_INFADFISCO";
            _globalAttributes["imp.vTotTrib"] = "IMP_VTOTTRIB";
            // The infCarga.* columns nest under INFCTENORM_INFCARGA_.
            _globalAttributes["infCarga.vCarga"] = "INFCTENORM_INFCARGA_VCARGA";
            _globalAttributes["infCarga.proPred"] = "INFCTENORM_INFCARGA_PROPRED";
            _globalAttributes["infCarga.xOutCat"] = "INFCTENORM_INFCARGA_XOUTCAT";
            // infQ is a list type, so these three keys describe one quantity entry. cUnid lands in
            // a field with a code table, where "01" resolves to "KG".
            _globalAttributes["infQ.cUnid"] = "INFCTENORM_INFCARGA_INFQ_CUNID";
            _globalAttributes["infQ.tpMed"] = "INFCTENORM_INFCARGA_INFQ_TPMED";
            _globalAttributes["infQ.qCarga"] = "INFCTENORM_INFCARGA_INFQ_QCARGA";
            _globalAttributes["contQt.nCont"] = "INFCTENORM_CONTQT_NCONT";
            _globalAttributes["contQt.dPrev"] = "INFCTENORM_CONTQT_DPREV";
            _globalAttributes["lacContQt.nLacre"] = "INFCTENORM_CONTQT_LACCONTQT_NLACRE";
            // seg is a list type. respSeg feeds the INFCTENORM_SEG_RESPSEG code table.
            _globalAttributes["seg.respSeg"] = "INFCTENORM_SEG_RESPSEG";
            _globalAttributes["seg.xSeg"] = "INFCTENORM_SEG_XSEG";
            _globalAttributes["seg.nApol"] = "INFCTENORM_SEG_NAPOL";
            _globalAttributes["seg.nAver"] = "INFCTENORM_SEG_NAVER";
            _globalAttributes["seg.vCarga"] = "INFCTENORM_SEG_VCARGA";
            // Road modal block. rodo, occ, emiOcc, valePed, veic, prop and moto each use their own
            // key prefix, and all map under INFCTENORM_INFMODAL_RODO_.
            _globalAttributes["rodo.RNTRC"] = "INFCTENORM_INFMODAL_RODO_RNTRC";
            _globalAttributes["rodo.dPrev"] = "INFCTENORM_INFMODAL_RODO_DPREV";
            // rodo.lota has a two-entry code table: "0" gives "Não" and "1" gives "Sim".
            _globalAttributes["rodo.lota"] = "INFCTENORM_INFMODAL_RODO_LOTA";
            _globalAttributes["rodo.CIOT"] = "INFCTENORM_INFMODAL_RODO_CIOT";
            _globalAttributes["occ.serie"] = "INFCTENORM_INFMODAL_RODO_OCC_SERIE";
            _globalAttributes["occ.nOcc"] = "INFCTENORM_INFMODAL_RODO_OCC_NOCC";
            _globalAttributes["occ.dEmi"] = "INFCTENORM_INFMODAL_RODO_OCC_DEMI";
            _globalAttributes["emiOcc.CNPJ"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CNPJ";
            _globalAttributes["emiOcc.cInt"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CINT";
            _globalAttributes["emiOcc.IE"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_IE";
            _globalAttributes["emiOcc.UF"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_UF";
            _globalAttributes["emiOcc.fone"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_FONE";
            _globalAttributes["valePed.CNPJForn"] = "INFCTENORM_INFMODAL_RODO_VALEPED_CNPJFORN";
            _globalAttributes["valePed.nCompra"] = "INFCTENORM_INFMODAL_RODO_VALEPED_NCOMPRA";
            _globalAttributes["valePed.CNPJPg"] = "INFCTENORM_INFMODAL_RODO_VALEPED_CNPJPG";
            // veic.tpProp, tpVeic, tpRod and tpCar each have a code table keyed by their column
            // name.
            _globalAttributes["veic.cInt"] = "INFCTENORM_INFMODAL_RODO_VEIC_CINT";
            _globalAttributes["veic.RENAVAM"] = "INFCTENORM_INFMODAL_RODO_VEIC_RENAVAM";
            _globalAttributes["veic.placa"] = "INFCTENORM_INFMODAL_RODO_VEIC_PLACA";
            _globalAttributes["veic.tara"] = "INFCTENORM_INFMODAL_RODO_VEIC_TARA";
            _globalAttributes["veic.capKG"] = "INFCTENORM_INFMODAL_RODO_VEIC_CAPKG";
            _globalAttributes["veic.capM3"] = "INFCTENORM_INFMODAL_RODO_VEIC_CAPM3";
            _globalAttributes["veic.tpProp"] = "INFCTENORM_INFMODAL_RODO_VEIC_TPPROP";
            _globalAttributes["veic.tpVeic"] = "INFCTENORM_INFMODAL_RODO_VEIC_TPVEIC";
            _globalAttributes["veic.tpRod"] = "INFCTENORM_INFMODAL_RODO_VEIC_TPROD";
            _globalAttributes["veic.tpCar"] = "INFCTENORM_INFMODAL_RODO_VEIC_TPCAR";
            _globalAttributes["veic.UF"] = "INFCTENORM_INFMODAL_RODO_VEIC_UF";
            // Like the party identifiers, prop.CPF and prop.CNPJ share one column.
            _globalAttributes["prop.CPF"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_CPFCNPJ";
            _globalAttributes["prop.CNPJ"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_CPFCNPJ";
            _globalAttributes["prop.RNTRC"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_RNTRC";
            _globalAttributes["prop.xNome"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_XNOME";
            _globalAttributes["prop.IE"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_IE";
            _globalAttributes["prop.UF"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_UF";
            _globalAttributes["prop.tpProp"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_TPPROP";
            _globalAttributes["moto.xNome"] = "INFCTENORM_INFMODAL_RODO_MOTO_XNOME";
            _globalAttributes["moto.CPF"] = "INFCTENORM_INFMODAL_RODO_MOTO_CPF";
            // Air modal block: aereo, tarifa, natCarga, cInfManu and cIMP keys, all under
            // INFCTENORM_INFMODAL_AEREO_.
            _globalAttributes["aereo.nMinu"] = "INFCTENORM_INFMODAL_AEREO_NMINU";
            _globalAttributes["aereo.nOCA"] = "INFCTENORM_INFMODAL_AEREO_NOCA";
            _globalAttributes["aereo.dPrev"] = "INFCTENORM_INFMODAL_AEREO_DPREV";
            _globalAttributes["aereo.xLAgEmi"] = "INFCTENORM_INFMODAL_AEREO_XLAGEMI";
            _globalAttributes["aereo.IdT"] = "INFCTENORM_INFMODAL_AEREO_IDT";
            // tarifa.CL resolves through single-letter codes (M, G, E). Hashtable lookups are
            // case-sensitive here, so a lowercase "m" finds nothing.
            _globalAttributes["tarifa.CL"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CL";
            _globalAttributes["tarifa.cTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CTAR";
            _globalAttributes["tarifa.vTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_VTAR";
            _globalAttributes["natCarga.xDime"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_XDIME";
            // cInfManu and cIMP repeat the group name as the element name, and both are list
            // types.
            _globalAttributes["cInfManu.cInfManu"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU";
            _globalAttributes["cIMP.cIMP"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_CIMP";
            // Waterway modal block under INFCTENORM_INFMODAL_AQUAV_. The detCont and infDoc fields
            // live in WayWaterAttributes instead.
            _globalAttributes["aquav.vPrest"] = "INFCTENORM_INFMODAL_AQUAV_VPREST";
            _globalAttributes["aquav.vAFRMM"] = "INFCTENORM_INFMODAL_AQUAV_VAFRMM";
            _globalAttributes["aquav.nBooking"] = "INFCTENORM_INFMODAL_AQUAV_NBOOKING";
            _globalAttributes["aquav.nCtrl"] = "INFCTENORM_INFMODAL_AQUAV_NCTRL";
            _globalAttributes["aquav.xNavio"] = "INFCTENORM_INFMODAL_AQUAV_XNAVIO";
            // balsa.xBalsa sits among the aquav entries but has its own key prefix; balsa is a
            // list type.
            _globalAttributes["balsa.xBalsa"] = "INFCTENORM_INFMODAL_AQUAV_BALSA_XBALSA";
            _globalAttributes["aquav.nViag"] = "INFCTENORM_INFMODAL_AQUAV_NVIAG";
            // aquav.direc has a code table of single letters: N, L, S and O.
            _globalAttributes["aquav.direc"] = "INFCTENORM_INFMODAL_AQUAV_DIREC";
            _globalAttributes["aquav.prtEmb"] = "INFCTENORM_INFMODAL_AQUAV_PRTEMB";
            _globalAttributes["aquav.prtTrans"] = "INFCTENORM_INFMODAL_AQUAV_PRTTRANS";
            _globalAttributes["aquav.prtDest"] = "INFCTENORM_INFMODAL_AQUAV_PRTDEST";
            _globalAttributes["aquav.tpNav"] = "INFCTENORM_INFMODAL_AQUAV_TPNAV";
            _globalAttributes["aquav.irin"] = "INFCTENORM_INFMODAL_AQUAV_IRIN";
            // Rail modal block. tpTraf has a code table with the codes 0, 1, 2 and 5. A code
            // without an entry, such as "3", returns null from the Hashtable indexer.
            _globalAttributes["ferrov.tpTraf"] = "INFCTENORM_INFMODAL_FERROV_TPTRAF";
            _globalAttributes["ferrov.fluxo"] = "INFCTENORM_INFMODAL_FERROV_FLUXO";
            _globalAttributes["ferrov.idTrem"] = "INFCTENORM_INFMODAL_FERROV_IDTREM";
            _globalAttributes["ferrov.vFrete"] = "INFCTENORM_INFMODAL_FERROV_VFRETE";
            _globalAttributes["trafMut.respFat"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_RESPFAT";
            _globalAttributes["trafMut.ferrEmi"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERREMI";
            // ferroEnv and trafMut are list types in GlobalArrayListTypes. The columns of
            // enderFerro nest under FERROENV_.
            _globalAttributes["ferroEnv.CNPJ"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_CNPJ";
            _globalAttributes["ferroEnv.cInt"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_CINT";
            _globalAttributes["ferroEnv.IE"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_IE";
            _globalAttributes["ferroEnv.xNome"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_XNOME";
            _globalAttributes["enderFerro.xLgr"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_XLGR";
            _globalAttributes["enderFerro.nro"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_NRO";
            _globalAttributes["enderFerro.xCpl"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_XCPL";
            _globalAttributes["enderFerro.xBairro"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_XBAIRRO";
            _globalAttributes["enderFerro.cMun"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_CMUN";
            _globalAttributes["enderFerro.xMun"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_XMUN";
            _globalAttributes["enderFerro.CEP"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_CEP";
            _globalAttributes["enderFerro.UF"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_UF";
            // The duto fields take the tariff and the start and end entries.
            _globalAttributes["duto.vTar"] = "INFCTENORM_INFMODAL_DUTO_VTAR";
            _globalAttributes["duto.dIni"] = "INFCTENORM_INFMODAL_DUTO_DINI";
            _globalAttributes["duto.dFim"] = "INFCTENORM_INFMODAL_DUTO_DFIM";
            // fat and dup map under INFCTENORM_COBR_; dup is a list type, so its three keys
            // describe one entry.
            _globalAttributes["fat.nFat"] = "INFCTENORM_COBR_FAT_NFAT";
            _globalAttributes["fat.vOrig"] = "INFCTENORM_COBR_FAT_VORIG";
            _globalAttributes["fat.vDesc"] = "INFCTENORM_COBR_FAT_VDESC";
            _globalAttributes["fat.vLiq"] = "INFCTENORM_COBR_FAT_VLIQ";
            _globalAttributes["dup.nDup"] = "INFCTENORM_COBR_DUP_NDUP";
            _globalAttributes["dup.dVenc"] = "INFCTENORM_COBR_DUP_DVENC";
            _globalAttributes["dup.vDup"] = "INFCTENORM_COBR_DUP_VDUP";
            // The infCteSub, tomaICMS and refNF keys all map under INFCTESUB_, with refNF nested
            // below TOMAICMS_.
            _globalAttributes["infCteSub.chCte"] = "INFCTESUB_CHCTE";
            _globalAttributes["tomaICMS.refNFe"] = "INFCTESUB_TOMAICMS_REFNFE";
            _globalAttributes["tomaICMS.refCte"] = "INFCTESUB_TOMAICMS_REFCTE";
            _globalAttributes["refNF.CNPJ"] = "INFCTESUB_TOMAICMS_REFNF_CNPJ";
            _globalAttributes["refNF.mod"] = "INFCTESUB_TOMAICMS_REFNF_MOD";
            _globalAttributes["refNF.serie"] = "INFCTESUB_TOMAICMS_REFNF_SERIE";
            _globalAttributes["refNF.subserie"] = "INFCTESUB_TOMAICMS_REFNF_SUBSERIE";
            _globalAttributes["refNF.nro"] = "INFCTESUB_TOMAICMS_REFNF_NRO";
            _globalAttributes["refNF.valor"] = "INFCTESUB_TOMAICMS_REFNF_VALOR";
            _globalAttributes["refNF.dEmi"] = "INFCTESUB_TOMAICMS_REFNF_DEMI";
            // infCteAnu has only chCte and dEmi.
            _globalAttributes["infCteAnu.chCte"] = "INFCTEANU_CHCTE";
            _globalAttributes["infCteAnu.dEmi"] = "INFCTEANU_DEMI";
            // The tomador block follows the _COLD pattern, and its address elements are flattened
            // into tomador keys.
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
            // locRetExped and locEntReceb each add a titulo key and flatten identity and address
            // into one group, with CNPJ and CPF sharing a column.
            _globalAttributes["locRetExped.titulo"] = "LOCRET_EXPED_TITULO";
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
            _globalAttributes["locRetExped.endereco"] = "LOCRET_EXPED_ENDERECO";
            _globalAttributes["locRetExped.enderecoLogradouro"] = "LOCRET_EXPED_ENDERECO_LOGRADOURO";
            _globalAttributes["locEntReceb.titulo"] = "LOCENT_RECEB_TITULO";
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
            _globalAttributes["locEntReceb.endereco"] = "LOCENT_RECEB_ENDERECO";
            _globalAttributes["locEntReceb.enderecoLogradouro"] = "LOCENT_RECEB_ENDERECO_LOGRADOURO";
        }

        /// <summary>
        /// detCont, lacre and the infDoc paths appear both here and in the waterway tables, and
        /// compComp also appears in the supplemented list table.
        /// </summary>
        private static void LoadGlobalArrayListTypes()
        {
            // Built with an initializer, so a repeated group name throws during type
            // initialization.
            _globalArrayListTypes = new Dictionary<string, Type>() {
            {"ObsCont", typeof(CTeObsCont104VO)},
            {"ObsFisco", typeof(CTeObsFisco104VO )},
            {"Comp", typeof(CTeComp104VO)},
            {"contQt", typeof(CTeContQt104VO)},
            {"seg", typeof(CTeSeg104VO)},
            {"peri", typeof(CTePeri104VO)},
            {"veicNovos", typeof(CTeVeicNovos104VO)},
            {"infQ", typeof(CTeInfQ104VO)},
            {"lacContQt", typeof(CTeLacContQt104VO)},
            {"occ", typeof(CTeOcc104VO)},
            {"valePed", typeof(CTeValePed104VO)},
            {"veic", typeof(CTeVeic104VO)},
            {"lacRodo", typeof(CTeLacRodo104VO)},
            {"moto", typeof(CTeMoto104VO)},
            {"dup", typeof(CTeDup104VO)},
            {"pass", typeof(CTePass104VO)},
            {"compComp", typeof(CTeCompComp104VO)},
            {"rem.infNF", typeof(CTeInfNF104VO)},
            {"cInfManu", typeof(CTecInfManu104VO)}, 
            {"cIMP", typeof(CTecIMP104VO)},  
            {"balsa", typeof(CTeBalsa104VO)},
            {"detVag", typeof(CTeDetVag104VO)},
            {"ferroEnv", typeof(CTeFerroEnv104VO)},
            {"trafMut", typeof(CTeTrafMut104VO)},
            {"detCont", typeof(CTeDetCont104VO)},
            {"lacre", typeof(CTeLacre104VO)},
            {"infDoc.infNF", typeof(CTeInfDocInfNF104VO)},
            {"infDoc.infNFe", typeof(CTeInfDocInfNFe104VO)}
            };
        }

        /// <summary>
        /// Builds one Hashtable per coded field by reusing a single local: fill it, store it under
        /// the field name, then point the local at a fresh table. Skipping the reset would keep
        /// adding into the table already stored, and Hashtable.Add would throw at the first
        /// repeated code, such as "0".
        /// </summary>
        private static void LoadGlobalFields()
        {
            // Outer keys match values in GlobalAttributes. Dictionary.Add throws on a repeated
            // field name, so each field can be registered only once.
            _globalCodeFields = new Dictionary<string, Hashtable>();
            Hashtable hash = new Hashtable();

            /* IDE_MODAL */
            hash.Add("01", "Rodoviário");
            // Codes are strings with leading zeros: "01" finds "Rodoviário", but "1" finds nothing
            // and the Hashtable indexer returns null.
            hash.Add("02", "Aéreo");
            hash.Add("03", "Aquaviário");
            hash.Add("04", "Ferroviário");
            hash.Add("05", "Dutoviário");
            _globalCodeFields.Add("IDE_MODAL", hash);
            // A fresh table before the next field; without it, the IDE_TPCTE codes would be added
            // into the table stored under IDE_MODAL.
            hash = new Hashtable();

            /* IDE_TPCTE */
            hash.Add("0", "Normal");
            // IDE_TPCTE uses single-digit codes, unlike IDE_MODAL. Code width differs per field,
            // so a caller must pass the code exactly as stored.
            hash.Add("1", "Complemento");
            hash.Add("2", "Anulador");
            hash.Add("3", "Substituição");
            _globalCodeFields.Add("IDE_TPCTE", hash);
            hash = new Hashtable();

            /* IDE_TPSERV */
            hash.Add("0", "Normal");
            // IDE_TPSERV uses the same codes as IDE_TPCTE with different labels, so each field
            // needs its own table even where "0" means "Normal" in both.
            hash.Add("1", "Subcontratação");
            hash.Add("2", "Redespacho");
            hash.Add("3", "Redespacho intermediário");
            _globalCodeFields.Add("IDE_TPSERV", hash);
            hash = new Hashtable();

            /* IDE_TOMA_TOMA */
            hash.Add("0", "Remetente");
            // The codes 0 to 4 follow the toma values; "4" is the entry for "Outros".
            hash.Add("1", "Expedidor");
            hash.Add("2", "Recebedor");
            hash.Add("3", "Destinatário");
            hash.Add("4", "Outros");
            _globalCodeFields.Add("IDE_TOMA_TOMA", hash);
            hash = new Hashtable();

            /* IDE_FORPAG */
            hash.Add("0", "Pago");
            hash.Add("1", "A Pagar");
            hash.Add("2", "Outros");
            _globalCodeFields.Add("IDE_FORPAG", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_RODO_LOTA */

            hash.Add("0", "Não");
            hash.Add("1", "Sim");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_LOTA", hash);
            hash = new Hashtable();

            /* INFCTENORM_SEG_RESPSEG */
            hash.Add("0", "Remetente");
            // Shares its first four labels with IDE_TOMA_TOMA, but "4" means "Emitente" here and
            // "Outros" there, so the two tables cannot be merged.
            hash.Add("1", "Expedidor");
            hash.Add("2", "Recebedor");
            hash.Add("3", "Destinatário");
            hash.Add("4", "Emitente");
            hash.Add("5", "Tomador");
            _globalCodeFields.Add("INFCTENORM_SEG_RESPSEG", hash);
            hash = new Hashtable();

            /* IMP_ICMS_ICMS_CST */
            hash.Add("00", "Tributação normal ICMS");
            // Two-digit CST codes. A code outside 00, 20, 40, 41, 51, 60 and 90 has no entry and
            // returns null.
            hash.Add("20", "Tributação com BC reduzida do ICMS");
            hash.Add("40", "ICMS isenção");
            hash.Add("41", "ICMS não tributada");
            hash.Add("51", "ICMS diferido");
            hash.Add("60", "ICMS cobrado anteriormente por substituição tributária");
            hash.Add("90", "ICMS outros");
            _globalCodeFields.Add("IMP_ICMS_ICMS_CST", hash);
            hash = new Hashtable();

            /*IMP_ICMS_ICMS_INDSN */
            hash.Add("1", "Simples Nacional");
            // Holds the single INDSN code.
            _globalCodeFields.Add("IMP_ICMS_ICMS_INDSN", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFCARGA_INFQ_CUNID */
            hash.Add("00", "M3");
            // Unit codes run from "00" to "05", so "01" resolves to "KG" and "05" to "MMBTU".
            hash.Add("01", "KG");
            hash.Add("02", "TON");
            hash.Add("03", "UN");
            hash.Add("04", "LITRO");
            hash.Add("05", "MMBTU");
            _globalCodeFields.Add("INFCTENORM_INFCARGA_INFQ_CUNID", hash);
            hash = new Hashtable();

            /*INFCTENORM_INFMODAL_RODO_VEIC_TPPROP */
            hash.Add("P", "Próprio");
            // Owner type uses single letters, P and T, matched case-sensitively.
            hash.Add("T", "Terceiro");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPPROP", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_RODO_VEIC_TPVEIC */
            hash.Add("0", "Tração");
            hash.Add("1", "Reboque");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPVEIC", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_RODO_VEIC_TPROD */
            hash.Add("00", "não aplicável");
            // "00" means "não aplicável", which keeps a valid entry for vehicles without a body
            // type; TPCAR repeats this.
            hash.Add("01", "Truck");
            hash.Add("02", "Toco");
            hash.Add("03", "Cavalo Mecânico");
            hash.Add("04", "VAN");
            hash.Add("05", "Utilitário");
            hash.Add("06", "Outros");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPROD", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_RODO_VEIC_TPCAR */
            hash.Add("00", "não aplicável");
            hash.Add("01", "Aberta");
            hash.Add("02", "Fechada/Baú");
            hash.Add("03", "Granelera");
            hash.Add("04", "Porta Container");
            hash.Add("05", "Sider");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPCAR", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_AEREO_TARIFA_CL */
            hash.Add("M", "Tarifa Mínima");
            // The tariff class uses letter codes, unlike the numeric code tables around it.
            hash.Add("G", "Tarifa Geral");
            hash.Add("E", "Tarifa Específica");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_TARIFA_CL", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU */
            hash.Add("01", "Certificado do expedidor para embarque de animal vivo");
            // The codes run from "01" to "09" plus "99"; any other code resolves to null.
            hash.Add("02", "Artigo perigoso conforme Declaração do Expedidor anexa");
            hash.Add("03", "Somente em aeronave cargueira");
            hash.Add("04", "Artigo perigoso - declaração do expedidor não requerida");
            hash.Add("05", "Artigo perigoso em quantidade isenta");
            hash.Add("06", "Gelo seco para refrigeração");
            hash.Add("07", "Não restrito");
            hash.Add("08", "Artigo perigoso em carga consolidada");
            hash.Add("09", "Autorização da autoridade governamental anexa");
            hash.Add("99", "outro");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_AQUAV_TPNAV */
            hash.Add("0", "Interior");
            hash.Add("1", "Cabotagem");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_TPNAV", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_AQUAV_DIREC */
            hash.Add("N", "Norte");
            // Direction uses single letters: N, L, S and O.
            hash.Add("L", "Leste");
            hash.Add("S", "Sul");
            hash.Add("O", "Oeste");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_DIREC", hash);
            hash = new Hashtable();

            /* INFCTENORM_INFMODAL_FERROV_TPTRAF */
            hash.Add("0", "Próprio");
            // There are no entries for 3 or 4, so those codes yield null.
            hash.Add("1", "Mútuo");
            hash.Add("2", "Rodoferroviário");
            hash.Add("5", "Rodoviário");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_FERROV_TPTRAF", hash);
            hash = new Hashtable();

            /* DOCORIG_TPDOC */
            hash.Add("00", "Declaração");
            // This table holds only "00" and "99".
            hash.Add("99", "Outros");
            // Stored with the indexer instead of Add, so a second registration would overwrite
            // silently rather than throw. It is the last table, so no reset follows. The
            // group-prefixed DOCORIG_TPDOC tables live in OriginalCodeFields.
            _globalCodeFields["DOCORIG_TPDOC"] = hash;
        }

        /// <summary>
        /// All columns sit under INFCTENORM_INFMODAL_AQUAV_DETCONT_, even when the key starts at
        /// infDoc.
        /// </summary>
        private static void LoadWayWaterAttributes()
        {
            _wayWaterAttributes = new Dictionary<string, string>();
            // detCont.nCont is the only two-part key here. detCont is listed as a list type in
            // GlobalArrayListTypes, not in the waterway list table.
            _wayWaterAttributes["detCont.nCont"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_NCONT";
            // The three-part keys carry both list levels, infDoc and then infNF or infNFe,
            // matching the nested keys in LoadWayWaterArrayListTypes.
            _wayWaterAttributes["infDoc.infNF.serie"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_SERIE";
            _wayWaterAttributes["infDoc.infNF.nDoc"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_NDOC";
            _wayWaterAttributes["infDoc.infNF.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_UNIDRAT";
            _wayWaterAttributes["infDoc.infNFe.chave"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_CHAVE";
            _wayWaterAttributes["infDoc.infNFe.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_UNIDRAT";
        }

        /// <summary>
        /// Nested lists are identified by their dotted path: infDoc is the parent, and infDoc.infNF
        /// and infDoc.infNFe are the children.
        /// </summary>
        private static void LoadWayWaterArrayListTypes()
        {
            // Built with an initializer; a duplicate key throws during type initialization.
            _wayWaterlArrayListTypes = new Dictionary<string, Type>() {
            {"lacre", typeof(CTeLacre104VO)},
            {"infDoc", typeof(CTeInfDoc104VO)},
            {"infDoc.infNF", typeof(CTeInfDocInfNF104VO)},
            {"infDoc.infNFe", typeof(CTeInfDocInfNFe104VO)},
            };
        }

        /// <summary>
        /// Keys come from infNF, locRet, infNFe, infOutros, emiDocAnt, idDocAntPap and idDocAntEle.
        /// Their values fill a common set of DOCORIG_ and DOCORIGELE_ columns.
        /// </summary>
        private static void LoadOriginalAttributes()
        {
            _originalAttributes = new Dictionary<string, string>();
            // Groups reuse columns. infNF.nDoc, infOutros.nDoc and idDocAntPap.nDoc all fill
            // DOCORIG_NDOC, so the column alone does not show which group supplied the value.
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
            // infNF.tpDoc fills DOCORIG_TPDOC, but prefixed DOCORIG_TPDOC code tables are
            // registered only for idDocAntPap and infOutros. infNF's own prefixed table covers
            // DOCORIG_MOD.
            _originalAttributes["infNF.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["infNF.mod"] = "DOCORIG_MOD";
            // locRet.CNPJ and locRet.CPF share DOCORIG_CPFCNPJ, as emiDocAnt does below.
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
            // infNFe.chave and idDocAntEle.chave go to DOCORIGELE_CHAVE, which has a different
            // prefix from the DOCORIG_ columns.
            _originalAttributes["infNFe.chave"] = "DOCORIGELE_CHAVE";
            _originalAttributes["infNFe.PIN"] = "DOCORIGELE_PIN";
            _originalAttributes["infNFe.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["infOutros.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["infOutros.descOutros"] = "DOCORIG_DESCOUTROS";
            _originalAttributes["infOutros.nDoc"] = "DOCORIG_NDOC";
            _originalAttributes["infOutros.dEmi"] = "DOCORIG_DEMI";
            _originalAttributes["infOutros.vDocFisc"] = "DOCORIG_VDOCFISC";
            // emiDocAnt shares the CPFCNPJ, UF and XNOME columns with locRet.
            _originalAttributes["emiDocAnt.CNPJ"] = "DOCORIG_CPFCNPJ";
            _originalAttributes["emiDocAnt.CPF"] = "DOCORIG_CPFCNPJ";
            _originalAttributes["emiDocAnt.IE"] = "DOCORIG_IE";
            _originalAttributes["emiDocAnt.UF"] = "DOCORIG_UF";
            _originalAttributes["emiDocAnt.xNome"] = "DOCORIG_XNOME";
            // idDocAntPap.tpDoc resolves through idDocAntPap.DOCORIG_TPDOC, where "00" is "CTRC".
            // The same code under infOutros.DOCORIG_TPDOC means "Declaração".
            _originalAttributes["idDocAntPap.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["idDocAntPap.serie"] = "DOCORIG_SERIE";
            _originalAttributes["idDocAntPap.subser"] = "DOCORIG_SUBSER";
            _originalAttributes["idDocAntPap.nDoc"] = "DOCORIG_NDOC";
            _originalAttributes["idDocAntPap.dEmi"] = "DOCORIG_DEMI";
            _originalAttributes["idDocAntEle.chave"] = "DOCORIGELE_CHAVE";
            _originalAttributes["idDocAntEle.tpDoc"] = "DOCORIG_TPDOC";
        }
        /// <summary>
        /// idDocAnt is listed as a parent list, with idDocAntPap and idDocAntEle as separate
        /// entries.
        /// </summary>
        private static void LoadOriginalArrayListTypes()
        {
            // Built with an initializer; a duplicate key throws during type initialization.
            _originalArrayListTypes = new Dictionary<string, Type>() {
            {"rem.infNF", typeof(CTeInfNF104VO)},
            {"rem.infNFe", typeof(CTeInfNFe104VO)},
            {"infOutros", typeof(CTeInfOutros104VO)},
            {"idDocAnt", typeof(CTeIdDocAnt104VO )},
            {"idDocAntPap", typeof(CTeIdDocAntPap104VO)},
            {"idDocAntEle", typeof(CTeIdDocAntEle104VO)}
            };
        }

        /// <summary>
        /// Uses the same reuse-and-reset local as LoadGlobalFields, but stores with the indexer
        /// under group-prefixed keys, so different groups can give the same column different code
        /// sets.
        /// </summary>
        private static void LoadOriginalFields()
        {
            _originalCodeFields = new Dictionary<string, Hashtable>();
            Hashtable hash = new Hashtable();

            /* DOCORIG_TPDOC */
            hash.Add("00", "CTRC");
            // The codes run from "00" to "12" plus "99"; any other code yields null.
            hash.Add("01", "CTAC");
            hash.Add("02", "ACT");
            hash.Add("03", "NF mod 7");
            hash.Add("04", "NF mod 27");
            hash.Add("05", "CAN");
            hash.Add("06", "CTMC");
            hash.Add("07", "ATRE");
            hash.Add("08", "DTA");
            hash.Add("09", "CAI");
            hash.Add("10", "CPI");
            hash.Add("11", "CA");
            hash.Add("12", "TIF");
            hash.Add("99", "Outros");
            // The key joins the group prefix of the attribute key with the column it maps to:
            // idDocAntPap plus DOCORIG_TPDOC.
            _originalCodeFields["idDocAntPap.DOCORIG_TPDOC"] = hash;
            hash = new Hashtable();


            /* DOCORIG_TPDOC */
            hash.Add("00", "Declaração");
            // Only "00", "10" and "99"; "10" here means "Dutoviário".
            hash.Add("10", "Dutoviário");
            hash.Add("99", "Outros");
            _originalCodeFields["infOutros.DOCORIG_TPDOC"] = hash;
            hash = new Hashtable();


            /* DOCORIG_MOD */
            hash.Add("01", "NF Modelo 01/1A e Avulsa");
            // Holds the two model codes, "01" and "04". This is the last table, so no reset
            // follows.
            hash.Add("04", "NF de Produtor");


            // Pairs with the infNF.mod entry that maps to DOCORIG_MOD in LoadOriginalAttributes.
            _originalCodeFields["infNF.DOCORIG_MOD"] = hash;
        }

        /// <summary>
        /// Only the veicNovos group, whose list type is registered in GlobalArrayListTypes.
        /// </summary>
        private static void LoadRoadAttributes()
        {
            _roadAttributes = new Dictionary<string, string>();
            // Each veicNovos element maps one-to-one to an INFCTENORM_VEICNOVOS_ column.
            _roadAttributes["veicNovos.chassi"] = "INFCTENORM_VEICNOVOS_CHASSI";
            _roadAttributes["veicNovos.cCor"] = "INFCTENORM_VEICNOVOS_CCOR";
            _roadAttributes["veicNovos.xCor"] = "INFCTENORM_VEICNOVOS_XCOR";
            _roadAttributes["veicNovos.cMod"] = "INFCTENORM_VEICNOVOS_CMOD";
            _roadAttributes["veicNovos.vUnit"] = "INFCTENORM_VEICNOVOS_VUNIT";
            _roadAttributes["veicNovos.vFrete"] = "INFCTENORM_VEICNOVOS_VFRETE";
        }

        /// <summary>
        /// Covers detVag and the groups nested in it: lacDetVag, contVag, ratNF and ratNFe.
        /// </summary>
        private static void LoadRailRoadAttributes()
        {
            _railRodAttributes = new Dictionary<string, string>();
            // detVag is a list type in GlobalArrayListTypes, so these keys describe a single wagon
            // entry.
            _railRodAttributes["detVag.nVag"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_NVAG";
            _railRodAttributes["detVag.cap"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_CAP";
            _railRodAttributes["detVag.tpVag"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_TPVAG";
            _railRodAttributes["detVag.pesoR"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_PESOR";
            _railRodAttributes["detVag.pesoBC"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_PESOBC";
            _railRodAttributes["detVag.ratVag"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_PESOBC";
            // lacDetVag and contVag are short keys, but their columns carry the full DETVAG_ path.
            _railRodAttributes["lacDetVag.nLacre"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_LACDETVAG_NLACRE";
            _railRodAttributes["contVag.nCont"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_CONTVAG_NCONT";
            _railRodAttributes["contVag.dPrev"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_CONTVAG_DPREV";
            // ratNF and ratNFe columns nest under DETVAG_RATVAG_, although the key names only
            // ratNF or ratNFe.
            _railRodAttributes["ratNF.serie"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNF_SERIE";
            _railRodAttributes["ratNF.nDoc"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNF_NDOC";
            _railRodAttributes["ratNF.pesoRat"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNF_PESORAT";
            _railRodAttributes["ratNFe.chave"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNFE_CHAVE";
            _railRodAttributes["ratNFe.pesoRat"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNFE_PESORAT";
        }

        private static void LoadRailRoadArrayListTypes()
        {
            // These four groups are the list types inside detVag, built with an initializer, so a
            // duplicate key throws during type initialization.
            _railRoadArrayListTypes = new Dictionary<string, Type>() {
                {"lacDetVag", typeof(CTeLacDetVag104VO)},
                {"contVag", typeof(CTeContVag104VO)},
                {"ratNF",typeof(CTeRatNF104VO)},
                {"ratNFe", typeof(CTeRatNFe104VO)}
            };
        }
        #endregion
    }
}
