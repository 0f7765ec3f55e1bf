/*
 * Holds the static lookup tables used to map CTe200 document data. Attribute maps turn dotted
 * source keys such as "ide.nCT" or "enderEmit.CEP" into uppercase target names. List-type maps
 * pair group names with the VO classes that hold repeated entries, code tables turn raw code
 * strings into labels, and a mask table pairs bare element names with a MaskTypeEnum format. A
 * static constructor fills all twelve tables once, each through its own Load method, and the
 * public static properties hand out those same dictionary instances to every caller. The tables
 * form separate families (global, WayWater, Original, road and rail), so one source key can appear
 * in more than one family. Nothing here reads XML; the class only stores mapping data.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using System;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
    /// <summary>
    /// Every member is static, so the whole process shares one set of tables, and creating an
    /// instance gives access to nothing beyond the static properties. No member takes a lock.
    /// Replacing a table through a setter while another thread reads it is therefore not
    /// coordinated in any way.
    /// </summary>
    public class CTe200Mapper
    {
        /// <summary>
        /// Keys are bare element names with no group prefix, unlike the attribute maps. A single
        /// entry such as "CNPJ" is not tied to "emit", "rem" or any other group. The default string
        /// comparer is case-sensitive, so only an exact-case name matches.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, MaskTypeEnum> _maskedFields;
        /// <summary>
        /// Holds the seven "peri.*" key/target pairs. The same pairs are also written into
        /// _globalAttributes, but the two are separate dictionary instances.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, string> _dangerousAttributes;
        /// <summary>
        /// Maps a group name to the VO Type that represents one repeated entry of that group. The
        /// keys are the prefixes that come before the dot in attribute keys; for example "ObsCont"
        /// pairs with "ObsCont.xCampo" and "ObsCont.xTexto". Two keys, "infDoc.infNF" and
        /// "infDoc.infNFe", are themselves dotted paths.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, Type> _globalArrayListTypes;
        /// <summary>
        /// The largest table, keyed "group.element". Several keys can share one target, so going
        /// from target back to key is not one-to-one. For example, "rem.CNPJ" and "rem.CPF" both
        /// yield "REM_CPFCNPJ".
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, string> _globalAttributes;
        /// <summary>
        /// Keyed by target name (the value side of _globalAttributes), not by source key. A raw
        /// value is labelled by first resolving its key to a target. For example, "ide.modal"
        /// resolves to "IDE_MODAL", and the table under that name maps "01" to its label.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, System.Collections.Hashtable> _globalCodeFields;
        /// <summary>
        /// Field name kept as spelled. It lists the repeated groups of the WayWater family,
        /// including both the "infDoc" parent and its two dotted children.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, Type> _wayWaterlArrayListTypes;
        /// <summary>
        /// Keys here have up to three dotted parts, such as "infDoc.infNF.serie". They extend the
        /// dotted group names found in _wayWaterlArrayListTypes.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, string> _wayWaterAttributes;
        /// <summary>
        /// Pairs the prior-document group names with their VO types. "idDocAnt" has no attribute
        /// keys of its own in this class; its fields appear under "idDocAntPap" and "idDocAntEle".
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, Type> _originalArrayListTypes;
        /// <summary>
        /// Many groups share the DOCORIG_ targets. For example, "infNF.nDoc", "infOutros.nDoc" and
        /// "idDocAntPap.nDoc" all yield "DOCORIG_NDOC", so the target alone does not say which
        /// group a value came from.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, string> _originalAttributes;
        /// <summary>
        /// Keys join a group prefix to a target name, as in "infOutros.DOCORIG_TPDOC". Five groups
        /// in _originalAttributes map their tpDoc to the same "DOCORIG_TPDOC", so the prefix is
        /// what lets each group have its own code list.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, System.Collections.Hashtable> _originalCodeFields;
        /// <summary>
        /// Holds only "veicNovos.*" keys. The "veicNovos" group's VO type is listed in
        /// _globalArrayListTypes rather than in a road-specific list-type table.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, string> _roadAttributes;
        /// <summary>
        /// Holds rail wagon keys ("detVag", "lacDetVag", "ratNF", "ratNFe"). The "detVag" group's
        /// VO type is listed in _globalArrayListTypes.
        /// </summary>
        private static System.Collections.Generic.IDictionary<string, string> _railRodAttributes;

        /// <summary>
        /// Like every property below, the getter returns the live dictionary rather than a copy, so
        /// an Add or Remove made by any caller is seen by all others. The setter replaces the table
        /// for the whole process and accepts null, after which the getter returns null.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
            set { _maskedFields = value; }
        }

        /// <summary>
        /// Its pairs duplicate the "peri.*" entries of GlobalAttributes, but editing one dictionary
        /// does not change the other.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, string> DangerousAttributes
        {
            get { return _dangerousAttributes; }
            set { _dangerousAttributes = value; }
        }

        /// <summary>
        /// Values are System.Type objects, not instances. A caller has to create the VO itself, for
        /// example through Activator.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, Type> GlobalArrayListTypes
        {
            get { return _globalArrayListTypes; }
            set { _globalArrayListTypes = value; }
        }

        /// <summary>
        /// Reading a missing key through the generic Dictionary indexer throws
        /// KeyNotFoundException, so a key that may be absent has to be looked up with TryGetValue
        /// or ContainsKey.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, string> GlobalAttributes
        {
            get { return _globalAttributes; }
            set { _globalAttributes = value; }
        }

        /// <summary>
        /// The inner tables are non-generic Hashtables: a read returns object and must be cast to
        /// string. A code that is not present returns null instead of throwing, unlike the outer
        /// Dictionary.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, System.Collections.Hashtable> GlobalCodeFields
        {
            get { return _globalCodeFields; }
            set { _globalCodeFields = value; }
        }

        public static System.Collections.Generic.IDictionary<string, Type> WayWaterlArrayListTypes
        {
            get { return _wayWaterlArrayListTypes; }
            set { _wayWaterlArrayListTypes = value; }
        }

        /// <summary>
        /// Keys such as "infDoc.infNF.serie" carry the full dotted path, so a lookup must build all
        /// of its segments.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, string> WayWaterAttributes
        {
            get { return _wayWaterAttributes; }
            set { _wayWaterAttributes = value; }
        }

        public static System.Collections.Generic.IDictionary<string, Type> OriginalArrayListTypes
        {
            get { return _originalArrayListTypes; }
            set { _originalArrayListTypes = value; }
        }

        /// <summary>
        /// Several distinct keys return the same DOCORIG_ target. Code that writes values by target
        /// therefore lets a later group overwrite an earlier one.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, string> OriginalAttributes
        {
            get { return _originalAttributes; }
            set { _originalAttributes = value; }
        }

        /// <summary>
        /// Lookups here need the group-prefixed key ("idDocAntPap.DOCORIG_TPDOC"). The bare
        /// "DOCORIG_TPDOC" key exists only in GlobalCodeFields, with a different code list.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, System.Collections.Hashtable> OriginalCodeFields
        {
            get { return _originalCodeFields; }
            set { _originalCodeFields = value; }
        }

        public static System.Collections.Generic.IDictionary<string, string> RoadAttributes
        {
            get { return _roadAttributes; }
            set { _roadAttributes = value; }
        }

        /// <summary>
        /// Property name kept as spelled; it exposes the rail wagon table filled by
        /// LoadRailRoadAttributes.
        /// </summary>
        public static System.Collections.Generic.IDictionary<string, string> RailRodAttributes
        {
            get { return _railRodAttributes; }
            set { _railRodAttributes = value; }
        }

        /// <summary>
        /// Runs once, before the first access to any static member. Each Load method writes only
        /// its own field and reads no other table, so the call order does not change the contents.
        /// If any Add throws on a duplicate key, type initialisation fails, and every later use of
        /// the class throws TypeInitializationException.
        /// </summary>
        static CTe200Mapper()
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
            LoadRailRoadAttributes();
        }
        private static void LoadMaskedFields()
        {
            // The collection initializer calls Add, so adding a duplicate key here throws during
            // type initialisation instead of overwriting. "dhEmi" and "dEmi" are both DateTime,
            // while "dProg", "dPrev" and "dVig" are Date-only.
            _maskedFields = new System.Collections.Generic.Dictionary<string, MaskTypeEnum>
            {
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

        private static void LoadDangerousAttributes()
        {
            // Indexer assignment is used here and in the other attribute loaders. Repeating a key
            // silently replaces the earlier target instead of throwing.
            _dangerousAttributes = new System.Collections.Generic.Dictionary<string, string>();
            _dangerousAttributes["peri.nONU"] = "INFCTENORM_PERI_NONU";
            _dangerousAttributes["peri.xNomeAE"] = "INFCTENORM_PERI_XNOMEAE";
            _dangerousAttributes["peri.xClaRisco"] = "INFCTENORM_PERI_XCLARISCO";
            _dangerousAttributes["peri.grEmb"] = "INFCTENORM_PERI_GREMB";
            _dangerousAttributes["peri.qTotProd"] = "INFCTENORM_PERI_QTOTPROD";
            _dangerousAttributes["peri.qVolTipo"] = "INFCTENORM_PERI_QVOLTIPO";
            _dangerousAttributes["peri.pontoFulgor"] = "INFCTENORM_PERI_PONTOFULGOR";
        }

        private static void LoadGlobalAttributes()
        {
            _globalAttributes = new System.Collections.Generic.Dictionary<string, string>();
            // The only target in this table that contains a dot (".0"). Code that splits targets
            // on dots must not treat it like the other names.
            _globalAttributes["infCteComp.chave"] = "INFCTECOMP_CHAVE.0";

            // Most "ide" targets are "IDE_" followed by the upper-cased element name; for example
            // "ide.tpServ" becomes "IDE_TPSERV". "IDE_MODAL", "IDE_TPCTE", "IDE_TPSERV" and
            // "IDE_FORPAG" also have code tables in LoadGlobalFields.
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
            // Targets do not always follow the key's name: "ide.xMunIni" becomes "IDE_ORIGEM" and
            // "ide.xMunFim" becomes "IDE_DESTINO". Target names must therefore come from this
            // table and cannot be rebuilt from the key by rule.
            _globalAttributes["ide.xMunIni"] = "IDE_ORIGEM";
            _globalAttributes["ide.UFIni"] = "IDE_UFINI";
            _globalAttributes["ide.cMunFim"] = "IDE_CMUNFIM";
            _globalAttributes["ide.xMunFim"] = "IDE_DESTINO";
            _globalAttributes["ide.UFFim"] = "IDE_UFFIM";
            _globalAttributes["ide.retira"] = "IDE_RETIRA";
            _globalAttributes["ide.xDetRetira"] = "IDE_XDETRETIRA";
            // Some keys under "ide." produce targets outside the IDE_ prefix: the two protocol
            // numbers go to PROTCTE_INFPROT_ names, and "ide.msgRePrint" goes to the unprefixed
            // "MSG_REPRINT".
            _globalAttributes["ide.nProt"] = "PROTCTE_INFPROT_NPROT";
            _globalAttributes["ide.nProtCold"] = "PROTCTE_INFPROT_NPROTCOLD";
            _globalAttributes["ide.msgRePrint"] = "MSG_REPRINT";
            _globalAttributes["ide.dhCont"] = "IDE_DHCONT";
            _globalAttributes["ide.xJust"] = "IDE_XJUST";

            // Two different groups feed the same target, and that target is also a key in
            // _globalCodeFields. For example, a raw "3" read from either "toma03.toma" or
            // "toma4.toma" reaches "IDE_TOMA_TOMA" and then the label stored under "3".
            _globalAttributes["toma03.toma"] = "IDE_TOMA_TOMA";
            _globalAttributes["toma4.toma"] = "IDE_TOMA_TOMA";
            // CNPJ and CPF of the same party share one combined target, so either identifier fills
            // the same slot.
            _globalAttributes["toma4.CNPJ"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.CPF"] = "IDE_TOMA4_CPFCNPJ";
            _globalAttributes["toma4.IE"] = "IDE_TOMA4_IE";
            _globalAttributes["toma4.xNome"] = "IDE_TOMA4_XNOME";
            _globalAttributes["toma4.xFant"] = "IDE_TOMA4_XFANT";
            _globalAttributes["toma4.fone"] = "IDE_TOMA4_FONE";
            _globalAttributes["toma4.email"] = "IDE_TOMA4_EMAIL";

            // The key group is "enderToma", but its targets carry the parent path
            // "IDE_TOMA4_ENDERTOMA_". The key names only the immediate element, while the target
            // encodes the full nesting.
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
            // The "endereco" and "enderecoLogradouro" keys also occur in enderEmit, enderReme,
            // enderExped, enderReceb, enderDest, tomador, locRetExped and locEntReceb. They do not
            // occur in locColeta, locEnt or enderFerro.
            _globalAttributes["enderToma.endereco"] = "IDE_TOMA4_ENDERTOMA_ENDERECO";
            _globalAttributes["enderToma.enderecoLogradouro"] = "IDE_TOMA4_ENDERTOMA_ENDERECO_LOGRADOURO";

            // Children of "compl" such as fluxo, pass, the delivery-date groups and ObsCont are
            // keyed by their own short group names, while their targets all start with "COMPL_".
            _globalAttributes["compl.xCaracAd"] = "COMPL_XCARACAD";
            _globalAttributes["compl.xCaracSer"] = "COMPL_XCARACSER";
            _globalAttributes["compl.xEmi"] = "COMPL_XEMI";
            _globalAttributes["compl.origCalc"] = "COMPL_ORIGCALC";
            _globalAttributes["compl.destCalc"] = "COMPL_DESTCALC";
            _globalAttributes["compl.xObs"] = "COMPL_XOBS";

            _globalAttributes["fluxo.xOrig"] = "COMPL_FLUXO_XORIG";
            _globalAttributes["fluxo.xDest"] = "COMPL_FLUXO_XDEST";
            _globalAttributes["fluxo.xRota"] = "COMPL_FLUXO_XROTA";

            // "pass" is one of the repeated groups in _globalArrayListTypes. Every entry of that
            // group resolves to this single target.
            _globalAttributes["pass.xPass"] = "COMPL_FLUXO_PASS_XPASS";

            // The three date groups (semData, comData, noPeriodo) each have a "tpPer" key mapped
            // to a distinct target. The group prefix is what keeps them apart, and the hour groups
            // below follow the same pattern with "tpHor".
            _globalAttributes["semData.tpPer"] = "COMPL_ENTREGA_SEMDATA_TPPER";

            _globalAttributes["comData.tpPer"] = "COMPL_ENTREGA_COMDATA_TPPER";
            // Also picked up by the "dProg" entry of _maskedFields, which names the Date format.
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

            // ObsCont and ObsFisco are repeated groups with VO types in _globalArrayListTypes, so
            // each entry's xCampo and xTexto share one pair of targets.
            _globalAttributes["ObsCont.xCampo"] = "COMPL_OBSCONT_XCAMPO";
            _globalAttributes["ObsCont.xTexto"] = "COMPL_OBSCONT_XTEXTO";

            _globalAttributes["ObsFisco.xCampo"] = "COMPL_OBSFISCO_XCAMPO";
            _globalAttributes["ObsFisco.xTexto"] = "COMPL_OBSFISCO_XTEXTO";

            // Unlike rem, exped, receb, dest and tomador, the "emit" group has only a CNPJ key and
            // no "_COLD" variant.
            _globalAttributes["emit.CNPJ"] = "EMIT_CNPJ";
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
            _globalAttributes["enderEmit.endereco"] = "EMIT_ENDEREMIT_ENDERECO";
            _globalAttributes["enderEmit.enderecoLogradouro"] = "EMIT_ENDEREMIT_LOGRADOURO";

            // The "_COLD" keys give separate CNPJ and CPF targets, while the plain keys share one
            // combined target. The same split appears for exped, receb, dest and tomador.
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

            // locColeta, like locEnt below, has separate CNPJ and CPF targets and no combined
            // CPFCNPJ target.
            _globalAttributes["locColeta.CNPJ"] = "REM_LOCCOLETA_CNPJ";
            _globalAttributes["locColeta.CPF"] = "REM_LOCCOLETA_CPF";
            _globalAttributes["locColeta.xLgr"] = "REM_LOCCOLETA_XLGR";
            _globalAttributes["locColeta.nro"] = "REM_LOCCOLETA_NRO";
            _globalAttributes["locColeta.xCpl"] = "REM_LOCCOLETA_XCPL";
            _globalAttributes["locColeta.xBairro"] = "REM_LOCCOLETA_XBAIRRO";
            _globalAttributes["locColeta.cMun"] = "REM_LOCCOLETA_CMUN";
            _globalAttributes["locColeta.xMun"] = "REM_LOCCOLETA_XMUN";
            _globalAttributes["locColeta.UF"] = "REM_LOCCOLETA_UF";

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

            // The totals sit under "vPrest", while each "Comp" entry is a repeated group
            // (CTeComp200VO) sharing the two VPREST_COMP_ targets.
            _globalAttributes["vPrest.vTPrest"] = "VPREST_VTPREST";
            _globalAttributes["vPrest.vRec"] = "VPREST_VREC";

            _globalAttributes["Comp.xNome"] = "VPREST_COMP_XNOME";
            _globalAttributes["Comp.vComp"] = "VPREST_COMP_VCOMP";

            // Every ICMS variant group maps its CST and codeCST onto the same two targets. One
            // code table, "IMP_ICMS_ICMS_CST", therefore labels all of them. For example,
            // "ICMS20.CST" with value "20" yields that table's label under "20".
            _globalAttributes["ICMS00.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS00.codeCST"] = "IMP_ICMS_ICMS_CODECST";
            _globalAttributes["ICMS00.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS00.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS00.vICMS"] = "IMP_ICMS_ICMS_VICMS";

            _globalAttributes["ICMS20.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS20.codeCST"] = "IMP_ICMS_ICMS_CODECST";
            _globalAttributes["ICMS20.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMS20.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS20.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS20.vICMS"] = "IMP_ICMS_ICMS_VICMS";

            _globalAttributes["ICMS45.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS45.codeCST"] = "IMP_ICMS_ICMS_CODECST";

            _globalAttributes["ICMS60.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS60.codeCST"] = "IMP_ICMS_ICMS_CODECST";
            // In ICMS60 the retained-tax keys reuse the shared base and rate targets: vBCSTRet
            // goes to "IMP_ICMS_ICMS_VBC" and pICMSSTRet to "IMP_ICMS_ICMS_PICMS". Only vICMSSTRet
            // gets a target of its own.
            _globalAttributes["ICMS60.vBCSTRet"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS60.vICMSSTRet"] = "IMP_ICMS_ICMS_VICMSSTRET";
            _globalAttributes["ICMS60.pICMSSTRet"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS60.vCred"] = "IMP_ICMS_ICMS_VCRED";

            _globalAttributes["ICMS90.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMS90.codeCST"] = "IMP_ICMS_ICMS_CODECST";
            _globalAttributes["ICMS90.pRedBC"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMS90.vBC"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMS90.pICMS"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMS90.vICMS"] = "IMP_ICMS_ICMS_VICMS";
            _globalAttributes["ICMS90.vCred"] = "IMP_ICMS_ICMS_VCRED";
            
            _globalAttributes["ICMSOutraUF.CST"] = "IMP_ICMS_ICMS_CST";
            _globalAttributes["ICMSOutraUF.codeCST"] = "IMP_ICMS_ICMS_CODECST";
            // The "OutraUF"-suffixed element names are mapped onto the same unsuffixed targets as
            // the other variants, so they land in the same fields.
            _globalAttributes["ICMSOutraUF.pRedBCOutraUF"] = "IMP_ICMS_ICMS_PREDBC";
            _globalAttributes["ICMSOutraUF.vBCOutraUF"] = "IMP_ICMS_ICMS_VBC";
            _globalAttributes["ICMSOutraUF.pICMSOutraUF"] = "IMP_ICMS_ICMS_PICMS";
            _globalAttributes["ICMSOutraUF.vICMSOutraUF"] = "IMP_ICMS_ICMS_VICMS";

            // The code table for this target holds only "1". Any other raw value has no entry, and
            // the Hashtable lookup returns null.
            _globalAttributes["ICMSSN.indSN"] = "IMP_ICMS_ICMS_INDSN";

            _globalAttributes["imp.infAdFisco"] = "IMP_INFADFISCO";
            _globalAttributes["imp.vTotTrib"] = "IMP_VTOTTRIB";

            _globalAttributes["infCarga.vCarga"] = "INFCTENORM_INFCARGA_VCARGA";
            _globalAttributes["infCarga.proPred"] = "INFCTENORM_INFCARGA_PROPRED";
            _globalAttributes["infCarga.xOutCat"] = "INFCTENORM_INFCARGA_XOUTCAT";

            // "infQ" is a repeated group (CTeInfQ200VO). The cUnid code table uses two-digit keys
            // "00" to "05", so a raw "1" would not match "01".
            _globalAttributes["infQ.cUnid"] = "INFCTENORM_INFCARGA_INFQ_CUNID";
            _globalAttributes["infQ.tpMed"] = "INFCTENORM_INFCARGA_INFQ_TPMED";
            _globalAttributes["infQ.qCarga"] = "INFCTENORM_INFCARGA_INFQ_QCARGA";

            // "seg" is a repeated group. The respSeg target has a code table with keys "0" to "5".
            _globalAttributes["seg.respSeg"] = "INFCTENORM_SEG_RESPSEG";
            _globalAttributes["seg.xSeg"] = "INFCTENORM_SEG_XSEG";
            _globalAttributes["seg.nApol"] = "INFCTENORM_SEG_NAPOL";
            _globalAttributes["seg.nAver"] = "INFCTENORM_SEG_NAVER";
            _globalAttributes["seg.vCarga"] = "INFCTENORM_SEG_VCARGA";

            _globalAttributes["rodo.RNTRC"] = "INFCTENORM_INFMODAL_RODO_RNTRC";
            // Also matched by the bare "dPrev" entry in _maskedFields (Date). "rodo.lota" has a
            // two-entry code table, "0" and "1".
            _globalAttributes["rodo.dPrev"] = "INFCTENORM_INFMODAL_RODO_DPREV";
            _globalAttributes["rodo.lota"] = "INFCTENORM_INFMODAL_RODO_LOTA";
            _globalAttributes["rodo.CIOT"] = "INFCTENORM_INFMODAL_RODO_CIOT";

            _globalAttributes["occ.serie"] = "INFCTENORM_INFMODAL_RODO_OCC_SERIE"; ;
            _globalAttributes["occ.nOcc"] = "INFCTENORM_INFMODAL_RODO_OCC_NOCC";
            // The bare name "dEmi" also appears in _maskedFields with the DateTime format, the
            // same as "dhEmi".
            _globalAttributes["occ.dEmi"] = "INFCTENORM_INFMODAL_RODO_OCC_DEMI";
            _globalAttributes["emiOcc.CNPJ"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CNPJ";
            _globalAttributes["emiOcc.cInt"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_CINT";
            _globalAttributes["emiOcc.IE"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_IE";
            _globalAttributes["emiOcc.UF"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_UF";
            _globalAttributes["emiOcc.fone"] = "INFCTENORM_INFMODAL_RODO_OCC_EMIOCC_FONE";

            _globalAttributes["valePed.CNPJForn"] = "INFCTENORM_INFMODAL_RODO_VALEPED_CNPJFORN";
            _globalAttributes["valePed.nCompra"] = "INFCTENORM_INFMODAL_RODO_VALEPED_NCOMPRA";
            _globalAttributes["valePed.CNPJPg"] = "INFCTENORM_INFMODAL_RODO_VALEPED_CNPJPG";
            _globalAttributes["valePed.vValePed"] = "INFCTENORM_INFMODAL_RODO_VALEPED_VVALEPED";

            // "veic" is a repeated group. Its tpProp, tpVeic, tpRod and tpCar targets each have a
            // code table in LoadGlobalFields, and tpRod and tpCar use two-digit keys starting at
            // "00".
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

            // The owner's CPF and CNPJ share one combined target, as for the parties above.
            _globalAttributes["prop.CPF"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_CPFCNPJ";
            _globalAttributes["prop.CNPJ"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_CPFCNPJ";
            _globalAttributes["prop.RNTRC"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_RNTRC";
            _globalAttributes["prop.xNome"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_XNOME";
            _globalAttributes["prop.IE"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_IE";
            _globalAttributes["prop.UF"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_UF";
            _globalAttributes["prop.tpProp"] = "INFCTENORM_INFMODAL_RODO_VEIC_PROP_TPPROP";

            _globalAttributes["moto.xNome"] = "INFCTENORM_INFMODAL_RODO_MOTO_XNOME";
            _globalAttributes["moto.CPF"] = "INFCTENORM_INFMODAL_RODO_MOTO_CPF";

            _globalAttributes["aereo.nMinu"] = "INFCTENORM_INFMODAL_AEREO_NMINU";
            _globalAttributes["aereo.nOCA"] = "INFCTENORM_INFMODAL_AEREO_NOCA";
            // The key element "dPrevAereo" maps to a target ending in "_DPREV", so the key name
            // and the target suffix differ.
            _globalAttributes["aereo.dPrevAereo"] = "INFCTENORM_INFMODAL_AEREO_DPREV";
            _globalAttributes["aereo.xLAgEmi"] = "INFCTENORM_INFMODAL_AEREO_XLAGEMI";
            _globalAttributes["aereo.IdT"] = "INFCTENORM_INFMODAL_AEREO_IDT";
            // The tarifa.CL code table uses single-letter keys ("M", "G", "E"). The
            // natCarga.cInfManu table uses "1" to "9" plus "99".
            _globalAttributes["tarifa.CL"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CL";
            _globalAttributes["tarifa.cTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_CTAR";
            _globalAttributes["tarifa.vTar"] = "INFCTENORM_INFMODAL_AEREO_TARIFA_VTAR";
            _globalAttributes["natCarga.xDime"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_XDIME";
            _globalAttributes["natCarga.cInfManu"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU";
            _globalAttributes["natCarga.cIMP"] = "INFCTENORM_INFMODAL_AEREO_NATCARGA_CIMP";

            _globalAttributes["aquav.vPrest"] = "INFCTENORM_INFMODAL_AQUAV_VPREST";
            _globalAttributes["aquav.vAFRMM"] = "INFCTENORM_INFMODAL_AQUAV_VAFRMM";
            _globalAttributes["aquav.nBooking"] = "INFCTENORM_INFMODAL_AQUAV_NBOOKING";
            _globalAttributes["aquav.nCtrl"] = "INFCTENORM_INFMODAL_AQUAV_NCTRL";
            _globalAttributes["aquav.xNavio"] = "INFCTENORM_INFMODAL_AQUAV_XNAVIO";
            // "balsa" is a repeated group (CTeBalsa200VO) placed among the aquav keys, with its
            // own group prefix.
            _globalAttributes["balsa.xBalsa"] = "INFCTENORM_INFMODAL_AQUAV_BALSA_XBALSA";
            _globalAttributes["aquav.nViag"] = "INFCTENORM_INFMODAL_AQUAV_NVIAG";
            // Both "direc" (letter keys) and "tpNav" ("0"/"1") have code tables.
            _globalAttributes["aquav.direc"] = "INFCTENORM_INFMODAL_AQUAV_DIREC";
            _globalAttributes["aquav.prtEmb"] = "INFCTENORM_INFMODAL_AQUAV_PRTEMB";
            _globalAttributes["aquav.prtTrans"] = "INFCTENORM_INFMODAL_AQUAV_PRTTRANS";
            _globalAttributes["aquav.prtDest"] = "INFCTENORM_INFMODAL_AQUAV_PRTDEST";
            _globalAttributes["aquav.tpNav"] = "INFCTENORM_INFMODAL_AQUAV_TPNAV";
            _globalAttributes["aquav.irin"] = "INFCTENORM_INFMODAL_AQUAV_IRIN";          

            // The tpTraf code table holds "0", "1", "2" and "5", so "3" or "4" return null.
            // trafMut and ferroEnv are repeated groups, and wagon details live in
            // _railRodAttributes.
            _globalAttributes["ferrov.tpTraf"] = "INFCTENORM_INFMODAL_FERROV_TPTRAF";
            _globalAttributes["ferrov.fluxo"] = "INFCTENORM_INFMODAL_FERROV_FLUXO";
            _globalAttributes["ferrov.idTrem"] = "INFCTENORM_INFMODAL_FERROV_IDTREM";
            _globalAttributes["ferrov.vFrete"] = "INFCTENORM_INFMODAL_FERROV_VFRETE";

            _globalAttributes["trafMut.respFat"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_RESPFAT";
            _globalAttributes["trafMut.ferrEmi"] = "INFCTENORM_INFMODAL_FERROV_TRAFMUT_FERREMI";

            _globalAttributes["ferroEnv.CNPJ"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_CNPJ";
            _globalAttributes["ferroEnv.cInt"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_CINT";
            _globalAttributes["ferroEnv.IE"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_IE";
            _globalAttributes["ferroEnv.xNome"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_XNOME";

            // As with enderToma, the key group is short while the target carries the full path
            // down to FERROENV_ENDERFERRO.
            _globalAttributes["enderFerro.xLgr"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_XLGR";
            _globalAttributes["enderFerro.nro"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_NRO";
            _globalAttributes["enderFerro.xCpl"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_XCPL";
            _globalAttributes["enderFerro.xBairro"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_XBAIRRO";
            _globalAttributes["enderFerro.cMun"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_CMUN";
            _globalAttributes["enderFerro.xMun"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_XMUN";
            _globalAttributes["enderFerro.CEP"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_CEP";
            _globalAttributes["enderFerro.UF"] = "INFCTENORM_INFMODAL_FERROV_FERROENV_ENDERFERRO_UF";

            _globalAttributes["duto.vTar"] = "INFCTENORM_INFMODAL_DUTO_VTAR";
            // The same element names as noPeriodo's dIni/dFim, but the "duto" prefix gives
            // different targets.
            _globalAttributes["duto.dIni"] = "INFCTENORM_INFMODAL_DUTO_DINI";
            _globalAttributes["duto.dFim"] = "INFCTENORM_INFMODAL_DUTO_DFIM";

            _globalAttributes["fat.nFat"] = "INFCTENORM_COBR_FAT_NFAT"; ;
            _globalAttributes["fat.vOrig"] = "INFCTENORM_COBR_FAT_VORIG"; ;
            _globalAttributes["fat.vDesc"] = "INFCTENORM_COBR_FAT_VDESC";
            _globalAttributes["fat.vLiq"] = "INFCTENORM_COBR_FAT_VLIQ";

            // "dup" is a repeated group (CTeDup200VO), so every duplicate's fields resolve to
            // these same three targets.
            _globalAttributes["dup.nDup"] = "INFCTENORM_COBR_DUP_NDUP";
            _globalAttributes["dup.dVenc"] = "INFCTENORM_COBR_DUP_DVENC";
            _globalAttributes["dup.vDup"] = "INFCTENORM_COBR_DUP_VDUP";

            _globalAttributes["infCteSub.chCte"] = "INFCTESUB_CHCTE";

            _globalAttributes["tomaICMS.refNFe"] = "INFCTESUB_TOMAICMS_REFNFE";
            _globalAttributes["tomaICMS.refCte"] = "INFCTESUB_TOMAICMS_REFCTE";

            // refNF has separate CNPJ and CPF targets, not a combined one.
            _globalAttributes["refNF.CNPJ"] = "INFCTESUB_TOMAICMS_REFNF_CNPJ";
            _globalAttributes["refNF.CPF"] = "INFCTESUB_TOMAICMS_REFNF_CPF";
            _globalAttributes["refNF.mod"] = "INFCTESUB_TOMAICMS_REFNF_MOD";
            _globalAttributes["refNF.serie"] = "INFCTESUB_TOMAICMS_REFNF_SERIE";
            _globalAttributes["refNF.subserie"] = "INFCTESUB_TOMAICMS_REFNF_SUBSERIE";
            _globalAttributes["refNF.nro"] = "INFCTESUB_TOMAICMS_REFNF_NRO";
            _globalAttributes["refNF.valor"] = "INFCTESUB_TOMAICMS_REFNF_VALOR";
            _globalAttributes["refNF.dEmi"] = "INFCTESUB_TOMAICMS_REFNF_DEMI";

            _globalAttributes["multimodal.COTM"] = "INFCTENORM_INFMODAL_MULTIMODAL_COTM";
            _globalAttributes["multimodal.indNegociavel"] = "INFCTENORM_INFMODAL_MULTIMODAL_INDNEGOCIAVEL";

            // The same seven pairs written by LoadDangerousAttributes. "peri" is also a repeated
            // group with VO type CTePeri200VO.
            _globalAttributes["peri.nONU"] = "INFCTENORM_PERI_NONU";
            _globalAttributes["peri.xNomeAE"] = "INFCTENORM_PERI_XNOMEAE";
            _globalAttributes["peri.xClaRisco"] = "INFCTENORM_PERI_XCLARISCO";
            _globalAttributes["peri.grEmb"] = "INFCTENORM_PERI_GREMB";
            _globalAttributes["peri.qTotProd"] = "INFCTENORM_PERI_QTOTPROD";
            _globalAttributes["peri.qVolTipo"] = "INFCTENORM_PERI_QVOLTIPO";
            _globalAttributes["peri.pontoFulgor"] = "INFCTENORM_PERI_PONTOFULGOR";

            _globalAttributes["infCteAnu.chCte"] = "INFCTEANU_CHCTE";
            _globalAttributes["infCteAnu.dEmi"] = "INFCTEANU_DEMI";

            // tomador has no separate address group; its address elements are keyed directly under
            // "tomador", while the targets use "TOMADOR_ENDERTOMA_". The CNPJ/CPF split follows
            // the same "_COLD" pattern as rem.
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


            // locRetExped and locEntReceb also keep their address elements directly in the group
            // and add a "titulo" key. Their plain CNPJ and CPF share one target, and there is no
            // "_COLD" pair.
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

        private static void LoadGlobalArrayListTypes()
        {
            // Built with Add, so adding a duplicate group name throws at type initialisation.
            // Groups such as veicNovos and detVag have their VO type here even though their
            // attributes live in the road and rail tables.
            _globalArrayListTypes = new System.Collections.Generic.Dictionary<string, Type>
            {
                { "ObsCont", typeof(CTeObsCont200VO) },
                { "ObsFisco", typeof(CTeObsFisco200VO) },
                { "Comp", typeof(CTeComp200VO) },
                { "seg", typeof(CTeSeg200VO) },
                { "peri", typeof(CTePeri200VO) },
                { "veicNovos", typeof(CTeVeicNovos200VO) },
                { "infQ", typeof(CTeInfQ200VO) },
                { "occ", typeof(CTeOcc200VO) },
                { "valePed", typeof(CTeValePed200VO) },
                { "veic", typeof(CTeVeic200VO) },
                { "lacRodo", typeof(CTeLacRodo200VO) },
                { "moto", typeof(CTeMoto200VO) },
                { "dup", typeof(CTeDup200VO) },
                { "pass", typeof(CTePass200VO) },
                { "balsa", typeof(CTeBalsa200VO) },
                { "detVag", typeof(CTeDetVag200VO) },
                { "ferroEnv", typeof(CTeFerroEnv200VO) },
                { "trafMut", typeof(CTeTrafMut200VO) },
                { "infDoc.infNF", typeof(CTeInfDocInfNF200VO) },
                { "infDoc.infNFe", typeof(CTeInfDocInfNFe200VO) } 
            };
        }

        private static void LoadGlobalFields()
        {
            // Each inner Hashtable is built with Add, so a repeated code throws. The local
            // variable is reassigned to a new Hashtable before each table, so no two targets share
            // an inner instance.
            _globalCodeFields = new System.Collections.Generic.Dictionary<string, System.Collections.Hashtable>();

            // Codes are compared as strings, and this table uses two-digit keys: "01" matches, but
            // "1" does not.
            System.Collections.Hashtable hashTable = new System.Collections.Hashtable();
            hashTable.Add("01", "Rodoviário");
            hashTable.Add("02", "Aéreo");
            hashTable.Add("03", "Aquaviário");
            hashTable.Add("04", "Ferroviário");
            hashTable.Add("05", "Dutoviário");
            hashTable.Add("06", "Multimodal");
            _globalCodeFields.Add("IDE_MODAL", hashTable);

            // IDE_TPCTE and IDE_TPSERV both use single-digit keys starting at "0".
            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Normal");
            hashTable.Add("1", "Complemento");
            hashTable.Add("2", "Anulador");
            hashTable.Add("3", "Substituição");
            _globalCodeFields.Add("IDE_TPCTE", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Normal");
            hashTable.Add("1", "Subcontratação");
            hashTable.Add("2", "Redespacho");
            hashTable.Add("3", "Redespacho intermediário");
            hashTable.Add("4", "Serviço Vinculado a Multimodal");
            _globalCodeFields.Add("IDE_TPSERV", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Remetente");
            hashTable.Add("1", "Expedidor");
            hashTable.Add("2", "Recebedor");
            hashTable.Add("3", "Destinatário");
            hashTable.Add("4", "Outros");
            _globalCodeFields.Add("IDE_TOMA_TOMA", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Pago");
            hashTable.Add("1", "A Pagar");
            hashTable.Add("2", "Outros");
            _globalCodeFields.Add("IDE_FORPAG", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Não");
            hashTable.Add("1", "Sim");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_LOTA", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Remetente");
            hashTable.Add("1", "Expedidor");
            hashTable.Add("2", "Recebedor");
            hashTable.Add("3", "Destinatário");
            hashTable.Add("4", "Emitente");
            hashTable.Add("5", "Tomador");
            _globalCodeFields.Add("INFCTENORM_SEG_RESPSEG", hashTable);

            // Keys are two-digit strings and only the listed codes have labels; any other CST
            // string returns null.
            hashTable = new System.Collections.Hashtable();
            hashTable.Add("00", "Tributação normal ICMS");
            hashTable.Add("20", "Tributação com BC reduzida do ICMS");
            hashTable.Add("40", "ICMS isenção");
            hashTable.Add("41", "ICMS não tributada");
            hashTable.Add("51", "ICMS diferido");
            hashTable.Add("60", "ICMS cobrado anteriormente por substituição tributária");
            hashTable.Add("90", "ICMS outros");
            _globalCodeFields.Add("IMP_ICMS_ICMS_CST", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("1", "Simples Nacional");
            _globalCodeFields.Add("IMP_ICMS_ICMS_INDSN", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("00", "M3");
            hashTable.Add("01", "KG");
            hashTable.Add("02", "TON");
            hashTable.Add("03", "UN");
            hashTable.Add("04", "LITRO");
            hashTable.Add("05", "MMBTU");
            _globalCodeFields.Add("INFCTENORM_INFCARGA_INFQ_CUNID", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("P", "Próprio");
            hashTable.Add("T", "Terceiro");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPPROP", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Tração");
            hashTable.Add("1", "Reboque");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPVEIC", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("00", "não aplicável");
            hashTable.Add("01", "Truck");
            hashTable.Add("02", "Toco");
            hashTable.Add("03", "Cavalo Mecânico");
            hashTable.Add("04", "VAN");
            hashTable.Add("05", "Utilitário");
            hashTable.Add("06", "Outros");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPROD", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("00", "não aplicável");
            hashTable.Add("01", "Aberta");
            hashTable.Add("02", "Fechada/Baú");
            hashTable.Add("03", "Granelera");
            hashTable.Add("04", "Porta Container");
            hashTable.Add("05", "Sider");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_RODO_VEIC_TPCAR", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("M", "Tarifa Mínima");
            hashTable.Add("G", "Tarifa Geral");
            hashTable.Add("E", "Tarifa Específica");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_TARIFA_CL", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("1", "Certificado do expedidor para embarque de animal vivo");
            hashTable.Add("2", "Artigo perigoso conforme Declaração do Expedidor anexa");
            hashTable.Add("3", "Somente em aeronave cargueira");
            hashTable.Add("4", "Artigo perigoso - declaração do expedidor não requerida");
            hashTable.Add("5", "Artigo perigoso em quantidade isenta");
            hashTable.Add("6", "Gelo seco para refrigeração");
            hashTable.Add("7", "Não restrito");
            hashTable.Add("8", "Artigo perigoso em carga consolidada");
            hashTable.Add("9", "Autorização da autoridade governamental anexa");
            hashTable.Add("99", "outro");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AEREO_NATCARGA_CINFMANU", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Interior");
            hashTable.Add("1", "Cabotagem");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_TPNAV", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("N", "Norte");
            hashTable.Add("L", "Leste");
            hashTable.Add("S", "Sul");
            hashTable.Add("O", "Oeste");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_AQUAV_DIREC", hashTable);

            hashTable = new System.Collections.Hashtable();
            hashTable.Add("0", "Próprio");
            hashTable.Add("1", "Mútuo");
            hashTable.Add("2", "Rodoferroviário");
            hashTable.Add("5", "Rodoviário");
            _globalCodeFields.Add("INFCTENORM_INFMODAL_FERROV_TPTRAF", hashTable);

            // Written with the indexer rather than Add, so this bare "DOCORIG_TPDOC" entry would
            // replace an existing one without throwing. The group-prefixed tpDoc tables live in
            // _originalCodeFields.
            hashTable = new System.Collections.Hashtable();
            hashTable.Add("00", "Declaração");
            hashTable.Add("99", "Outros");
            _globalCodeFields["DOCORIG_TPDOC"] = hashTable;
        }

        private static void LoadWayWaterAttributes()
        {
            // Only these six keys. The container and its document references are resolved with the
            // three-part paths that match the dotted group names in _wayWaterlArrayListTypes.
            _wayWaterAttributes = new System.Collections.Generic.Dictionary<string, string>();
            _wayWaterAttributes["detCont.nCont"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_NCONT";
            _wayWaterAttributes["infDoc.infNF.serie"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_SERIE";
            _wayWaterAttributes["infDoc.infNF.nDoc"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_NDOC";
            _wayWaterAttributes["infDoc.infNF.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNF_UNIDRAT";
            _wayWaterAttributes["infDoc.infNFe.chave"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_CHAVE";
            _wayWaterAttributes["infDoc.infNFe.unidRat"] = "INFCTENORM_INFMODAL_AQUAV_DETCONT_INFDOC_INFNFE_UNIDRAT";
            
        }

        private static void LoadWayWaterArrayListTypes()
        {
            // Both "infDoc" and its two dotted children are listed, so a lookup succeeds whether
            // it uses the parent name or the full child path.
            _wayWaterlArrayListTypes = new System.Collections.Generic.Dictionary<string, Type>
            {
                {"lacre", typeof(CTeLacre200VO) },
                {"infDoc", typeof(CTeInfDoc200VO) },
                {"infDoc.infNF", typeof(CTeInfDocInfNF200VO) },
                {"infDoc.infNFe", typeof(CTeInfDocInfNFe200VO) }
            };
        }

        private static void LoadOriginalAttributes()
        {
            // Several source groups write to the same DOCORIG_ targets. For example, infNF,
            // infOutros and idDocAntPap all send their nDoc to "DOCORIG_NDOC", and locRet,
            // emiDocAnt and infNF all map an identifier to "DOCORIG_CPFCNPJ".
            _originalAttributes = new System.Collections.Generic.Dictionary<string, string>();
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
            // tpDoc from infNF, infNFe, infOutros, idDocAntPap and idDocAntEle all reaches
            // "DOCORIG_TPDOC". Only the group-prefixed keys in _originalCodeFields give them
            // separate code lists.
            _originalAttributes["infNF.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["infNF.cnpj"] = "DOCORIG_CPFCNPJ";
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

            // infNFe targets use the "DOCORIGELE_" prefix, except tpDoc, which shares the plain
            // "DOCORIG_TPDOC" target.
            _originalAttributes["infNFe.nDoc"] = "DOCORIGELE_NDOC";
            _originalAttributes["infNFe.serie"] = "DOCORIGELE_SERIE";
            _originalAttributes["infNFe.chave"] = "DOCORIGELE_CHAVE";
            _originalAttributes["infNFe.PIN"] = "DOCORIGELE_PIN";
            _originalAttributes["infNFe.tpDoc"] = "DOCORIG_TPDOC";

            _originalAttributes["infOutros.tpDoc"] = "DOCORIG_TPDOC";
            _originalAttributes["infOutros.descOutros"] = "DOCORIG_DESCOUTROS";
            _originalAttributes["infOutros.nDoc"] = "DOCORIG_NDOC";
            _originalAttributes["infOutros.dEmi"] = "DOCORIG_DEMI";
            _originalAttributes["infOutros.vDocFisc"] = "DOCORIG_VDOCFISC";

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

            // idDocAntEle shares "DOCORIGELE_CHAVE" with "infNFe.chave".
            _originalAttributes["idDocAntEle.chave"] = "DOCORIGELE_CHAVE";
            _originalAttributes["idDocAntEle.tpDoc"] = "DOCORIG_TPDOC";
        }

        private static void LoadOriginalArrayListTypes()
        {
            // Built with Add, so a duplicate group name throws. "idDocAnt" is the parent group and
            // the other two are its paper and electronic children.
            _originalArrayListTypes = new System.Collections.Generic.Dictionary<string, Type>
            {
                { "idDocAnt", typeof(CTeIdDocAnt200VO) },
                { "idDocAntPap", typeof(CTeIdDocAntPap200VO) },
                { "idDocAntEle", typeof(CTeIdDocAntEle200VO) }
            };
        }

        private static void LoadOriginalFields()
        {
            // Lookup key = source group + "." + target. For example, "idDocAntPap.tpDoc" with raw
            // "07" resolves to "DOCORIG_TPDOC", then to the table under
            // "idDocAntPap.DOCORIG_TPDOC", and then to the label stored under "07".
            _originalCodeFields = new System.Collections.Generic.Dictionary<string, System.Collections.Hashtable>();

            System.Collections.Hashtable hashTable = new System.Collections.Hashtable();
            hashTable.Add("00", "CTRC");
            hashTable.Add("01", "CTAC");
            hashTable.Add("02", "ACT");
            hashTable.Add("03", "NF mod 7");
            hashTable.Add("04", "NF mod 27");
            hashTable.Add("05", "CAN");
            hashTable.Add("06", "CTMC");
            hashTable.Add("07", "ATRE");
            hashTable.Add("08", "DTA");
            hashTable.Add("09", "CAI");
            hashTable.Add("10", "CPI");
            hashTable.Add("11", "CA");
            hashTable.Add("12", "TIF");
            hashTable.Add("99", "Outros");
            // Indexer assignment, so repeating this outer key would replace the table; each inner
            // table still uses Add and throws on a duplicate code.
            _originalCodeFields["idDocAntPap.DOCORIG_TPDOC"] = hashTable;

            // Keys "00", "10" and "99" only; these infOutros codes differ from the global
            // "DOCORIG_TPDOC" table, which lacks "10".
            hashTable = new System.Collections.Hashtable();
            hashTable.Add("00", "Declaração");
            hashTable.Add("10", "Dutoviário");
            hashTable.Add("99", "Outros");
            _originalCodeFields["infOutros.DOCORIG_TPDOC"] = hashTable;

            // Pairs with "infNF.mod", which yields "DOCORIG_MOD". Only "01" and "04" have labels.
            hashTable = new System.Collections.Hashtable();
            hashTable.Add("01", "NF Modelo 01/1A e Avulsa");
            hashTable.Add("04", "NF de Produtor");
            _originalCodeFields["infNF.DOCORIG_MOD"] = hashTable;
        }

        private static void LoadRoadAttributes()
        {
            // The keys use the "veicNovos" group, whose VO type is CTeVeicNovos200VO in
            // _globalArrayListTypes.
            _roadAttributes = new System.Collections.Generic.Dictionary<string, string>();

            _roadAttributes["veicNovos.chassi"] = "INFCTENORM_VEICNOVOS_CHASSI";
            _roadAttributes["veicNovos.cCor"] = "INFCTENORM_VEICNOVOS_CCOR";
            _roadAttributes["veicNovos.xCor"] = "INFCTENORM_VEICNOVOS_XCOR";
            _roadAttributes["veicNovos.cMod"] = "INFCTENORM_VEICNOVOS_CMOD";
            _roadAttributes["veicNovos.vUnit"] = "INFCTENORM_VEICNOVOS_VUNIT";
            _roadAttributes["veicNovos.vFrete"] = "INFCTENORM_VEICNOVOS_VFRETE";
        }

        private static void LoadRailRoadAttributes()
        {
            // "detVag" is a repeated group listed in _globalArrayListTypes. The lacDetVag, ratNF
            // and ratNFe keys use their own short group names, while their targets nest under
            // "INFCTENORM_INFMODAL_FERROV_DETVAG_".
            _railRodAttributes = new System.Collections.Generic.Dictionary<string, string>();
            _railRodAttributes["detVag.nVag"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_NVAG";
            _railRodAttributes["detVag.cap"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_CAP";
            _railRodAttributes["detVag.tpVag"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_TPVAG";
            _railRodAttributes["detVag.pesoR"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_PESOR";
            _railRodAttributes["detVag.pesoBC"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_PESOBC";
            _railRodAttributes["lacDetVag.nLacre"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_LACDETVAG_NLACRE";
            // ratNF and ratNFe both have a pesoRat key, and the group prefix sends each to its own
            // RATNF_ or RATNFE_ target.
            _railRodAttributes["ratNF.serie"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNF_SERIE";
            _railRodAttributes["ratNF.nDoc"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNF_NDOC";
            _railRodAttributes["ratNF.pesoRat"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNF_PESORAT";
            _railRodAttributes["ratNFe.chave"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNFE_CHAVE";
            _railRodAttributes["ratNFe.pesoRat"] = "INFCTENORM_INFMODAL_FERROV_DETVAG_RATVAG_RATNFE_PESORAT";
        }
    }
}
