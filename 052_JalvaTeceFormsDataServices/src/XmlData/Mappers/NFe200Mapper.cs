/*
 * Builds the static lookup tables that turn dotted source paths such as "emit.CNPJ" or
 * "ICMS00.vBC" into upper-case target field names, and that mark which elements repeat, which
 * values get a mask and which codes have display text. The static constructor fills all six tables
 * once, before any member is first used. The public static properties then return the same
 * dictionary instances to every caller. The global tables cover document-level groups and the item
 * tables cover per-item groups. Repeating groups are listed by bare element name with a Type, the
 * code table is keyed by a target name from the global attribute table, and the mask table is
 * keyed by a bare field name.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using JalvaTec.eForms.DataServices.XmlData.Exceptions;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

#endregion

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
    /// <summary>
    /// Holds no instance state: every field, property and method is static, so an instance created
    /// with new has nothing of its own, and all readers share one set of tables for the whole
    /// application domain.
    /// </summary>
    public class NFe200Mapper
    {

        #region Static Field Declarations

        /// <summary>
        /// Bare field name to mask kind, for example "CNPJ" to MaskTypeEnum.CNPJ. Its keys carry no
        /// "group." prefix, unlike the attribute tables, so they match the part after the dot of a
        /// path such as "dest.CNPJ" or "enderEmit.CEP".
        /// </summary>
        private static IDictionary<string, MaskTypeEnum> _maskedFields;
        /// <summary>
        /// Per-item repeating element name (no dot) to the Type paired with it. The names equal the
        /// prefixes of some item attribute keys, e.g. "DI" and "DI.nDI".
        /// </summary>
        private static IDictionary<string, Type> _itemManagerArrayListTypes;
        /// <summary>
        /// Per-item source path "group.field" to target name. Several source paths may share one
        /// target, so values are not unique even though keys are.
        /// </summary>
        private static IDictionary<string, string> _itemManagerAttributes;
        /// <summary>
        /// Document-level repeating element name to its paired Type, mirroring the item version;
        /// for example "dup" pairs with NFeDuplicata200VO and prefixes the "dup.*" attribute keys.
        /// </summary>
        private static IDictionary<string, Type> _globalManagerArrayListTypes;
        /// <summary>
        /// Document-level source path "group.field" to target name, the global counterpart of the
        /// item attribute table.
        /// </summary>
        private static IDictionary<string, string> _globalManagerAttributes;
        /// <summary>
        /// Target name to a table of raw code to display text. The key is a target name, not a
        /// source path: "TRANSP_MODFRETE" is what "transp.modFrete" maps to in the global attribute
        /// table.
        /// </summary>
        private static IDictionary<string, Hashtable> _codeFields;

        #endregion

        #region Static Constructors

        /// <summary>
        /// Runs once, automatically, before the first access to any static member. Each loader
        /// assigns a new dictionary to its own field and reads no other table, so the order of the
        /// six calls does not change the result. If a loader throws, for instance on a duplicate
        /// key passed to Add in a collection initializer, the runtime rethrows it as
        /// TypeInitializationException, and every later use of the class throws again for the life
        /// of the application domain.
        /// </summary>
        static NFe200Mapper()
        {
            LoadMaskedFields();
            LoadTypes();
            LoadAttributes();
            LoadGlobalTypes();
            LoadGlobalAttributes();
            // LoadCodeFields uses the literal "TRANSP_MODFRETE" rather than reading the global
            // attribute table. Renaming that target in LoadGlobalAttributes alone would leave the
            // code table keyed by the old name, and the two would no longer line up.
            LoadCodeFields();
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Returns the live shared dictionary, not a copy, so entries a caller adds or removes are
        /// seen by all other callers. Lookups use the default ordinal, case-sensitive comparer, so
        /// "cnpj" does not match "CNPJ".
        /// </summary>
        public static IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
            // Replaces the table for the whole application domain. No null check is made, so
            // assigning null makes later reads return null. The static constructor has already run
            // by the time this setter executes, so it never overwrites a value assigned here.
            set { _maskedFields = value; }
        }

        /// <summary>
        /// Live shared instance; per-item prefixes absent here, such as "prod", "veicProd" or
        /// "ICMS00", have no Type entry in this table.
        /// </summary>
        public static IDictionary<string, Type> ItemManagerArrayListTypes
        {
            get { return _itemManagerArrayListTypes; }
            set { _itemManagerArrayListTypes = value; }
        }

        /// <summary>
        /// Live shared per-item path table; indexing it with a path that has no entry throws
        /// KeyNotFoundException, while TryGetValue returns false.
        /// </summary>
        public static IDictionary<string, string> ItemManagerAttributes
        {
            get { return _itemManagerAttributes; }
            set { _itemManagerAttributes = value; }
        }

        /// <summary>
        /// Live shared document-level repeat table; replacing it through the setter affects every
        /// later reader in the application domain.
        /// </summary>
        public static IDictionary<string, Type> GlobalManagerArrayListTypes
        {
            get { return _globalManagerArrayListTypes; }
            set { _globalManagerArrayListTypes = value; }
        }

        /// <summary>
        /// Live shared document-level path table; like the item table, it is case-sensitive on both
        /// the group and the field part of each key.
        /// </summary>
        public static IDictionary<string, string> GlobalManagerAttributes
        {
            get { return _globalManagerAttributes; }
            set { _globalManagerAttributes = value; }
        }

        /// <summary>
        /// Live shared code table. The inner values are non-generic Hashtables, so a display text
        /// comes back as object and must be cast by the reader.
        /// </summary>
        public static IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
            set { _codeFields = value; }
        }

        #endregion

        #region Static Methodes

        private static void LoadMaskedFields()
        {
            // Eight entries, four of them Date: "dEmi", "dSaiEnt", "dVenc" and "dVal". Because
            // keys are bare names, "dEmi" covers both "ide.dEmi" and "avulsa.dEmi", and "placa"
            // covers both "veicTransp.placa" and "reboque.placa". Date fields not listed here,
            // such as "dDI", "dDesemb" or "dFab", get no entry. The initializer calls Add, so
            // repeating a key would throw during type initialization.
            _maskedFields = new Dictionary<string, MaskTypeEnum> { { "CNPJ", MaskTypeEnum.CNPJ }, { "CPF", MaskTypeEnum.CPF }, { "CEP", MaskTypeEnum.CEP }, { "placa", MaskTypeEnum.Plate }, { "dEmi", MaskTypeEnum.Date}, { "dSaiEnt", MaskTypeEnum.Date }, { "dVenc", MaskTypeEnum.Date }, { "dVal", MaskTypeEnum.Date } };
        }

        private static void LoadCodeFields()
        {
            // Built with Add, so a second Add of the same outer key or of the same inner code
            // would throw ArgumentException during type initialization, not overwrite.
            _codeFields = new Dictionary<string, Hashtable>();
            Hashtable listaModFrete = new Hashtable();
            // Keys are strings, so a lookup with "0" returns "0 - Emitente", while a boxed int 0
            // does not match, because Hashtable compares boxed values with their own Equals. A
            // code with no entry, such as "3", makes the Hashtable indexer return null rather than
            // throw.
            listaModFrete.Add("0", "0 - Emitente");
            listaModFrete.Add("1", "1 - Dest/Rem");
            listaModFrete.Add("2", "2 - Terceiros");
            listaModFrete.Add("9", "9 - Sem Frete");
            // Only one code field is registered; other target names have no display table here.
            _codeFields.Add("TRANSP_MODFRETE", listaModFrete);
        }

        private static void LoadGlobalAttributes()
        {
            // Uses indexer assignment rather than Add, so a repeated key here would silently
            // replace the earlier value instead of failing the static constructor.
            _globalManagerAttributes = new Dictionary<string, string>();
            // Group "cana": top-level values all target names beginning with CANA_.
            _globalManagerAttributes["cana.safra"] = "CANA_SAFRA";
            _globalManagerAttributes["cana.ref"] = "CANA_REF";
            _globalManagerAttributes["cana.qTotMes"] = "CANA_QTOTMES";
            _globalManagerAttributes["cana.qTotAnt"] = "CANA_QTOTANT";
            _globalManagerAttributes["cana.qTotGer"] = "CANA_QTOTGER";
            _globalManagerAttributes["cana.vFor"] = "CANA_VFOR";
            _globalManagerAttributes["cana.vTotDed"] = "CANA_VTOTDED";
            _globalManagerAttributes["cana.vLiqFor"] = "CANA_VLIQFOR";
            // The repeating sub-groups "forDia" and "deduc" also target CANA_ names, so their
            // output names keep the parent group even though the source prefix drops it. Both
            // prefixes are also keys in the global repeat table.
            _globalManagerAttributes["forDia.qtde"] = "CANA_FORDIA_QTDE";
            _globalManagerAttributes["deduc.xDed"] = "CANA_DEDUC_XDED";
            _globalManagerAttributes["deduc.vDed"] = "CANA_DEDUC_VDED";

            // Group "compra" and then "exporta": plain one-to-one mappings with the group name as
            // target prefix.
            _globalManagerAttributes["compra.xNEmp"] = "COMPRA_XNEMP";
            _globalManagerAttributes["compra.xPed"] = "COMPRA_XPED";
            _globalManagerAttributes["compra.xCont"] = "COMPRA_XCONT";
            _globalManagerAttributes["exporta.UFEmbarq"] = "EXPORTA_UFEMBARQ";
            _globalManagerAttributes["exporta.xLocEmbarq"] = "EXPORTA_XLOCEMBARQ";
            // Group "infAdic" and its children. The children "obsCont", "obsFisco" and "procRef"
            // use their own prefixes as source keys, but their targets start with INFADIC_. All
            // three are also listed as repeating in LoadGlobalTypes.
            _globalManagerAttributes["infAdic.infAdFisco"] = "INFADIC_INFADFISCO";
            _globalManagerAttributes["infAdic.infCpl"] = "INFADIC_INFCPL";
            // Both "obsCont.xTexto" and "obsFisco.xTexto" end in xTexto. They stay distinct
            // because the full dotted path is the key and the targets differ.
            _globalManagerAttributes["obsCont.xTexto"] = "INFADIC_OBSCONT_XTEXTO";
            _globalManagerAttributes["obsFisco.xTexto"] = "INFADIC_OBSFISCO_XTEXTO";
            _globalManagerAttributes["procRef.nProc"] = "INFADIC_PROCREF_NPROC";
            _globalManagerAttributes["procRef.indProc"] = "INFADIC_PROCREF_INDPROC";


            // "fat" holds one set of billing totals and is not in the repeat table, unlike "dup"
            // below.
            _globalManagerAttributes["fat.nFat"] = "COBR_FAT_NFAT";
            _globalManagerAttributes["fat.vOrig"] = "COBR_FAT_VORIG";
            _globalManagerAttributes["fat.vDesc"] = "COBR_FAT_VDESC";
            _globalManagerAttributes["fat.vLiq"] = "COBR_FAT_VLIQ";

            // "dup" is repeating (see LoadGlobalTypes). "dup.dVenc" also matches the "dVenc" Date
            // entry in the mask table through its field part.
            _globalManagerAttributes["dup.nDup"] = "COBR_DUP_NDUP";
            _globalManagerAttributes["dup.dVenc"] = "COBR_DUP_DVENC";
            _globalManagerAttributes["dup.vDup"] = "COBR_DUP_VDUP";

            // The target of this entry, "TRANSP_MODFRETE", is the key under which LoadCodeFields
            // stores code text, so a raw "2" for this path pairs with "2 - Terceiros".
            _globalManagerAttributes["transp.modFrete"] = "TRANSP_MODFRETE";
            _globalManagerAttributes["transp.vagao"] = "TRANSP_VAGAO";
            _globalManagerAttributes["transp.balsa"] = "TRANSP_BALSA";
            // The carrier block: both "transporta.CNPJ" and "transporta.CPF" are present, each
            // with its own target, and each field part is also a mask key.
            _globalManagerAttributes["transporta.CNPJ"] = "TRANSP_TRANSPORTA_CNPJ";
            _globalManagerAttributes["transporta.CPF"] = "TRANSP_TRANSPORTA_CPF";
            _globalManagerAttributes["transporta.xNome"] = "TRANSP_TRANSPORTA_XNOME";
            _globalManagerAttributes["transporta.IE"] = "TRANSP_TRANSPORTA_IE";
            _globalManagerAttributes["transporta.xEnder"] = "TRANSP_TRANSPORTA_XENDER";
            _globalManagerAttributes["transporta.xMun"] = "TRANSP_TRANSPORTA_XMUN";
            _globalManagerAttributes["transporta.UF"] = "TRANSP_TRANSPORTA_UF";
            // "retTransp" has values of its own under a TRANSP_RETTRANSP_ prefix; it is not a
            // repeating group.
            _globalManagerAttributes["retTransp.vServ"] = "TRANSP_RETTRANSP_VSERV";
            _globalManagerAttributes["retTransp.vBCRet"] = "TRANSP_RETTRANSP_VBCRET";
            _globalManagerAttributes["retTransp.pICMSRet"] = "TRANSP_RETTRANSP_PICMSRET";
            _globalManagerAttributes["retTransp.vICMSRet"] = "TRANSP_RETTRANSP_VICMSRET";
            _globalManagerAttributes["retTransp.CFOP"] = "TRANSP_RETTRANSP_CFOP";
            _globalManagerAttributes["retTransp.cMunFG"] = "TRANSP_RETTRANSP_CMUNFG";
            // The field part "placa" of this path and of "reboque.placa" is a mask key of kind
            // Plate. "reboque" is listed as repeating, "veicTransp" is not.
            _globalManagerAttributes["veicTransp.placa"] = "TRANSP_VEICTRANSP_PLACA";
            _globalManagerAttributes["veicTransp.UF"] = "TRANSP_VEICTRANSP_UF";
            _globalManagerAttributes["veicTransp.RNTC"] = "TRANSP_VEICTRANSP_RNTC";
            _globalManagerAttributes["reboque.placa"] = "TRANSP_REBOQUE_PLACA";
            _globalManagerAttributes["reboque.UF"] = "TRANSP_REBOQUE_UF";
            _globalManagerAttributes["reboque.RNTC"] = "TRANSP_REBOQUE_RNTC";
            // "vol" is repeating. "lacres" below is a separate repeating group, yet its target
            // begins TRANSP_VOL_, so the output name sits under the volume prefix.
            _globalManagerAttributes["vol.qVol"] = "TRANSP_VOL_QVOL";
            _globalManagerAttributes["vol.esp"] = "TRANSP_VOL_ESP";
            _globalManagerAttributes["vol.marca"] = "TRANSP_VOL_MARCA";
            _globalManagerAttributes["vol.nVol"] = "TRANSP_VOL_NVOL";
            _globalManagerAttributes["vol.pesoL"] = "TRANSP_VOL_PESOL";
            _globalManagerAttributes["vol.pesoB"] = "TRANSP_VOL_PESOB";
            _globalManagerAttributes["lacres.nLacre"] = "TRANSP_VOL_NLACRE";


            // "ICMSTot" totals: fifteen one-to-one mappings under TOTAL_ICMSTOT_. Source keys keep
            // their mixed case, e.g. "vTotTrib", while targets are upper case.
            _globalManagerAttributes["ICMSTot.vBC"] = "TOTAL_ICMSTOT_VBC";
            _globalManagerAttributes["ICMSTot.vICMS"] = "TOTAL_ICMSTOT_VICMS";
            _globalManagerAttributes["ICMSTot.vBCST"] = "TOTAL_ICMSTOT_VBCST";
            _globalManagerAttributes["ICMSTot.vST"] = "TOTAL_ICMSTOT_VST";
            _globalManagerAttributes["ICMSTot.vProd"] = "TOTAL_ICMSTOT_VPROD";
            _globalManagerAttributes["ICMSTot.vFrete"] = "TOTAL_ICMSTOT_VFRETE";
            _globalManagerAttributes["ICMSTot.vSeg"] = "TOTAL_ICMSTOT_VSEG";
            _globalManagerAttributes["ICMSTot.vDesc"] = "TOTAL_ICMSTOT_VDESC";
            _globalManagerAttributes["ICMSTot.vII"] = "TOTAL_ICMSTOT_VII";
            _globalManagerAttributes["ICMSTot.vIPI"] = "TOTAL_ICMSTOT_VIPI";
            _globalManagerAttributes["ICMSTot.vPIS"] = "TOTAL_ICMSTOT_VPIS";
            _globalManagerAttributes["ICMSTot.vCOFINS"] = "TOTAL_ICMSTOT_VCOFINS";
            _globalManagerAttributes["ICMSTot.vOutro"] = "TOTAL_ICMSTOT_VOUTRO";
            _globalManagerAttributes["ICMSTot.vNF"] = "TOTAL_ICMSTOT_VNF";
            _globalManagerAttributes["ICMSTot.vTotTrib"] = "TOTAL_ICMSTOT_VTOTTRIB";
            // The group prefix is written "ISSQNtot" with a lower-case "tot". Because key lookup
            // is case-sensitive, a source path spelled "ISSQNTot.vBC" would not match these
            // entries.
            _globalManagerAttributes["ISSQNtot.vServ"] = "TOTAL_ISSQNTOT_VSERV";
            _globalManagerAttributes["ISSQNtot.vBC"] = "TOTAL_ISSQNTOT_VBC";
            _globalManagerAttributes["ISSQNtot.vISS"] = "TOTAL_ISSQNTOT_VISS";
            _globalManagerAttributes["ISSQNtot.vPIS"] = "TOTAL_ISSQNTOT_VPIS";
            _globalManagerAttributes["ISSQNtot.vCOFINS"] = "TOTAL_ISSQNTOT_VCOFINS";
            // "retTrib" values sit under TOTAL_RETTRIB_, alongside the other totals groups.
            _globalManagerAttributes["retTrib.vRetPIS"] = "TOTAL_RETTRIB_VRETPIS";
            _globalManagerAttributes["retTrib.vRetCOFINS"] = "TOTAL_RETTRIB_VRETCOFINS";
            _globalManagerAttributes["retTrib.vRetCSLL"] = "TOTAL_RETTRIB_VRETCSLL";
            _globalManagerAttributes["retTrib.vBCIRRF"] = "TOTAL_RETTRIB_VBCIRRF";
            _globalManagerAttributes["retTrib.vIRRF"] = "TOTAL_RETTRIB_VIRRF";
            _globalManagerAttributes["retTrib.vBCRetPrev"] = "TOTAL_RETTRIB_VBCRETPREV";
            _globalManagerAttributes["retTrib.vRetPrev"] = "TOTAL_RETTRIB_VRETPREV";

            // "entrega" and "retirada" below have the same nine fields each and differ only in
            // prefix, on both the source and target side.
            _globalManagerAttributes["entrega.CNPJ"] = "ENTREGA_CNPJ";
            _globalManagerAttributes["entrega.CPF"] = "ENTREGA_CPF";
            _globalManagerAttributes["entrega.xLgr"] = "ENTREGA_XLGR";
            _globalManagerAttributes["entrega.nro"] = "ENTREGA_NRO";
            _globalManagerAttributes["entrega.xCpl"] = "ENTREGA_XCPL";
            _globalManagerAttributes["entrega.xBairro"] = "ENTREGA_XBAIRRO";
            _globalManagerAttributes["entrega.cMun"] = "ENTREGA_CMUN";
            _globalManagerAttributes["entrega.xMun"] = "ENTREGA_XMUN";
            _globalManagerAttributes["entrega.UF"] = "ENTREGA_UF";

            _globalManagerAttributes["retirada.CNPJ"] = "RETIRADA_CNPJ";
            _globalManagerAttributes["retirada.CPF"] = "RETIRADA_CPF";
            _globalManagerAttributes["retirada.xLgr"] = "RETIRADA_XLGR";
            _globalManagerAttributes["retirada.nro"] = "RETIRADA_NRO";
            _globalManagerAttributes["retirada.xCpl"] = "RETIRADA_XCPL";
            _globalManagerAttributes["retirada.xBairro"] = "RETIRADA_XBAIRRO";
            _globalManagerAttributes["retirada.cMun"] = "RETIRADA_CMUN";
            _globalManagerAttributes["retirada.xMun"] = "RETIRADA_XMUN";
            _globalManagerAttributes["retirada.UF"] = "RETIRADA_UF";

            // Recipient values. The address fields come from the separate group "enderDest" but
            // are targeted under DEST_ENDERDEST_, nesting them below DEST in the output name.
            _globalManagerAttributes["dest.CNPJ"] = "DEST_CNPJ";
            _globalManagerAttributes["dest.CPF"] = "DEST_CPF";
            _globalManagerAttributes["dest.xNome"] = "DEST_XNOME";
            _globalManagerAttributes["dest.IE"] = "DEST_IE";
            _globalManagerAttributes["dest.ISUF"] = "DEST_ISUF";
            _globalManagerAttributes["dest.email"] = "DEST_EMAIL";
            _globalManagerAttributes["enderDest.xLgr"] = "DEST_ENDERDEST_XLGR";
            _globalManagerAttributes["enderDest.nro"] = "DEST_ENDERDEST_NRO";
            _globalManagerAttributes["enderDest.xCpl"] = "DEST_ENDERDEST_XCPL";
            _globalManagerAttributes["enderDest.xBairro"] = "DEST_ENDERDEST_XBAIRRO";
            _globalManagerAttributes["enderDest.cMun"] = "DEST_ENDERDEST_CMUN";
            _globalManagerAttributes["enderDest.xMun"] = "DEST_ENDERDEST_XMUN";
            _globalManagerAttributes["enderDest.UF"] = "DEST_ENDERDEST_UF";
            // "CEP" is a mask key, so this path and "enderEmit.CEP" match a mask entry through
            // their field part.
            _globalManagerAttributes["enderDest.CEP"] = "DEST_ENDERDEST_CEP";
            _globalManagerAttributes["enderDest.cPais"] = "DEST_ENDERDEST_CPAIS";
            _globalManagerAttributes["enderDest.xPais"] = "DEST_ENDERDEST_XPAIS";
            _globalManagerAttributes["enderDest.fone"] = "DEST_ENDERDEST_FONE";

            // "avulsa" holds two date fields. "dEmi" matches a Date mask key, while "dPag" has no
            // mask entry.
            _globalManagerAttributes["avulsa.CNPJ"] = "AVULSA_CNPJ";
            _globalManagerAttributes["avulsa.xOrgao"] = "AVULSA_XORGAO";
            _globalManagerAttributes["avulsa.matr"] = "AVULSA_MATR";
            _globalManagerAttributes["avulsa.xAgente"] = "AVULSA_XAGENTE";
            _globalManagerAttributes["avulsa.fone"] = "AVULSA_FONE";
            _globalManagerAttributes["avulsa.UF"] = "AVULSA_UF";
            _globalManagerAttributes["avulsa.nDAR"] = "AVULSA_NDAR";
            _globalManagerAttributes["avulsa.dEmi"] = "AVULSA_DEMI";
            _globalManagerAttributes["avulsa.vDAR"] = "AVULSA_VDAR";
            _globalManagerAttributes["avulsa.repEmi"] = "AVULSA_REPEMI";
            _globalManagerAttributes["avulsa.dPag"] = "AVULSA_DPAG";

            // Issuer values. "enderEmit" fields are targeted under EMIT_ENDEREMIT_, mirroring how
            // "enderDest" nests under DEST.
            _globalManagerAttributes["emit.CNPJ"] = "EMIT_CNPJ";
            _globalManagerAttributes["emit.CPF"] = "EMIT_CPF";
            _globalManagerAttributes["emit.xNome"] = "EMIT_XNOME";
            _globalManagerAttributes["emit.xFant"] = "EMIT_XFANT";
            _globalManagerAttributes["emit.IE"] = "EMIT_IE";
            _globalManagerAttributes["emit.IEST"] = "EMIT_IEST";
            _globalManagerAttributes["emit.IM"] = "EMIT_IM";
            _globalManagerAttributes["emit.CNAE"] = "EMIT_CNAE";
            _globalManagerAttributes["emit.CRT"] = "EMIT_CRT";
            _globalManagerAttributes["enderEmit.xLgr"] = "EMIT_ENDEREMIT_XLGR";
            _globalManagerAttributes["enderEmit.nro"] = "EMIT_ENDEREMIT_NRO";
            _globalManagerAttributes["enderEmit.xCpl"] = "EMIT_ENDEREMIT_XCPL";
            _globalManagerAttributes["enderEmit.xBairro"] = "EMIT_ENDEREMIT_XBAIRRO";
            _globalManagerAttributes["enderEmit.cMun"] = "EMIT_ENDEREMIT_CMUN";
            _globalManagerAttributes["enderEmit.xMun"] = "EMIT_ENDEREMIT_XMUN";
            _globalManagerAttributes["enderEmit.UF"] = "EMIT_ENDEREMIT_UF";
            _globalManagerAttributes["enderEmit.CEP"] = "EMIT_ENDEREMIT_CEP";
            _globalManagerAttributes["enderEmit.cPais"] = "EMIT_ENDEREMIT_CPAIS";
            _globalManagerAttributes["enderEmit.xPais"] = "EMIT_ENDEREMIT_XPAIS";
            _globalManagerAttributes["enderEmit.fone"] = "EMIT_ENDEREMIT_FONE";

            // "ide" values. "dEmi" and "dSaiEnt" match Date mask keys, while "hSaiEnt" and
            // "dhCont" have no mask entry.
            _globalManagerAttributes["ide.cUF"] = "IDE_CUF";
            _globalManagerAttributes["ide.cNF"] = "IDE_CNF";
            _globalManagerAttributes["ide.natOp"] = "IDE_NATOP";
            _globalManagerAttributes["ide.indPag"] = "IDE_INDPAG";
            _globalManagerAttributes["ide.mod"] = "IDE_MOD";
            _globalManagerAttributes["ide.serie"] = "IDE_SERIE";
            _globalManagerAttributes["ide.nNF"] = "IDE_NNF";
            _globalManagerAttributes["ide.dEmi"] = "IDE_DEMI";
            _globalManagerAttributes["ide.dSaiEnt"] = "IDE_DSAIENT";
            _globalManagerAttributes["ide.hSaiEnt"] = "IDE_HSAIENT";
            _globalManagerAttributes["ide.tpNF"] = "IDE_TPNF";
            _globalManagerAttributes["ide.cMunFG"] = "IDE_CMUNFG";
            _globalManagerAttributes["ide.tpImp"] = "IDE_TPIMP";
            _globalManagerAttributes["ide.tpEmis"] = "IDE_TPEMIS";
            _globalManagerAttributes["ide.cDV"] = "IDE_CDV";
            _globalManagerAttributes["ide.tpAmb"] = "IDE_TPAMB";
            _globalManagerAttributes["ide.finNFe"] = "IDE_FINNFE";
            _globalManagerAttributes["ide.procEmi"] = "IDE_PROCEMI";
            _globalManagerAttributes["ide.verProc"] = "IDE_VERPROC";
            _globalManagerAttributes["ide.dhCont"] = "IDE_DHCONT";
            _globalManagerAttributes["ide.xJust"] = "IDE_XJUST";
            _globalManagerAttributes["ide.nProt"] = "IDE_NPROT";
            _globalManagerAttributes["ide.nProtCold"] = "IDE_NPROTCOLD";
            _globalManagerAttributes["ide.nRegDPEC"] = "IDE_NREGDPEC";
            _globalManagerAttributes["ide.nRegEPEC"] = "IDE_NREGEPEC";
            // These two targets break the IDE_ prefix pattern: "DESC_DOC_ORIGINAL" and
            // "MSG_REPRINT" carry no group prefix, so a consumer matching on prefix would not
            // group them with the other ide entries.
            _globalManagerAttributes["ide.descDocOriginal"] = "DESC_DOC_ORIGINAL";
            _globalManagerAttributes["ide.msgRePrint"] = "MSG_REPRINT";

        }

        private static void LoadGlobalTypes()
        {
            // Ten repeating document-level groups, each paired with a Type. "dup", "reboque",
            // "vol", "lacres", "obsCont", "obsFisco", "procRef", "forDia" and "deduc" also prefix
            // keys in the global attribute table; "NFref" has no such attribute keys. Added
            // through the collection initializer, so a duplicate name would throw during type
            // initialization.
            _globalManagerArrayListTypes = new Dictionary<string, Type> { { "NFref", typeof(NFRef200VO) }, { "reboque", typeof(NFeReboque200VO) }, { "vol", typeof(NFeVolume200VO) }, { "lacres", typeof(NFeLacre200VO) }, { "dup", typeof(NFeDuplicata200VO) }, { "obsCont", typeof(NFeObsCont200VO) }, { "obsFisco", typeof(NFeObsFisco200VO) }, { "procRef", typeof(NFeProcRef200VO) }, { "forDia", typeof(NFeCanaForDia200VO) }, { "deduc", typeof(NFeCanaDeduc200VO) } };
        }

        private static void LoadTypes()
        {
            // Five repeating per-item groups. "DI", "adi", "med" and "arma" prefix keys in the
            // item attribute table; "dynamicField" has no such attribute keys.
            _itemManagerArrayListTypes = new Dictionary<string, Type> { { "DI", typeof(NFeDI200VO) }, { "arma", typeof(NFeArma200VO) }, { "med", typeof(NFeMed200VO) }, { "adi", typeof(NFeAdi200VO) }, { "dynamicField", typeof(NFeDynamicField200VO) } };
        }

        private static void LoadAttributes()
        {
            // Per-item table, again filled by indexer assignment, so a repeated key would
            // overwrite rather than throw.
            _itemManagerAttributes = new Dictionary<string, string>();
            // "det.infAdProd" is the one item entry under the "det" prefix itself; the product
            // fields follow under "prod" and target DET_PROD_.
            _itemManagerAttributes["det.infAdProd"] = "DET_INFADPROD";
            _itemManagerAttributes["prod.cProd"] = "DET_PROD_CPROD";
            _itemManagerAttributes["prod.cEAN"] = "DET_PROD_CEAN";
            _itemManagerAttributes["prod.xProd"] = "DET_PROD_XPROD";
            _itemManagerAttributes["prod.NCM"] = "DET_PROD_NCM";
            _itemManagerAttributes["prod.EXTIPI"] = "DET_PROD_EXTIPI";
            _itemManagerAttributes["prod.CFOP"] = "DET_PROD_CFOP";
            _itemManagerAttributes["prod.uCom"] = "DET_PROD_UCOM";
            _itemManagerAttributes["prod.qCom"] = "DET_PROD_QCOM";
            _itemManagerAttributes["prod.vUnCom"] = "DET_PROD_VUNCOM";
            _itemManagerAttributes["prod.vProd"] = "DET_PROD_VPROD";
            _itemManagerAttributes["prod.cEANTrib"] = "DET_PROD_CEANTRIB";
            _itemManagerAttributes["prod.uTrib"] = "DET_PROD_UTRIB";
            _itemManagerAttributes["prod.qTrib"] = "DET_PROD_QTRIB";
            _itemManagerAttributes["prod.vUnTrib"] = "DET_PROD_VUNTRIB";
            _itemManagerAttributes["prod.vFrete"] = "DET_PROD_VFRETE";
            _itemManagerAttributes["prod.vSeg"] = "DET_PROD_VSEG";
            _itemManagerAttributes["prod.vDesc"] = "DET_PROD_VDESC";
            _itemManagerAttributes["prod.vOutro"] = "DET_PROD_VOUTRO";
            _itemManagerAttributes["prod.indTot"] = "DET_PROD_INDTOT";
            _itemManagerAttributes["prod.xPed"] = "DET_PROD_XPED";
            _itemManagerAttributes["prod.nItemPed"] = "DET_PROD_NITEMPED";
            // "DI" is repeating per item. Its targets nest under DET_PROD_DI_, and "adi" targets
            // nest one level further under DET_PROD_DI_ADI_. Neither "dDI" nor "dDesemb" is a mask
            // key.
            _itemManagerAttributes["DI.nDI"] = "DET_PROD_DI_NDI";
            _itemManagerAttributes["DI.dDI"] = "DET_PROD_DI_DDI";
            _itemManagerAttributes["DI.xLocDesemb"] = "DET_PROD_DI_XLOCDESEMB";
            _itemManagerAttributes["DI.UFDesemb"] = "DET_PROD_DI_UFDESEMB";
            _itemManagerAttributes["DI.dDesemb"] = "DET_PROD_DI_DDESEMB";
            _itemManagerAttributes["DI.cExportador"] = "DET_PROD_DI_CEXPORTADOR";
            _itemManagerAttributes["adi.nAdicao"] = "DET_PROD_DI_ADI_NADICAO";
            _itemManagerAttributes["adi.nSeqAdic"] = "DET_PROD_DI_ADI_NSEQADIC";
            _itemManagerAttributes["adi.cFabricante"] = "DET_PROD_DI_ADI_CFABRICANTE";
            _itemManagerAttributes["adi.vDescDI"] = "DET_PROD_DI_ADI_VDESCDI";

            // Vehicle fields. The source prefix is "veicProd", but the targets use DET_PROD_VEIC_,
            // dropping the "PROD" in the segment name.
            _itemManagerAttributes["veicProd.tpOp"] = "DET_PROD_VEIC_TPOP";
            _itemManagerAttributes["veicProd.chassi"] = "DET_PROD_VEIC_CHASSI";
            _itemManagerAttributes["veicProd.cCor"] = "DET_PROD_VEIC_CCOR";
            _itemManagerAttributes["veicProd.xCor"] = "DET_PROD_VEIC_XCOR";
            _itemManagerAttributes["veicProd.pot"] = "DET_PROD_VEIC_POT";
            _itemManagerAttributes["veicProd.cilin"] = "DET_PROD_VEIC_CILIN";
            _itemManagerAttributes["veicProd.pesoL"] = "DET_PROD_VEIC_PESOL";
            _itemManagerAttributes["veicProd.pesoB"] = "DET_PROD_VEIC_PESOB";
            _itemManagerAttributes["veicProd.nSerie"] = "DET_PROD_VEIC_NSERIE";
            _itemManagerAttributes["veicProd.tpComb"] = "DET_PROD_VEIC_TPCOMB";
            _itemManagerAttributes["veicProd.nMotor"] = "DET_PROD_VEIC_NMOTOR";
            _itemManagerAttributes["veicProd.CMT"] = "DET_PROD_VEIC_CMT";
            _itemManagerAttributes["veicProd.dist"] = "DET_PROD_VEIC_DIST";
            _itemManagerAttributes["veicProd.anoMod"] = "DET_PROD_VEIC_ANOMOD";
            _itemManagerAttributes["veicProd.anoFab"] = "DET_PROD_VEIC_ANOFAB";
            _itemManagerAttributes["veicProd.tpPint"] = "DET_PROD_VEIC_TPPINT";
            _itemManagerAttributes["veicProd.tpVeic"] = "DET_PROD_VEIC_TPVEIC";
            _itemManagerAttributes["veicProd.espVeic"] = "DET_PROD_VEIC_ESPVEIC";
            _itemManagerAttributes["veicProd.VIN"] = "DET_PROD_VEIC_VIN";
            _itemManagerAttributes["veicProd.condVeic"] = "DET_PROD_VEIC_CONDVEIC";
            _itemManagerAttributes["veicProd.cMod"] = "DET_PROD_VEIC_CMOD";
            _itemManagerAttributes["veicProd.cCorDENATRAN"] = "DET_PROD_VEIC_CCORDENATRAN";
            _itemManagerAttributes["veicProd.lota"] = "DET_PROD_VEIC_LOTA";
            _itemManagerAttributes["veicProd.tpRest"] = "DET_PROD_VEIC_TPREST";

            // "med" is repeating. Of its fields only "dVal" is a mask key, so "med.dFab" has no
            // Date mask entry.
            _itemManagerAttributes["med.nLote"] = "DET_PROD_MED_NLOTE";
            _itemManagerAttributes["med.qLote"] = "DET_PROD_MED_QLOTE";
            _itemManagerAttributes["med.dFab"] = "DET_PROD_MED_DFAB";
            _itemManagerAttributes["med.dVal"] = "DET_PROD_MED_DVAL";
            _itemManagerAttributes["med.vPMC"] = "DET_PROD_MED_VPMC";

            // "arma" is repeating. "arma.nSerie" and "veicProd.nSerie" share the field name but
            // have different targets, because the whole dotted path is the key.
            _itemManagerAttributes["arma.tpArma"] = "DET_PROD_ARMA_TPARMA";
            _itemManagerAttributes["arma.nSerie"] = "DET_PROD_ARMA_NSERIE";
            _itemManagerAttributes["arma.nCano"] = "DET_PROD_ARMA_NCANO";
            _itemManagerAttributes["arma.descr"] = "DET_PROD_ARMA_DESCR";

            // Fuel fields under "comb". The nested "CIDE" group is targeted under
            // DET_PROD_COMB_CIDE_, taking its parent segment into the name.
            _itemManagerAttributes["comb.cProdAnp"] = "DET_PROD_COMB_CPRODANP";
            _itemManagerAttributes["comb.CODIF"] = "DET_PROD_COMB_CODIF";
            _itemManagerAttributes["comb.qTemp"] = "DET_PROD_COMB_QTEMP";
            _itemManagerAttributes["comb.UFCons"] = "DET_PROD_COMB_UFCONS";
            _itemManagerAttributes["CIDE.qBCProd"] = "DET_PROD_COMB_CIDE_QBCPROD";
            _itemManagerAttributes["CIDE.vAliqProd"] = "DET_PROD_COMB_CIDE_VALIQPROD";
            _itemManagerAttributes["CIDE.vCIDE"] = "DET_PROD_COMB_CIDE_VCIDE";

            // A single item-level total outside any tax sub-group.
            _itemManagerAttributes["imposto.vTotTrib"] = "DET_IMPOSTO_VTOTTRIB";

            // Each ICMS variant group below (ICMS00 to ICMS90, ICMSPart, ICMSST and the ICMSSN
            // groups) maps its fields onto one shared set of DET_IMPOSTO_ICMS_ICMS_* targets. For
            // example "ICMS00.vBC" and "ICMS90.vBC" both give "DET_IMPOSTO_ICMS_ICMS_VBC", so the
            // target name does not record which variant the value came from.
            _itemManagerAttributes["ICMS00.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS00.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS00.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS00.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS00.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS00.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";

            // ICMS10 adds the ST fields, such as pMVAST and vBCST, to the ICMS00 set; every target
            // is still from the shared ICMS list.
            _itemManagerAttributes["ICMS10.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS10.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS10.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS10.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS10.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS10.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS10.pMVAST"] = "DET_IMPOSTO_ICMS_ICMS_PMVAST";
            _itemManagerAttributes["ICMS10.pRedBCST"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCST";
            _itemManagerAttributes["ICMS10.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMS10.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMS10.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMS10.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";

            _itemManagerAttributes["ICMS20.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS20.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS20.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS20.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS20.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS20.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS20.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";

            // ICMS30 has no own-base fields (modBC, vBC, pICMS, vICMS), only the ST ones. A reader
            // that needs those targets gets no mapping for them from this group.
            _itemManagerAttributes["ICMS30.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS30.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS30.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMS30.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMS30.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMS30.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";

            _itemManagerAttributes["ICMS40.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS40.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS40.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS40.motDesICMS"] = "DET_IMPOSTO_ICMS_ICMS_MOTDESICMS";

            _itemManagerAttributes["ICMS51.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS51.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS51.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS51.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS51.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS51.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS51.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";

            // ICMS60 and ICMSST share the retained-ST targets DET_IMPOSTO_ICMS_ICMS_VBCSTRET and
            // ..._VICMSSTRET with ICMSSN500 below.
            _itemManagerAttributes["ICMS60.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS60.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS60.vBCSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTRET";
            _itemManagerAttributes["ICMS60.vICMSSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTRET";

            _itemManagerAttributes["ICMS70.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS70.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS70.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS70.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS70.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS70.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS70.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMS70.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMS70.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMS70.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMS70.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";

            _itemManagerAttributes["ICMS90.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS90.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS90.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS90.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS90.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS90.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS90.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMS90.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMS90.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMS90.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";

            // ICMSPart is the largest ICMS variant. It adds pBCOp and UFST, whose targets appear
            // in no other group.
            _itemManagerAttributes["ICMSPart.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSPart.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMSPart.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMSPart.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMSPart.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";
            _itemManagerAttributes["ICMSPart.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMSPart.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMSPart.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMSPart.pMVAST"] = "DET_IMPOSTO_ICMS_ICMS_PMVAST";
            _itemManagerAttributes["ICMSPart.pRedBCST"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCST";
            _itemManagerAttributes["ICMSPart.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMSPart.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMSPart.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMSPart.pBCOp"] = "DET_IMPOSTO_ICMS_ICMS_PBCOP";
            _itemManagerAttributes["ICMSPart.UFST"] = "DET_IMPOSTO_ICMS_ICMS_UFST";

            // ICMSST adds two "...Dest" fields on top of the retained-ST pair; these targets also
            // appear in no other group.
            _itemManagerAttributes["ICMSST.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSST.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMSST.vBCSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTRET";
            _itemManagerAttributes["ICMSST.vICMSSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTRET";
            _itemManagerAttributes["ICMSST.vBCSTDest"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTDEST";
            _itemManagerAttributes["ICMSST.vICMSSTDest"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTDest";

            // The ICMSSN groups carry "CSOSN" in place of "CST". Both fields map to distinct
            // targets, so ..._CST and ..._CSOSN stay separate output names.
            _itemManagerAttributes["ICMSSN101.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN101.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN101.pCredSN"] = "DET_IMPOSTO_ICMS_ICMS_PCREDSN";
            _itemManagerAttributes["ICMSSN101.vCredICMSSN"] = "DET_IMPOSTO_ICMS_ICMS_VCREDICMSSN";

            // ICMSSN102 maps only origin and CSOSN; its other fields have no entry.
            _itemManagerAttributes["ICMSSN102.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN102.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";

            _itemManagerAttributes["ICMSSN201.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN201.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN201.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMSSN201.pMVAST"] = "DET_IMPOSTO_ICMS_ICMS_PMVAST";
            _itemManagerAttributes["ICMSSN201.pRedBCST"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCST";
            _itemManagerAttributes["ICMSSN201.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMSSN201.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMSSN201.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMSSN201.pCredSN"] = "DET_IMPOSTO_ICMS_ICMS_PCREDSN";
            _itemManagerAttributes["ICMSSN201.vCredICMSSN"] = "DET_IMPOSTO_ICMS_ICMS_VCREDICMSSN";

            _itemManagerAttributes["ICMSSN202.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN202.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN202.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMSSN202.pMVAST"] = "DET_IMPOSTO_ICMS_ICMS_PMVAST";
            _itemManagerAttributes["ICMSSN202.pRedBCST"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCST";
            _itemManagerAttributes["ICMSSN202.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMSSN202.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMSSN202.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";

            _itemManagerAttributes["ICMSSN500.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN500.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN500.vBCSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTRET";
            _itemManagerAttributes["ICMSSN500.vICMSSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTRET";

            // ICMSSN900 is the widest ICMSSN variant, combining base, ST and credit fields on the
            // shared targets.
            _itemManagerAttributes["ICMSSN900.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN900.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN900.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMSSN900.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMSSN900.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";
            _itemManagerAttributes["ICMSSN900.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMSSN900.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMSSN900.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMSSN900.pMVAST"] = "DET_IMPOSTO_ICMS_ICMS_PMVAST";
            _itemManagerAttributes["ICMSSN900.pRedBCST"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCST";
            _itemManagerAttributes["ICMSSN900.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMSSN900.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMSSN900.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMSSN900.pCredSN"] = "DET_IMPOSTO_ICMS_ICMS_PCREDSN";
            _itemManagerAttributes["ICMSSN900.vCredICMSSN"] = "DET_IMPOSTO_ICMS_ICMS_VCREDICMSSN";

            // The "IPI" header fields. The child groups "IPITrib" and "IPINT" nest under
            // DET_IMPOSTO_IPI_ as _IPITRIB_ and _IPINT_.
            _itemManagerAttributes["IPI.cIEnq"] = "DET_IMPOSTO_IPI_CIENQ";
            _itemManagerAttributes["IPI.CNPJProd"] = "DET_IMPOSTO_IPI_CNPJPROD";
            _itemManagerAttributes["IPI.cSelo"] = "DET_IMPOSTO_IPI_CSELO";
            _itemManagerAttributes["IPI.qSelo"] = "DET_IMPOSTO_IPI_QSELO";
            _itemManagerAttributes["IPI.cEnq"] = "DET_IMPOSTO_IPI_CENQ";

            _itemManagerAttributes["IPITrib.CST"] = "DET_IMPOSTO_IPI_IPITRIB_CST";
            _itemManagerAttributes["IPITrib.vBC"] = "DET_IMPOSTO_IPI_IPITRIB_VBC";
            _itemManagerAttributes["IPITrib.pIPI"] = "DET_IMPOSTO_IPI_IPITRIB_PIPI";
            _itemManagerAttributes["IPITrib.qUnid"] = "DET_IMPOSTO_IPI_IPITRIB_QUNID";
            _itemManagerAttributes["IPITrib.vUnid"] = "DET_IMPOSTO_IPI_IPITRIB_VUNID";
            _itemManagerAttributes["IPITrib.vIPI"] = "DET_IMPOSTO_IPI_IPITRIB_VIPI";

            _itemManagerAttributes["IPINT.CST"] = "DET_IMPOSTO_IPI_IPINT_CST";

            // Item "II" values, one-to-one under DET_IMPOSTO_II_.
            _itemManagerAttributes["II.vBC"] = "DET_IMPOSTO_II_VBC";
            _itemManagerAttributes["II.vDespAdu"] = "DET_IMPOSTO_II_VDESPADU";
            _itemManagerAttributes["II.vII"] = "DET_IMPOSTO_II_VII";
            _itemManagerAttributes["II.vIOF"] = "DET_IMPOSTO_II_VIOF";

            // PIS variants, unlike ICMS, keep distinct targets per group: "PISAliq.vBC" gives
            // ..._PIS_PISALIQ_VBC and "PISOutr.vBC" gives ..._PIS_PISOUTR_VBC, so the group
            // survives in the name.
            _itemManagerAttributes["PISAliq.CST"] = "DET_IMPOSTO_PIS_PISALIQ_CST";
            _itemManagerAttributes["PISAliq.vBC"] = "DET_IMPOSTO_PIS_PISALIQ_VBC";
            _itemManagerAttributes["PISAliq.pPIS"] = "DET_IMPOSTO_PIS_PISALIQ_PPIS";
            _itemManagerAttributes["PISAliq.vPIS"] = "DET_IMPOSTO_PIS_PISALIQ_VPIS";

            _itemManagerAttributes["PISQtde.CST"] = "DET_IMPOSTO_PIS_PISQTDE_CST";
            _itemManagerAttributes["PISQtde.qBCProd"] = "DET_IMPOSTO_PIS_PISQTDE_QBCPROD";
            _itemManagerAttributes["PISQtde.vAliqProd"] = "DET_IMPOSTO_PIS_PISQTDE_VALIQPROD";
            _itemManagerAttributes["PISQtde.vPIS"] = "DET_IMPOSTO_PIS_PISQTDE_VPIS";

            _itemManagerAttributes["PISNT.CST"] = "DET_IMPOSTO_PIS_PISNT_CST";

            _itemManagerAttributes["PISOutr.CST"] = "DET_IMPOSTO_PIS_PISOUTR_CST";
            _itemManagerAttributes["PISOutr.vBC"] = "DET_IMPOSTO_PIS_PISOUTR_VBC";
            _itemManagerAttributes["PISOutr.pPIS"] = "DET_IMPOSTO_PIS_PISOUTR_PPIS";
            _itemManagerAttributes["PISOutr.qBCProd"] = "DET_IMPOSTO_PIS_PISOUTR_QBCPROD";
            _itemManagerAttributes["PISOutr.vAliqProd"] = "DET_IMPOSTO_PIS_PISOUTR_VALIQPROD";
            _itemManagerAttributes["PISOutr.vPIS"] = "DET_IMPOSTO_PIS_PISOUTR_VPIS";

            // "PISST" targets sit at DET_IMPOSTO_PISST_ rather than under the DET_IMPOSTO_PIS_
            // prefix, and the group has no "CST" entry.
            _itemManagerAttributes["PISST.vBC"] = "DET_IMPOSTO_PISST_VBC";
            _itemManagerAttributes["PISST.pPIS"] = "DET_IMPOSTO_PISST_PPIS";
            _itemManagerAttributes["PISST.qBCProd"] = "DET_IMPOSTO_PISST_QBCPROD";
            _itemManagerAttributes["PISST.vAliqProd"] = "DET_IMPOSTO_PISST_VALIQPROD";
            _itemManagerAttributes["PISST.vPIS"] = "DET_IMPOSTO_PISST_VPIS";

            // COFINS follows the same per-group scheme as PIS, each variant with its own target
            // prefix.
            _itemManagerAttributes["COFINSAliq.CST"] = "DET_IMPOSTO_COFINS_COFINSALIQ_CST";
            _itemManagerAttributes["COFINSAliq.vBC"] = "DET_IMPOSTO_COFINS_COFINSALIQ_VBC";
            _itemManagerAttributes["COFINSAliq.pCOFINS"] = "DET_IMPOSTO_COFINS_COFINSALIQ_PCOFINS";
            _itemManagerAttributes["COFINSAliq.vCOFINS"] = "DET_IMPOSTO_COFINS_COFINSALIQ_VCOFINS";

            _itemManagerAttributes["COFINSQtde.CST"] = "DET_IMPOSTO_COFINS_COFINSQTDE_CST";
            _itemManagerAttributes["COFINSQtde.qBCProd"] = "DET_IMPOSTO_COFINS_COFINSQTDE_QBCPROD";
            _itemManagerAttributes["COFINSQtde.vAliqProd"] = "DET_IMPOSTO_COFINS_COFINSQTDE_VALIQPROD";
            _itemManagerAttributes["COFINSQtde.vCOFINS"] = "DET_IMPOSTO_COFINS_COFINSQTDE_VCOFINS";

            _itemManagerAttributes["COFINSNT.CST"] = "DET_IMPOSTO_COFINS_COFINSNT_CST";

            _itemManagerAttributes["COFINSOutr.CST"] = "DET_IMPOSTO_COFINS_COFINSOUTR_CST";
            _itemManagerAttributes["COFINSOutr.vBC"] = "DET_IMPOSTO_COFINS_COFINSOUTR_VBC";
            _itemManagerAttributes["COFINSOutr.pCOFINS"] = "DET_IMPOSTO_COFINS_COFINSOUTR_PCOFINS";
            _itemManagerAttributes["COFINSOutr.qBCProd"] = "DET_IMPOSTO_COFINS_COFINSOUTR_QBCPROD";
            _itemManagerAttributes["COFINSOutr.vAliqProd"] = "DET_IMPOSTO_COFINS_COFINSOUTR_VALIQPROD";
            _itemManagerAttributes["COFINSOutr.vCOFINS"] = "DET_IMPOSTO_COFINS_COFINSOUTR_VCOFINS";

            // "COFINSST" mirrors PISST: targets at DET_IMPOSTO_COFINSST_ and no "CST" entry.
            _itemManagerAttributes["COFINSST.vBC"] = "DET_IMPOSTO_COFINSST_VBC";
            _itemManagerAttributes["COFINSST.pCOFINS"] = "DET_IMPOSTO_COFINSST_PCOFINS";
            _itemManagerAttributes["COFINSST.qBCProd"] = "DET_IMPOSTO_COFINSST_QBCPROD";
            _itemManagerAttributes["COFINSST.vAliqProd"] = "DET_IMPOSTO_COFINSST_VALIQPROD";
            _itemManagerAttributes["COFINSST.vCOFINS"] = "DET_IMPOSTO_COFINSST_VCOFINS";

            // Item ISSQN fields end the table. "ISSQN.cMunFG" and the global "retTransp.cMunFG"
            // share the field name but reach different targets through their prefixes.
            _itemManagerAttributes["ISSQN.vBC"] = "DET_IMPOSTO_ISSQN_VBC";
            _itemManagerAttributes["ISSQN.vAliq"] = "DET_IMPOSTO_ISSQN_VALIQ";
            _itemManagerAttributes["ISSQN.vISSQN"] = "DET_IMPOSTO_ISSQN_VISSQN";
            _itemManagerAttributes["ISSQN.cMunFG"] = "DET_IMPOSTO_ISSQN_CMUNFG";
            _itemManagerAttributes["ISSQN.cListServ"] = "DET_IMPOSTO_ISSQN_CLISTSERV";
            _itemManagerAttributes["ISSQN.cSitTrib"] = "DET_IMPOSTO_ISSQN_CSITTRIB";
        }

        #endregion
    }
}
