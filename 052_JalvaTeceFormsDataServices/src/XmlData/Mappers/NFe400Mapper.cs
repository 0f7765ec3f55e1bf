/*
 * Builds six static lookup tables, once, that turn names taken from invoice XML elements into
 * other values: mask kinds, value-object types, and uppercase identifier strings. The static
 * constructor fills each table through its own Load method, and no Load method reads another
 * table. Attribute keys are written as "parent.element", while the mask and type keys are bare
 * element names. The code table is keyed by an attribute value, so transp.modFrete gives
 * TRANSP_MODFRETE, whose Hashtable turns code "9" into "9 - Sem Frete". Public static properties
 * expose every table and let callers read or replace it.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using System;
using System.Collections;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
    /// <summary>
    /// Holds no instance state. Every member is static, so all code that touches the class shares
    /// the same tables, and an instance gives access to nothing extra. The first access to any
    /// static member runs the static constructor exactly once. If a Load method throws there, the
    /// runtime wraps the failure in a TypeInitializationException, and every later access to the
    /// class fails the same way.
    /// </summary>
    public class NFe400Mapper
    {
        /// <summary>
        /// Maps a bare element name to a mask kind; LoadMaskedFields fills it. One key covers every
        /// parent that holds an element of that name. For example, "CNPJ" is the last segment of
        /// both dest.CNPJ and emit.CNPJ in the global attribute table.
        /// </summary>
        private static IDictionary<string, MaskTypeEnum> _maskedFields;
        /// <summary>
        /// Maps a bare element name to a Type for groups that sit under an item; LoadTypes fills
        /// it. Several keys equal the parent segment of item attribute keys, such as "DI" for
        /// "DI.nDI" and "rastro" for "rastro.nLote".
        /// </summary>
        private static IDictionary<string, System.Type> _itemManagerArrayListTypes;
        /// <summary>
        /// Maps a dotted "parent.element" key to an identifier string for item-level values;
        /// LoadAttributes fills it. Many keys share one value, so inverting the table would lose
        /// keys.
        /// </summary>
        private static IDictionary<string, string> _itemManagerAttributes;
        /// <summary>
        /// Global counterpart of the item type table; LoadGlobalTypes fills it. Keys such as "vol"
        /// and "dup" match the parent segment of global attribute keys like "vol.qVol" and
        /// "dup.nDup".
        /// </summary>
        private static IDictionary<string, System.Type> _globalManagerArrayListTypes;
        /// <summary>
        /// Maps a dotted key to an identifier string for document-level values;
        /// LoadGlobalAttributes fills it. Some keys, such as "gCBS.vCBS", also exist in the item
        /// table with a different value, so the table that is read decides the result.
        /// </summary>
        private static IDictionary<string, string> _globalManagerAttributes;
        /// <summary>
        /// Maps an identifier string to a Hashtable of codes and display texts. Its keys are values
        /// from the attribute tables, not element names. LoadCodeFields loads a single entry,
        /// TRANSP_MODFRETE.
        /// </summary>
        private static IDictionary<string, Hashtable> _codeFields;

        /// <summary>
        /// Runs once, before the first use of any static member. The six calls are independent:
        /// each assigns a new collection to its own field and reads no other field, so reordering
        /// them gives the same tables. If a call were left out, its field would stay null and the
        /// matching property would return null.
        /// </summary>
        static NFe400Mapper()
        {
            LoadMaskedFields();
            LoadTypes();
            LoadAttributes();
            LoadGlobalTypes();
            LoadGlobalAttributes();
            // LoadCodeFields builds its own keys and does not read the attribute tables. The
            // shared TRANSP_MODFRETE string is the only link between them, so renaming it in one
            // place breaks the chain from transp.modFrete.
            LoadCodeFields();
        }

        /// <summary>
        /// Each property hands out the live dictionary, not a copy, so entries added or removed
        /// through it change the table for every user of the class. The setter swaps the whole
        /// table. The Load methods never run again, so a replacement, or null, stays until it is
        /// set again.
        /// </summary>
        public static IDictionary<string, MaskTypeEnum> MaskedFields { get => _maskedFields; set => _maskedFields = value; }
        public static IDictionary<string, System.Type> ItemManagerArrayListTypes { get => _itemManagerArrayListTypes; set => _itemManagerArrayListTypes = value; }
        public static IDictionary<string, string> ItemManagerAttributes { get => _itemManagerAttributes; set => _itemManagerAttributes = value; }
        public static IDictionary<string, System.Type> GlobalManagerArrayListTypes { get => _globalManagerArrayListTypes; set => _globalManagerArrayListTypes = value; }
        public static IDictionary<string, string> GlobalManagerAttributes { get => _globalManagerAttributes; set => _globalManagerAttributes = value; }
        /// <summary>
        /// The values of CodeFields are Hashtables. Indexing one with a missing key returns null.
        /// The Dictionary indexer on the other tables throws KeyNotFoundException for a missing
        /// key, and TryGetValue or ContainsKey avoids that exception.
        /// </summary>
        public static IDictionary<string, Hashtable> CodeFields { get => _codeFields; set => _codeFields = value; }

        /// <summary>
        /// Builds the mask table with a collection initializer, which calls Add for each pair. A
        /// repeated key would throw ArgumentException inside the static constructor and leave the
        /// whole class unusable.
        /// </summary>
        static void LoadMaskedFields()
        {
            // Keys are compared with the default string comparer, which is case-sensitive. "placa"
            // therefore matches the lowercase element segment of veicTransp.placa and
            // reboque.placa, but not "Placa".
            _maskedFields = new Dictionary<string, MaskTypeEnum>
            {
                { "CNPJ", MaskTypeEnum.CNPJ },
                { "CPF", MaskTypeEnum.CPF },
                { "CEP", MaskTypeEnum.CEP },
                { "placa", MaskTypeEnum.Plate },
                { "dhEmi", MaskTypeEnum.DateTime },
                { "dhSaiEnt", MaskTypeEnum.DateTime },
                { "dVenc", MaskTypeEnum.Date },
                { "dFab", MaskTypeEnum.Date },
                { "dVal", MaskTypeEnum.Date },
                { "dhCont", MaskTypeEnum.DateTime },
            };
        }

        /// <summary>
        /// Maps the names of groups under an item to value-object types from the NFe400 namespace.
        /// Keys use the same case as the parent segment of item attribute keys, for example "adi"
        /// beside "adi.nAdicao". As with the masks, the initializer throws during type
        /// initialization on a repeated key.
        /// </summary>
        static void LoadTypes()
        {
            _itemManagerArrayListTypes = new Dictionary<string, Type>
            {
                { "DI", typeof(NFeDI400VO) },
                { "arma", typeof(NFeArma400VO) },
                { "origComb", typeof(NFeOrigComb400VO) },
                { "med", typeof(NFeMed400VO) },
                { "adi", typeof(NFeAdi400VO) },
                { "dynamicField", typeof(NFeDynamicField400VO) },
                { "detExport", typeof(NFeDetExport400VO) },
                { "rastro", typeof(NFeRastro400VO) },
                { "gCred", typeof(NFegCred400VO) }
            };
        }

        /// <summary>
        /// Same shape as LoadTypes, but for groups that belong to the document as a whole. The two
        /// type tables share no key, so a caller that checks both gets at most one match for a
        /// name.
        /// </summary>
        static void LoadGlobalTypes()
        {
            // Each key matches a parent segment in the global attribute table, except NFref, which
            // has no attribute keys there. For example, "detPag" pairs NFePagamento400VO with the
            // detPag keys.
            _globalManagerArrayListTypes = new Dictionary<string, Type>
            {
                { "NFref", typeof(NFRef400VO) },
                { "reboque", typeof(NFeReboque400VO) },
                { "vol", typeof(NFeVolume400VO) },
                { "lacres", typeof(NFeLacre400VO) },
                { "dup", typeof(NFeDuplicata400VO) },
                { "obsCont", typeof(NFeObsCont400VO) },
                { "obsFisco", typeof(NFeObsFisco400VO) },
                { "procRef", typeof(NFeProcRef400VO) },
                { "forDia", typeof(NFeCanaForDia400VO) },
                { "deduc", typeof(NFeCanaDeduc400VO) },
                { "detPag", typeof(NFePagamento400VO) }
            };
        }

        /// <summary>
        /// Fills the global attribute table by indexer assignment instead of Add, so a key written
        /// twice keeps the last value and nothing throws. Values are underscore-joined identifiers
        /// that mostly spell a longer path, as in transporta.xNome becoming
        /// TRANSP_TRANSPORTA_XNOME.
        /// </summary>
        static void LoadGlobalAttributes()
        {
            // A plain Dictionary with the default comparer, so every lookup needs the exact key,
            // including case and the dot. "COMPRA.xPed" or "xPed" alone has no entry.
            _globalManagerAttributes = new Dictionary<string, string>();

            // These cana entries cover the group's single values. The repeating children forDia
            // and deduc have their own keys just below, and LoadGlobalTypes pairs them with
            // NFeCanaForDia400VO and NFeCanaDeduc400VO.
            _globalManagerAttributes["cana.safra"] = "CANA_SAFRA";
            _globalManagerAttributes["cana.ref"] = "CANA_REF";
            _globalManagerAttributes["cana.qTotMes"] = "CANA_QTOTMES";
            _globalManagerAttributes["cana.qTotAnt"] = "CANA_QTOTANT";
            _globalManagerAttributes["cana.qTotGer"] = "CANA_QTOTGER";
            _globalManagerAttributes["cana.vFor"] = "CANA_VFOR";
            _globalManagerAttributes["cana.vTotDed"] = "CANA_VTOTDED";
            _globalManagerAttributes["cana.vLiqFor"] = "CANA_VLIQFOR";
            // forDia and deduc keep their own names as parent segments, while their identifiers
            // carry the CANA_ prefix. A key holds only the nearest group name, not the full path.
            _globalManagerAttributes["forDia.qtde"] = "CANA_FORDIA_QTDE";
            _globalManagerAttributes["deduc.xDed"] = "CANA_DEDUC_XDED";
            _globalManagerAttributes["deduc.vDed"] = "CANA_DEDUC_VDED";
            _globalManagerAttributes["compra.xNEmp"] = "COMPRA_XNEMP";
            _globalManagerAttributes["compra.xPed"] = "COMPRA_XPED";
            _globalManagerAttributes["compra.xCont"] = "COMPRA_XCONT";
            _globalManagerAttributes["exporta.UFSaidaPais"] = "EXPORTA_UFSAIDAPAIS";
            _globalManagerAttributes["exporta.xLocExporta"] = "EXPORTA_XLOCEXPORTA";
            _globalManagerAttributes["exporta.xLocDespacho"] = "EXPORTA_XLOCDESPACHO";
            // infAdic has its own values here. obsCont, obsFisco and procRef use their own names
            // as parent segment, although their identifiers also start with INFADIC_.
            _globalManagerAttributes["infAdic.infAdFisco"] = "INFADIC_INFADFISCO";
            _globalManagerAttributes["infAdic.infCpl"] = "INFADIC_INFCPL";
            _globalManagerAttributes["obsCont.xTexto"] = "INFADIC_OBSCONT_XTEXTO";
            _globalManagerAttributes["obsCont.xCampo"] = "INFADIC_OBSCONT_XCAMPO";
            _globalManagerAttributes["obsFisco.xTexto"] = "INFADIC_OBSFISCO_XTEXTO";
            _globalManagerAttributes["obsFisco.xCampo"] = "INFADIC_OBSFISCO_XCAMPO";
            _globalManagerAttributes["procRef.nProc"] = "INFADIC_PROCREF_NPROC";
            _globalManagerAttributes["procRef.indProc"] = "INFADIC_PROCREF_INDPROC";
            // fat and dup values share the COBR_ prefix. dup.dVenc ends in dVenc, which the mask
            // table maps to Date. In the same way, many keys below end in CNPJ, CPF or CEP, all
            // names that the mask table covers.
            _globalManagerAttributes["fat.nFat"] = "COBR_FAT_NFAT";
            _globalManagerAttributes["fat.vOrig"] = "COBR_FAT_VORIG";
            _globalManagerAttributes["fat.vDesc"] = "COBR_FAT_VDESC";
            _globalManagerAttributes["fat.vLiq"] = "COBR_FAT_VLIQ";
            _globalManagerAttributes["dup.nDup"] = "COBR_DUP_NDUP";
            _globalManagerAttributes["dup.dVenc"] = "COBR_DUP_DVENC";
            _globalManagerAttributes["dup.vDup"] = "COBR_DUP_VDUP";
            // This key has parent dup, but its identifier has no DUP segment. It stays apart from
            // detPag.tPag because the parents differ and the comparison is case-sensitive.
            _globalManagerAttributes["dup.TPPag"] = "COBR_TPPAG";
            // pag.vTroco is a single value under pag. The detPag keys below share their parent
            // name with the detPag entry in the global type table, and the card keys use their own
            // CARD_ prefix, not DETPAG_.
            _globalManagerAttributes["pag.vTroco"] = "PAG_VTROCO";
            _globalManagerAttributes["detPag.tPag"] = "DETPAG_TPAG";
            _globalManagerAttributes["detPag.vPag"] = "DETPAG_VPAG";
            _globalManagerAttributes["detPag.indPag"] = "DETPAG_INDPAG";
            _globalManagerAttributes["detPag.xPag"] = "DETPAG_XPAG";
            _globalManagerAttributes["detPag.dPag"] = "DETPAG_DPAG";
            _globalManagerAttributes["detPag.CNPJPag"] = "DETPAG_CNPJPAG";
            _globalManagerAttributes["detPag.UFPag"] = "DETPAG_UFPAG";
            _globalManagerAttributes["card.tpIntegra"] = "CARD_TPINTEGRA";
            _globalManagerAttributes["card.CNPJ"] = "CARD_CNPJ";
            _globalManagerAttributes["card.tBand"] = "CARD_TBAND";
            _globalManagerAttributes["card.cAut"] = "CARD_CAUT";
            _globalManagerAttributes["card.CNPJReceb"] = "CARD_CNPJRECEB";
            _globalManagerAttributes["card.idTermPag"] = "CARD_IDTERMPAG";
            _globalManagerAttributes["infIntermed.CNPJ"] = "INFINTERMED_CNPJ";
            _globalManagerAttributes["infIntermed.idCadIntTran"] = "INFINTERMED_IDCADINTTRAN";
            // transp's own values sit under TRANSP_. Each nested group (transporta, retTransp,
            // veicTransp, reboque, vol and lacres) adds its name as a second segment of the
            // identifier, but the key still names only the nearest group.
            _globalManagerAttributes["transp.modFrete"] = "TRANSP_MODFRETE";
            _globalManagerAttributes["transp.vagao"] = "TRANSP_VAGAO";
            _globalManagerAttributes["transp.balsa"] = "TRANSP_BALSA";
            _globalManagerAttributes["transporta.CNPJ"] = "TRANSP_TRANSPORTA_CNPJ";
            _globalManagerAttributes["transporta.CPF"] = "TRANSP_TRANSPORTA_CPF";
            _globalManagerAttributes["transporta.xNome"] = "TRANSP_TRANSPORTA_XNOME";
            _globalManagerAttributes["transporta.IE"] = "TRANSP_TRANSPORTA_IE";
            _globalManagerAttributes["transporta.xEnder"] = "TRANSP_TRANSPORTA_XENDER";
            _globalManagerAttributes["transporta.xMun"] = "TRANSP_TRANSPORTA_XMUN";
            _globalManagerAttributes["transporta.UF"] = "TRANSP_TRANSPORTA_UF";
            _globalManagerAttributes["retTransp.vServ"] = "TRANSP_RETTRANSP_VSERV";
            _globalManagerAttributes["retTransp.vBCRet"] = "TRANSP_RETTRANSP_VBCRET";
            _globalManagerAttributes["retTransp.pICMSRet"] = "TRANSP_RETTRANSP_PICMSRET";
            _globalManagerAttributes["retTransp.vICMSRet"] = "TRANSP_RETTRANSP_VICMSRET";
            _globalManagerAttributes["retTransp.CFOP"] = "TRANSP_RETTRANSP_CFOP";
            _globalManagerAttributes["retTransp.cMunFG"] = "TRANSP_RETTRANSP_CMUNFG";
            _globalManagerAttributes["veicTransp.placa"] = "TRANSP_VEICTRANSP_PLACA";
            _globalManagerAttributes["veicTransp.UF"] = "TRANSP_VEICTRANSP_UF";
            _globalManagerAttributes["veicTransp.RNTC"] = "TRANSP_VEICTRANSP_RNTC";
            // reboque repeats the placa, UF and RNTC element names of veicTransp. The different
            // parent segment keeps the keys distinct and sends each one to its own identifier.
            _globalManagerAttributes["reboque.placa"] = "TRANSP_REBOQUE_PLACA";
            _globalManagerAttributes["reboque.UF"] = "TRANSP_REBOQUE_UF";
            _globalManagerAttributes["reboque.RNTC"] = "TRANSP_REBOQUE_RNTC";
            _globalManagerAttributes["vol.qVol"] = "TRANSP_VOL_QVOL";
            _globalManagerAttributes["vol.esp"] = "TRANSP_VOL_ESP";
            _globalManagerAttributes["vol.marca"] = "TRANSP_VOL_MARCA";
            _globalManagerAttributes["vol.nVol"] = "TRANSP_VOL_NVOL";
            _globalManagerAttributes["vol.pesoL"] = "TRANSP_VOL_PESOL";
            _globalManagerAttributes["vol.pesoB"] = "TRANSP_VOL_PESOB";
            // lacres.nLacre maps to an identifier under TRANSP_VOL_ with no LACRES segment. Keys
            // and identifiers do not always mirror each other, so neither can be derived from the
            // other.
            _globalManagerAttributes["lacres.nLacre"] = "TRANSP_VOL_NLACRE";
            // The totals groups start with TOTAL_ followed by the group name. ICMSTot.vIPIDevol
            // here and IPI.vIPIDevol in the item table end in the same element name but map to
            // different identifiers.
            _globalManagerAttributes["ICMSTot.vBC"] = "TOTAL_ICMSTOT_VBC";
            _globalManagerAttributes["ICMSTot.vICMS"] = "TOTAL_ICMSTOT_VICMS";
            _globalManagerAttributes["ICMSTot.vICMSDeson"] = "TOTAL_ICMSTOT_VICMSDESON";
            _globalManagerAttributes["ICMSTot.vFCPUFDest"] = "TOTAL_ICMSTOT_VFCPUFDEST";
            _globalManagerAttributes["ICMSTot.vICMSUFDest"] = "TOTAL_ICMSTOT_VICMSUFDEST";
            _globalManagerAttributes["ICMSTot.vICMSUFRemet"] = "TOTAL_ICMSTOT_VICMSUFREMET";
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
            _globalManagerAttributes["ICMSTot.vFCP"] = "TOTAL_ICMSTOT_VFCP";
            _globalManagerAttributes["ICMSTot.vFCPST"] = "TOTAL_ICMSTOT_VFCPST";
            _globalManagerAttributes["ICMSTot.vFCPSTRet"] = "TOTAL_ICMSTOT_VFCPSTRET";
            _globalManagerAttributes["ICMSTot.vIPIDevol"] = "TOTAL_ICMSTOT_VIPIDEVOL";
            _globalManagerAttributes["ICMSTot.qBCMono"] = "TOTAL_ICMSTOT_QBCMONO";
            _globalManagerAttributes["ICMSTot.vICMSMono"] = "TOTAL_ICMSTOT_VICMSMONO";
            _globalManagerAttributes["ICMSTot.qBCMonoReten"] = "TOTAL_ICMSTOT_QBCMONORETEN";
            _globalManagerAttributes["ICMSTot.vICMSMonoReten"] = "TOTAL_ICMSTOT_VICMSMONORETEN";
            _globalManagerAttributes["ICMSTot.vICMSMonoRet"] = "TOTAL_ICMSTOT_VICMSMONORET";
            // ISSQNtot is spelled with a lowercase "tot", unlike ICMSTot and ISTot. Keys must be
            // written exactly this way because the dictionary compares case-sensitively.
            _globalManagerAttributes["ISSQNtot.vServ"] = "TOTAL_ISSQNTOT_VSERV";
            _globalManagerAttributes["ISSQNtot.vBC"] = "TOTAL_ISSQNTOT_VBC";
            _globalManagerAttributes["ISSQNtot.vISS"] = "TOTAL_ISSQNTOT_VISS";
            _globalManagerAttributes["ISSQNtot.vPIS"] = "TOTAL_ISSQNTOT_VPIS";
            _globalManagerAttributes["ISSQNtot.vCOFINS"] = "TOTAL_ISSQNTOT_VCOFINS";
            _globalManagerAttributes["ISSQNtot.dCompet"] = "TOTAL_ISSQNTOT_DCOMPET";
            _globalManagerAttributes["ISSQNtot.vDeducao"] = "TOTAL_ISSQNTOT_VDEDUCAO";
            _globalManagerAttributes["ISSQNtot.vOutro"] = "TOTAL_ISSQNTOT_VOUTRO";
            _globalManagerAttributes["ISSQNtot.vDescIncond"] = "TOTAL_ISSQNTOT_VDESCINCOND";
            _globalManagerAttributes["ISSQNtot.vDescCond"] = "TOTAL_ISSQNTOT_VDESCCOND";
            _globalManagerAttributes["ISSQNtot.vISSRet"] = "TOTAL_ISSQNTOT_VISSRET";
            _globalManagerAttributes["ISSQNtot.cRegTrib"] = "TOTAL_ISSQNTOT_CREGTRIB";
            _globalManagerAttributes["retTrib.vRetPIS"] = "TOTAL_RETTRIB_VRETPIS";
            _globalManagerAttributes["retTrib.vRetCOFINS"] = "TOTAL_RETTRIB_VRETCOFINS";
            _globalManagerAttributes["retTrib.vRetCSLL"] = "TOTAL_RETTRIB_VRETCSLL";
            _globalManagerAttributes["retTrib.vBCIRRF"] = "TOTAL_RETTRIB_VBCIRRF";
            _globalManagerAttributes["retTrib.vIRRF"] = "TOTAL_RETTRIB_VIRRF";
            _globalManagerAttributes["retTrib.vBCRetPrev"] = "TOTAL_RETTRIB_VBCRETPREV";
            _globalManagerAttributes["retTrib.vRetPrev"] = "TOTAL_RETTRIB_VRETPREV";
            // total.vNFTot maps to an identifier with no group segment after TOTAL_, unlike the
            // other totals.
            _globalManagerAttributes["total.vNFTot"] = "TOTAL_VNFTOT";
            _globalManagerAttributes["ISTot.vIS"] = "TOTAL_ISTOT_VIS";
            // gCBS.vCBS, gIBSUF.vIBSUF and gIBSMun.vIBSMun also exist in the item table with
            // DET_IMPOSTO_ identifiers. The same key therefore gives a total identifier here and a
            // per-item identifier there.
            _globalManagerAttributes["gIBS.vIBS"] = "TOTAL_IBSCBSTOT_GIBS_VIBS";
            _globalManagerAttributes["gCBS.vCBS"] = "TOTAL_IBSCBSTOT_GCBS_VCBS";
            _globalManagerAttributes["gIBSUF.vIBSUF"] = "TOTAL_IBSCBSTOT_GIBS_GIBSUF_VIBSUF";
            _globalManagerAttributes["gIBSMun.vIBSMun"] = "TOTAL_IBSCBSTOT_GIBS_GIBSMUN_VIBSMUN";
            // gMono's four keys sit under TOTAL_IBSCBSTOT_GMONO_, and no item key uses a gMono
            // parent.
            _globalManagerAttributes["gMono.vIBSMono"] = "TOTAL_IBSCBSTOT_GMONO_VIBSMONO";
            _globalManagerAttributes["gMono.vCBSMono"] = "TOTAL_IBSCBSTOT_GMONO_VCBSMONO";
            _globalManagerAttributes["gMono.vIBSMonoReten"] = "TOTAL_IBSCBSTOT_GMONO_VIBSMONORETEN";
            _globalManagerAttributes["gMono.vCBSMonoReten"] = "TOTAL_IBSCBSTOT_GMONO_VCBSMONORETEN";
            // entrega and retirada hold the same sixteen element names, each sent to its own
            // prefix. A key built with the wrong parent lands in the other group instead of
            // throwing.
            _globalManagerAttributes["entrega.CNPJ"] = "ENTREGA_CNPJ";
            _globalManagerAttributes["entrega.CPF"] = "ENTREGA_CPF";
            _globalManagerAttributes["entrega.xLgr"] = "ENTREGA_XLGR";
            _globalManagerAttributes["entrega.nro"] = "ENTREGA_NRO";
            _globalManagerAttributes["entrega.xCpl"] = "ENTREGA_XCPL";
            _globalManagerAttributes["entrega.xBairro"] = "ENTREGA_XBAIRRO";
            _globalManagerAttributes["entrega.cMun"] = "ENTREGA_CMUN";
            _globalManagerAttributes["entrega.xMun"] = "ENTREGA_XMUN";
            _globalManagerAttributes["entrega.UF"] = "ENTREGA_UF";
            _globalManagerAttributes["entrega.xNome"] = "ENTREGA_XNOME";
            _globalManagerAttributes["entrega.CEP"] = "ENTREGA_CEP";
            _globalManagerAttributes["entrega.cPais"] = "ENTREGA_CPAIS";
            _globalManagerAttributes["entrega.xPais"] = "ENTREGA_XPAIS";
            _globalManagerAttributes["entrega.fone"] = "ENTREGA_FONE";
            _globalManagerAttributes["entrega.email"] = "ENTREGA_EMAIL";
            _globalManagerAttributes["entrega.IE"] = "ENTREGA_IE";
            _globalManagerAttributes["retirada.CNPJ"] = "RETIRADA_CNPJ";
            _globalManagerAttributes["retirada.CPF"] = "RETIRADA_CPF";
            _globalManagerAttributes["retirada.xLgr"] = "RETIRADA_XLGR";
            _globalManagerAttributes["retirada.nro"] = "RETIRADA_NRO";
            _globalManagerAttributes["retirada.xCpl"] = "RETIRADA_XCPL";
            _globalManagerAttributes["retirada.xBairro"] = "RETIRADA_XBAIRRO";
            _globalManagerAttributes["retirada.cMun"] = "RETIRADA_CMUN";
            _globalManagerAttributes["retirada.xMun"] = "RETIRADA_XMUN";
            _globalManagerAttributes["retirada.UF"] = "RETIRADA_UF";
            _globalManagerAttributes["retirada.xNome"] = "RETIRADA_XNOME";
            _globalManagerAttributes["retirada.CEP"] = "RETIRADA_CEP";
            _globalManagerAttributes["retirada.cPais"] = "RETIRADA_CPAIS";
            _globalManagerAttributes["retirada.xPais"] = "RETIRADA_XPAIS";
            _globalManagerAttributes["retirada.fone"] = "RETIRADA_FONE";
            _globalManagerAttributes["retirada.email"] = "RETIRADA_EMAIL";
            _globalManagerAttributes["retirada.IE"] = "RETIRADA_IE";
            // dest's own values and its address group enderDest use separate parent segments,
            // while both identifier sets share DEST_. dest.indIEDest comes after the enderDest
            // block but still has the dest parent.
            _globalManagerAttributes["dest.CNPJ"] = "DEST_CNPJ";
            _globalManagerAttributes["dest.CPF"] = "DEST_CPF";
            _globalManagerAttributes["dest.idEstrangeiro"] = "DEST_IDESTRANGEIRO";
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
            _globalManagerAttributes["enderDest.CEP"] = "DEST_ENDERDEST_CEP";
            _globalManagerAttributes["enderDest.cPais"] = "DEST_ENDERDEST_CPAIS";
            _globalManagerAttributes["enderDest.xPais"] = "DEST_ENDERDEST_XPAIS";
            _globalManagerAttributes["enderDest.fone"] = "DEST_ENDERDEST_FONE";
            _globalManagerAttributes["dest.indIEDest"] = "DEST_INDIEDEST";
            // avulsa.dEmi and avulsa.dPag look like dates, but they have no mask entry: dVenc,
            // dFab and dVal are the only Date keys in the mask table.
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
            // emit and enderEmit split the same way as dest and enderDest: two parents share one
            // EMIT_ prefix. The mask table covers the CNPJ, CPF and CEP element names here.
            _globalManagerAttributes["emit.CNPJ"] = "EMIT_CNPJ";
            _globalManagerAttributes["emit.CPF"] = "EMIT_CPF";
            _globalManagerAttributes["emit.xNome"] = "EMIT_XNOME";
            _globalManagerAttributes["emit.xFant"] = "EMIT_XFANT";
            _globalManagerAttributes["emit.IE"] = "EMIT_IE";
            _globalManagerAttributes["emit.IEST"] = "EMIT_IEST";
            _globalManagerAttributes["emit.IM"] = "EMIT_IM";
            _globalManagerAttributes["emit.CNAE"] = "EMIT_CNAE";
            _globalManagerAttributes["emit.CRT"] = "EMIT_CRT";
            _globalManagerAttributes["emit.tpRegimeIBSCBS"] = "EMIT_TPREGIMEIBSCBS";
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
            // ide has the most keys of any parent in this table. Its values use the IDE_ prefix,
            // except ide.descDocOriginal and ide.msgRePrint, whose identifiers have no prefix.
            _globalManagerAttributes["ide.cUF"] = "IDE_CUF";
            _globalManagerAttributes["ide.cNF"] = "IDE_CNF";
            _globalManagerAttributes["ide.natOp"] = "IDE_NATOP";
            _globalManagerAttributes["ide.mod"] = "IDE_MOD";
            _globalManagerAttributes["ide.serie"] = "IDE_SERIE";
            _globalManagerAttributes["ide.nNF"] = "IDE_NNF";
            // ide.dhEmi, ide.dhSaiEnt and ide.dhCont end in names that the mask table maps to
            // DateTime. ide.dEmi, ide.dSaiEnt and ide.hSaiEnt have no mask key.
            _globalManagerAttributes["ide.dhEmi"] = "IDE_DHEMI";
            _globalManagerAttributes["ide.dEmi"] = "IDE_DEMI";
            _globalManagerAttributes["ide.dhSaiEnt"] = "IDE_DHSAIENT";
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
            _globalManagerAttributes["ide.descDocOriginal"] = "DESC_DOC_ORIGINAL";
            _globalManagerAttributes["ide.msgRePrint"] = "MSG_REPRINT";
            _globalManagerAttributes["ide.idDest"] = "IDE_IDDEST";
            // These two assign ide.tpImp and ide.finNFe again with the same values as above.
            // Because this method uses the indexer, the second write replaces the first and the
            // entry count does not change.
            _globalManagerAttributes["ide.tpImp"] = "IDE_TPIMP";
            _globalManagerAttributes["ide.finNFe"] = "IDE_FINNFE";
            _globalManagerAttributes["ide.indFinal"] = "IDE_INDFINAL";
            _globalManagerAttributes["ide.indPres"] = "IDE_INDPRES";
            _globalManagerAttributes["ide.indIntermed"] = "IDE_INDINTERMED";
            // ide.cMunFGIBS is a separate key from ide.cMunFG. Lookups compare the whole string,
            // so one never matches the other by prefix.
            _globalManagerAttributes["ide.cMunFGIBS"] = "IDE_CMUNFGIBS";
            _globalManagerAttributes["ide.indMultaJuros"] = "IDE_INDMULTAJUROS";
            _globalManagerAttributes["ide.tipoNotaCredito"] = "IDE_TIPONOTACREDITO";
            // gCompraGov has no entry in the item attribute table or in either type table.
            _globalManagerAttributes["gCompraGov.tpCompraGov"] = "GCOMPRAGOV_TPCOMPRAGOV";
            _globalManagerAttributes["gCompraGov.pRedutor"] = "GCOMPRAGOV_PREDUTOR";
        }

        /// <summary>
        /// Builds the table that turns codes into display text. The outer key is an identifier
        /// taken from the attribute tables. Example: transp.modFrete gives TRANSP_MODFRETE, and
        /// modFreteValues["4"] then gives "4 - Próprio/Dest".
        /// </summary>
        static void LoadCodeFields()
        {
            _codeFields = new Dictionary<string, Hashtable>();

            // Codes are stored as strings, and Hashtable compares keys with Equals. A boxed int 0
            // therefore does not find the "0" entry and returns null. Codes 5 through 8 are
            // absent, so they also return null.
            Hashtable modFreteValues = new Hashtable();
            // Each text starts with its own code, so a value shown from this table still includes
            // the raw code.
            modFreteValues.Add("0", "0 - Remetente");
            modFreteValues.Add("1", "1 - Destinatário");
            modFreteValues.Add("2", "2 - Terceiros");
            modFreteValues.Add("3", "3 - Próprio/Rem");
            modFreteValues.Add("4", "4 - Próprio/Dest");
            modFreteValues.Add("9", "9 - Sem Frete");
            // Dictionary.Add throws on a repeated outer key, and Hashtable.Add throws on a
            // repeated code. A second TRANSP_MODFRETE table or a second "0" would make type
            // initialization fail.
            _codeFields.Add("TRANSP_MODFRETE", modFreteValues);
        }

        /// <summary>
        /// Fills the item attribute table by indexer, like LoadGlobalAttributes, so repeated keys
        /// overwrite without an error. prod.NCM is written twice with the same value and remains
        /// one entry. Item identifiers start with DET_, then the group path, then the element.
        /// </summary>
        static void LoadAttributes()
        {
            _itemManagerAttributes = new Dictionary<string, string>();

            // det.infAdProd is the only key whose parent is det itself. Every prod key uses prod
            // as parent and DET_PROD_ in its identifier.
            _itemManagerAttributes["det.infAdProd"] = "DET_INFADPROD";
            _itemManagerAttributes["prod.cProd"] = "DET_PROD_CPROD";
            _itemManagerAttributes["prod.cEAN"] = "DET_PROD_CEAN";
            _itemManagerAttributes["prod.xProd"] = "DET_PROD_XPROD";
            _itemManagerAttributes["prod.NCM"] = "DET_PROD_NCM";
            _itemManagerAttributes["prod.CEST"] = "DET_PROD_CEST";
            _itemManagerAttributes["prod.indEscala"] = "DET_PROD_INDESCALA";
            _itemManagerAttributes["prod.CNPJFab"] = "DET_PROD_CNPJFAB";
            _itemManagerAttributes["prod.cBenef"] = "DET_PROD_CBENEF";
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
            _itemManagerAttributes["prod.nFCI"] = "DET_PROD_NFCI";
            _itemManagerAttributes["prod.NCM"] = "DET_PROD_NCM";
            _itemManagerAttributes["prod.NVE"] = "DET_PROD_NVE";
            _itemManagerAttributes["prod.nRECOPI"] = "DET_PROD_NRECOPI";
            // rastro, DI, adi, detExport, med, arma and origComb each have attribute keys here and
            // a Type in the item type table under the same parent segment. rastro.dFab and
            // rastro.dVal end in names the mask table maps to Date.
            _itemManagerAttributes["rastro.nLote"] = "DET_PROD_RASTRO_NLOTE";
            _itemManagerAttributes["rastro.qLote"] = "DET_PROD_RASTRO_QLOTE";
            _itemManagerAttributes["rastro.dFab"] = "DET_PROD_RASTRO_DFAB";
            _itemManagerAttributes["rastro.dVal"] = "DET_PROD_RASTRO_DVAL";
            _itemManagerAttributes["rastro.cAgreg"] = "DET_PROD_RASTRO_CAGREG";
            // DI.tpIntermedio maps to an identifier spelled TPINTERMEDIARIO. Identifiers are
            // stored strings, not derived from keys, so a search by identifier must use the exact
            // stored text.
            _itemManagerAttributes["DI.nDI"] = "DET_PROD_DI_NDI";
            _itemManagerAttributes["DI.dDI"] = "DET_PROD_DI_DDI";
            _itemManagerAttributes["DI.xLocDesemb"] = "DET_PROD_DI_XLOCDESEMB";
            _itemManagerAttributes["DI.UFDesemb"] = "DET_PROD_DI_UFDESEMB";
            _itemManagerAttributes["DI.dDesemb"] = "DET_PROD_DI_DDESEMB";
            _itemManagerAttributes["DI.cExportador"] = "DET_PROD_DI_CEXPORTADOR";
            _itemManagerAttributes["DI.tpViaTransp"] = "DET_PROD_DI_TPVIATRANSP";
            _itemManagerAttributes["DI.vAFRMM"] = "DET_PROD_DI_VAFRMM";
            _itemManagerAttributes["DI.tpIntermedio"] = "DET_PROD_DI_TPINTERMEDIARIO";
            _itemManagerAttributes["DI.CNPJ"] = "DET_PROD_DI_CNPJ";
            _itemManagerAttributes["DI.CPF"] = "DET_PROD_DI_CPF";
            _itemManagerAttributes["DI.UFTerceiro"] = "DET_PROD_DI_UFTERCEIRO";
            // The adi identifiers nest under DET_PROD_DI_ADI_, even though the key's parent is
            // only adi.
            _itemManagerAttributes["adi.nAdicao"] = "DET_PROD_DI_ADI_NADICAO";
            _itemManagerAttributes["adi.nSeqAdic"] = "DET_PROD_DI_ADI_NSEQADIC";
            _itemManagerAttributes["adi.cFabricante"] = "DET_PROD_DI_ADI_CFABRICANTE";
            _itemManagerAttributes["adi.vDescDI"] = "DET_PROD_DI_ADI_VDESCDI";
            _itemManagerAttributes["adi.nDraw"] = "DET_PROD_DI_ADI_NDRAW";
            _itemManagerAttributes["detExport.nDraw"] = "DET_PROD_DETEXPORT_NDRAW";
            // exportInd identifiers nest under DET_PROD_DETEXPORT_EXP_. detExport itself has only
            // nDraw here.
            _itemManagerAttributes["exportInd.nRE"] = "DET_PROD_DETEXPORT_EXP_NRE";
            _itemManagerAttributes["exportInd.chNFe"] = "DET_PROD_DETEXPORT_EXP_CHNFE";
            _itemManagerAttributes["exportInd.qExport"] = "DET_PROD_DETEXPORT_EXP_QEXPORT";
            // veicProd has no entry in the item type table, unlike arma and med. All its
            // identifiers sit under DET_PROD_VEICPROD_.
            _itemManagerAttributes["veicProd.tpOp"] = "DET_PROD_VEICPROD_TPOP";
            _itemManagerAttributes["veicProd.chassi"] = "DET_PROD_VEICPROD_CHASSI";
            _itemManagerAttributes["veicProd.cCor"] = "DET_PROD_VEICPROD_CCOR";
            _itemManagerAttributes["veicProd.xCor"] = "DET_PROD_VEICPROD_XCOR";
            _itemManagerAttributes["veicProd.pot"] = "DET_PROD_VEICPROD_POT";
            _itemManagerAttributes["veicProd.cilin"] = "DET_PROD_VEICPROD_CILIN";
            _itemManagerAttributes["veicProd.pesoL"] = "DET_PROD_VEICPROD_PESOL";
            _itemManagerAttributes["veicProd.pesoB"] = "DET_PROD_VEICPROD_PESOB";
            _itemManagerAttributes["veicProd.nSerie"] = "DET_PROD_VEICPROD_NSERIE";
            _itemManagerAttributes["veicProd.tpComb"] = "DET_PROD_VEICPROD_TPCOMB";
            _itemManagerAttributes["veicProd.nMotor"] = "DET_PROD_VEICPROD_NMOTOR";
            _itemManagerAttributes["veicProd.CMT"] = "DET_PROD_VEICPROD_CMT";
            _itemManagerAttributes["veicProd.dist"] = "DET_PROD_VEICPROD_DIST";
            _itemManagerAttributes["veicProd.anoMod"] = "DET_PROD_VEICPROD_ANOMOD";
            _itemManagerAttributes["veicProd.anoFab"] = "DET_PROD_VEICPROD_ANOFAB";
            _itemManagerAttributes["veicProd.tpPint"] = "DET_PROD_VEICPROD_TPPINT";
            _itemManagerAttributes["veicProd.tpVeic"] = "DET_PROD_VEICPROD_TPVEIC";
            _itemManagerAttributes["veicProd.espVeic"] = "DET_PROD_VEICPROD_ESPVEIC";
            _itemManagerAttributes["veicProd.VIN"] = "DET_PROD_VEICPROD_VIN";
            _itemManagerAttributes["veicProd.condVeic"] = "DET_PROD_VEICPROD_CONDVEIC";
            _itemManagerAttributes["veicProd.cMod"] = "DET_PROD_VEICPROD_CMOD";
            _itemManagerAttributes["veicProd.cCorDENATRAN"] = "DET_PROD_VEICPROD_CCORDENATRAN";
            _itemManagerAttributes["veicProd.lota"] = "DET_PROD_VEICPROD_LOTA";
            _itemManagerAttributes["veicProd.tpRest"] = "DET_PROD_VEICPROD_TPREST";
            // med and arma keys each map under their own DET_PROD_ segment. Their parent names
            // match the "med" and "arma" keys of the item type table.
            _itemManagerAttributes["med.cProdANVISA"] = "DET_PROD_MED_CPRODANVISA";
            _itemManagerAttributes["med.xMotivoIsencao"] = "DET_PROD_MED_XMOTIVOISENCAO";
            _itemManagerAttributes["med.vPMC"] = "DET_PROD_MED_VPMC";
            _itemManagerAttributes["arma.tpArma"] = "DET_PROD_ARMA_TPARMA";
            _itemManagerAttributes["arma.nSerie"] = "DET_PROD_ARMA_NSERIE";
            _itemManagerAttributes["arma.nCano"] = "DET_PROD_ARMA_NCANO";
            _itemManagerAttributes["arma.descr"] = "DET_PROD_ARMA_DESCR";
            // The comb, CIDE, encerrante and origComb identifiers all share DET_PROD_COMB_. Of
            // these four parents, only origComb has a Type in the item table.
            _itemManagerAttributes["comb.cProdAnp"] = "DET_PROD_COMB_CPRODANP";
            _itemManagerAttributes["comb.CODIF"] = "DET_PROD_COMB_CODIF";
            _itemManagerAttributes["comb.qTemp"] = "DET_PROD_COMB_QTEMP";
            _itemManagerAttributes["comb.UFCons"] = "DET_PROD_COMB_UFCONS";
            _itemManagerAttributes["comb.pBio"] = "DET_PROD_COMB_PBIO";
            _itemManagerAttributes["comb.descANP"] = "DET_PROD_COMB_DESCANP";
            _itemManagerAttributes["comb.pGLP"] = "DET_PROD_COMB_PGLP";
            _itemManagerAttributes["comb.pGNn"] = "DET_PROD_COMB_PGNN";
            _itemManagerAttributes["comb.pGNi"] = "DET_PROD_COMB_PGNI";
            _itemManagerAttributes["comb.vPart"] = "DET_PROD_COMB_VPART";
            _itemManagerAttributes["CIDE.qBCProd"] = "DET_PROD_COMB_CIDE_QBCPROD";
            _itemManagerAttributes["CIDE.vAliqProd"] = "DET_PROD_COMB_CIDE_VALIQPROD";
            _itemManagerAttributes["CIDE.vCIDE"] = "DET_PROD_COMB_CIDE_VCIDE";
            _itemManagerAttributes["encerrante.nBico"] = "DET_PROD_COMB_ENCERRANTE_NBICO";
            _itemManagerAttributes["encerrante.nBomba"] = "DET_PROD_COMB_ENCERRANTE_NBOMBA";
            _itemManagerAttributes["encerrante.nTanque"] = "DET_PROD_COMB_ENCERRANTE_NTANQUE";
            _itemManagerAttributes["encerrante.vEncIni"] = "DET_PROD_COMB_ENCERRANTE_VENCINI";
            _itemManagerAttributes["encerrante.vEncFin"] = "DET_PROD_COMB_ENCERRANTE_VENCFIN";
            _itemManagerAttributes["origComb.indImport"] = "DET_PROD_COMB_ORIGCOMB_INDIMPORT";
            _itemManagerAttributes["origComb.cUFOrig"] = "DET_PROD_COMB_ORIGCOMB_CUFORIG";
            _itemManagerAttributes["origComb.pOrig"] = "DET_PROD_COMB_ORIGCOMB_PORIG";
            // imposto.vTotTrib shares its element name with ICMSTot.vTotTrib in the global table,
            // and each table returns its own identifier.
            _itemManagerAttributes["imposto.vTotTrib"] = "DET_IMPOSTO_VTOTTRIB";
            // Every ICMS variant, from ICMS00 through ICMSSN900, sends a shared element name to
            // one identifier. ICMS00.vBC, ICMS20.vBC and ICMSSN900.vBC all give
            // DET_IMPOSTO_ICMS_ICMS_VBC, so going from identifier back to key is ambiguous.
            _itemManagerAttributes["ICMS00.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS00.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS00.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS00.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS00.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS00.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS00.pFCP"] = "DET_IMPOSTO_ICMS_ICMS_pFCP";
            _itemManagerAttributes["ICMS00.vFCP"] = "DET_IMPOSTO_ICMS_ICMS_VFCP";
            // Variants differ only in which element names they list. ICMS02 has four keys, while
            // ICMS10 has eighteen.
            _itemManagerAttributes["ICMS02.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS02.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS02.adRemICMS"] = "DET_IMPOSTO_ICMS_ICMS_ADREMICMS";
            _itemManagerAttributes["ICMS02.vICMSMono"] = "DET_IMPOSTO_ICMS_ICMS_VICMSMONO";
            _itemManagerAttributes["ICMS10.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS10.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS10.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS10.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS10.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS10.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS10.vBCFCP"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCP";
            _itemManagerAttributes["ICMS10.pFCP"] = "DET_IMPOSTO_ICMS_ICMS_PFCP";
            _itemManagerAttributes["ICMS10.vFCP"] = "DET_IMPOSTO_ICMS_ICMS_VFCP";
            _itemManagerAttributes["ICMS10.pMVAST"] = "DET_IMPOSTO_ICMS_ICMS_PMVAST";
            _itemManagerAttributes["ICMS10.pRedBCST"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCST";
            _itemManagerAttributes["ICMS10.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMS10.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMS10.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMS10.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMS10.vBCFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPST";
            _itemManagerAttributes["ICMS10.pFCPST"] = "DET_IMPOSTO_ICMS_ICMS_PFCPST";
            _itemManagerAttributes["ICMS10.vFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VFCPST";
            _itemManagerAttributes["ICMS15.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS15.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS15.adRemICMS"] = "DET_IMPOSTO_ICMS_ICMS_ADREMICMS";
            _itemManagerAttributes["ICMS15.vICMSMono"] = "DET_IMPOSTO_ICMS_ICMS_VICMSMONO";
            _itemManagerAttributes["ICMS15.adRemICMSReten"] = "DET_IMPOSTO_ICMS_ICMS_ADREMICMSRETEN";
            _itemManagerAttributes["ICMS15.vICMSMonoReten"] = "DET_IMPOSTO_ICMS_ICMS_VICMSMONORETEN";
            _itemManagerAttributes["ICMS20.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS20.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS20.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS20.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS20.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS20.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS20.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";
            _itemManagerAttributes["ICMS20.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";
            _itemManagerAttributes["ICMS20.indDeduzDeson"] = "DET_IMPOSTO_ICMS_ICMS_INDDEDUZDESON";
            _itemManagerAttributes["ICMS20.vBCFCP"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCP";
            _itemManagerAttributes["ICMS20.pFCP"] = "DET_IMPOSTO_ICMS_ICMS_PFCP";
            _itemManagerAttributes["ICMS20.vFCP"] = "DET_IMPOSTO_ICMS_ICMS_VFCP";
            _itemManagerAttributes["ICMS30.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS30.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS30.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMS30.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMS30.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMS30.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMS30.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";
            _itemManagerAttributes["ICMS30.indDeduzDeson"] = "DET_IMPOSTO_ICMS_ICMS_INDDEDUZDESON";
            _itemManagerAttributes["ICMS30.vBCFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPST";
            _itemManagerAttributes["ICMS30.pFCPST"] = "DET_IMPOSTO_ICMS_ICMS_PFCPST";
            _itemManagerAttributes["ICMS30.vFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VFCPST";
            _itemManagerAttributes["ICMS40.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS40.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS40.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS40.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";
            _itemManagerAttributes["ICMS40.motDesICMS"] = "DET_IMPOSTO_ICMS_ICMS_MOTDESICMS";
            _itemManagerAttributes["ICMS40.indDeduzDeson"] = "DET_IMPOSTO_ICMS_ICMS_INDDEDUZDESON";
            _itemManagerAttributes["ICMS51.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS51.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS51.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS51.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS51.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS51.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS51.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";
            _itemManagerAttributes["ICMS51.vBCFCP"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCP";
            _itemManagerAttributes["ICMS51.pFCP"] = "DET_IMPOSTO_ICMS_ICMS_PFCP";
            _itemManagerAttributes["ICMS51.vFCP"] = "DET_IMPOSTO_ICMS_ICMS_VFCP";
            _itemManagerAttributes["ICMS53.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS53.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS53.qBCMono"] = "DET_IMPOSTO_ICMS_ICMS_QBCMONO";
            _itemManagerAttributes["ICMS53.adRemICMS"] = "DET_IMPOSTO_ICMS_ICMS_ADREMICMS";
            _itemManagerAttributes["ICMS53.vICMSMonoOp"] = "DET_IMPOSTO_ICMS_ICMS_VICMSMONOOP";
            _itemManagerAttributes["ICMS53.pDif"] = "DET_IMPOSTO_ICMS_ICMS_PDIF";
            _itemManagerAttributes["ICMS53.vICMSMonoDif"] = "DET_IMPOSTO_ICMS_ICMS_VICMSMONODIF";
            _itemManagerAttributes["ICMS53.vICMSMono"] = "DET_IMPOSTO_ICMS_ICMS_VICMSMONO";
            _itemManagerAttributes["ICMS53.qBCMonoDif"] = "DET_IMPOSTO_ICMS_ICMS_QBCMONODIF";
            _itemManagerAttributes["ICMS53.adRemICMSDif"] = "DET_IMPOSTO_ICMS_ICMS_ADREMICMSDIF";
            _itemManagerAttributes["ICMS60.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS60.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS60.vBCSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTRET";
            _itemManagerAttributes["ICMS60.vICMSSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTRET";
            _itemManagerAttributes["ICMS60.pST"] = "DET_IMPOSTO_ICMS_ICMS_PST";
            _itemManagerAttributes["ICMS60.vICMSSubstituto"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSUBSTITUTO";
            _itemManagerAttributes["ICMS60.vBCFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPSTRET";
            _itemManagerAttributes["ICMS60.pFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_PFCPSTRET";
            _itemManagerAttributes["ICMS60.vFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VFCPSTRET";
            _itemManagerAttributes["ICMS60.pRedBCEfet"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCEFET";
            _itemManagerAttributes["ICMS60.vBCEfet"] = "DET_IMPOSTO_ICMS_ICMS_VBCEFET";
            _itemManagerAttributes["ICMS60.pICMSEfet"] = "DET_IMPOSTO_ICMS_ICMS_PICMSEFET";
            _itemManagerAttributes["ICMS60.vICMSEfet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSEFET";
            _itemManagerAttributes["ICMS61.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS61.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS61.adRemICMSRet"] = "DET_IMPOSTO_ICMS_ICMS_ADREMICMSRET";
            _itemManagerAttributes["ICMS61.vICMSMonoRet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSMONORET";
            _itemManagerAttributes["ICMS70.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS70.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS70.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS70.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS70.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS70.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS70.vBCFCP"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCP";
            _itemManagerAttributes["ICMS70.pFCP"] = "DET_IMPOSTO_ICMS_ICMS_PFCP";
            _itemManagerAttributes["ICMS70.vFCP"] = "DET_IMPOSTO_ICMS_ICMS_VFCP";
            _itemManagerAttributes["ICMS70.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMS70.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMS70.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMS70.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMS70.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";
            _itemManagerAttributes["ICMS70.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";
            _itemManagerAttributes["ICMS70.indDeduzDeson"] = "DET_IMPOSTO_ICMS_ICMS_INDDEDUZDESON";
            _itemManagerAttributes["ICMS70.vBCFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPST";
            _itemManagerAttributes["ICMS70.pFCPST"] = "DET_IMPOSTO_ICMS_ICMS_PFCPST";
            _itemManagerAttributes["ICMS70.vFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VFCPST";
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
            _itemManagerAttributes["ICMS90.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";
            _itemManagerAttributes["ICMS90.indDeduzDeson"] = "DET_IMPOSTO_ICMS_ICMS_INDDEDUZDESON";
            _itemManagerAttributes["ICMS90.vBCFCP"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCP";
            _itemManagerAttributes["ICMS90.pFCP"] = "DET_IMPOSTO_ICMS_ICMS_PFCP";
            _itemManagerAttributes["ICMS90.vFCP"] = "DET_IMPOSTO_ICMS_ICMS_VFCP";
            _itemManagerAttributes["ICMS90.vBCFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPST";
            _itemManagerAttributes["ICMS90.pFCPST"] = "DET_IMPOSTO_ICMS_ICMS_PFCPST";
            _itemManagerAttributes["ICMS90.vFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VFCPST";
            // ICMSPart and ICMSST follow the same rule as the numbered variants: the variant name
            // is dropped and only the element name picks the identifier.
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
            _itemManagerAttributes["ICMSST.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSST.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMSST.vBCSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTRET";
            _itemManagerAttributes["ICMSST.vICMSSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTRET";
            _itemManagerAttributes["ICMSST.pST"] = "DET_IMPOSTO_ICMS_ICMS_PST";
            _itemManagerAttributes["ICMSST.vICMSSubstituto"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSUBSTITUTO";
            _itemManagerAttributes["ICMSST.vBCSTDest"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTDEST";
            _itemManagerAttributes["ICMSST.vICMSSTDest"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTDest";
            _itemManagerAttributes["ICMSST.pRedBCEfet"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCEFET";
            _itemManagerAttributes["ICMSST.vBCEfet"] = "DET_IMPOSTO_ICMS_ICMS_VBCEFET";
            _itemManagerAttributes["ICMSST.pICMSEfet"] = "DET_IMPOSTO_ICMS_ICMS_PICMSEFET";
            _itemManagerAttributes["ICMSST.vICMSEfet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSEFET";
            _itemManagerAttributes["ICMSST.vBCFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPSTRET";
            _itemManagerAttributes["ICMSST.pFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_PFCPSTRET";
            _itemManagerAttributes["ICMSST.vFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VFCPSTRET";
            // The ICMSSN variants use a CSOSN key, which maps to its own identifier and not to the
            // CST one used by the other variants.
            _itemManagerAttributes["ICMSSN101.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN101.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN101.pCredSN"] = "DET_IMPOSTO_ICMS_ICMS_PCREDSN";
            _itemManagerAttributes["ICMSSN101.vCredICMSSN"] = "DET_IMPOSTO_ICMS_ICMS_VCREDICMSSN";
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
            _itemManagerAttributes["ICMSSN201.vBCFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPST";
            _itemManagerAttributes["ICMSSN201.pFCPST"] = "DET_IMPOSTO_ICMS_ICMS_PFCPST";
            _itemManagerAttributes["ICMSSN201.vFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VFCPST";
            _itemManagerAttributes["ICMSSN202.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN202.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN202.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMSSN202.pMVAST"] = "DET_IMPOSTO_ICMS_ICMS_PMVAST";
            _itemManagerAttributes["ICMSSN202.pRedBCST"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCST";
            _itemManagerAttributes["ICMSSN202.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMSSN202.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMSSN202.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMSSN202.vBCFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPST";
            _itemManagerAttributes["ICMSSN202.pFCPST"] = "DET_IMPOSTO_ICMS_ICMS_PFCPST";
            _itemManagerAttributes["ICMSSN202.vFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VFCPST";
            _itemManagerAttributes["ICMSSN500.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMSSN500.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN500.vBCSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTRET";
            _itemManagerAttributes["ICMSSN500.vICMSSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTRET";
            _itemManagerAttributes["ICMSSN500.pST"] = "DET_IMPOSTO_ICMS_ICMS_PST";
            _itemManagerAttributes["ICMSSN500.vICMSSubstituto"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSUBSTITUTO";
            _itemManagerAttributes["ICMSSN500.vBCFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPSTRET";
            _itemManagerAttributes["ICMSSN500.pFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_PFCPSTRET";
            _itemManagerAttributes["ICMSSN500.vFCPSTRet"] = "DET_IMPOSTO_ICMS_ICMS_VFCPSTRET";
            _itemManagerAttributes["ICMSSN500.pRedBCEfet"] = "DET_IMPOSTO_ICMS_ICMS_PREDBCEFET";
            _itemManagerAttributes["ICMSSN500.vBCEfet"] = "DET_IMPOSTO_ICMS_ICMS_VBCEFET";
            _itemManagerAttributes["ICMSSN500.pICMSEfet"] = "DET_IMPOSTO_ICMS_ICMS_PICMSEFET";
            _itemManagerAttributes["ICMSSN500.vICMSEfet"] = "DET_IMPOSTO_ICMS_ICMS_VICMSEFET";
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
            _itemManagerAttributes["ICMSSN900.vBCFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VBCFCPST";
            _itemManagerAttributes["ICMSSN900.pFCPST"] = "DET_IMPOSTO_ICMS_ICMS_PFCPST";
            _itemManagerAttributes["ICMSSN900.vFCPST"] = "DET_IMPOSTO_ICMS_ICMS_VFCPST";
            // IPI's own values, IPITrib and IPINT each get their own segment in the identifier,
            // unlike the ICMS variants. IPITrib.CST and IPINT.CST therefore map to different
            // identifiers.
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
            // II keys map under DET_IMPOSTO_II_, and no II group name appears in the identifier
            // besides II.
            _itemManagerAttributes["II.vBC"] = "DET_IMPOSTO_II_VBC";
            _itemManagerAttributes["II.vDespAdu"] = "DET_IMPOSTO_II_VDESPADU";
            _itemManagerAttributes["II.vII"] = "DET_IMPOSTO_II_VII";
            _itemManagerAttributes["II.vIOF"] = "DET_IMPOSTO_II_VIOF";
            // Each PIS group keeps its name in the identifier, so PISAliq.vBC and PISOutr.vBC stay
            // apart. PISST sits beside PIS, giving DET_IMPOSTO_PISST_ with no PIS_ segment.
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
            _itemManagerAttributes["PISST.vBC"] = "DET_IMPOSTO_PISST_VBC";
            _itemManagerAttributes["PISST.pPIS"] = "DET_IMPOSTO_PISST_PPIS";
            _itemManagerAttributes["PISST.qBCProd"] = "DET_IMPOSTO_PISST_QBCPROD";
            _itemManagerAttributes["PISST.vAliqProd"] = "DET_IMPOSTO_PISST_VALIQPROD";
            _itemManagerAttributes["PISST.vPIS"] = "DET_IMPOSTO_PISST_VPIS";
            // COFINS mirrors the PIS layout key for key, with COFINS in place of PIS in both the
            // keys and the identifiers.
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
            _itemManagerAttributes["COFINSST.vBC"] = "DET_IMPOSTO_COFINSST_VBC";
            _itemManagerAttributes["COFINSST.pCOFINS"] = "DET_IMPOSTO_COFINSST_PCOFINS";
            _itemManagerAttributes["COFINSST.qBCProd"] = "DET_IMPOSTO_COFINSST_QBCPROD";
            _itemManagerAttributes["COFINSST.vAliqProd"] = "DET_IMPOSTO_COFINSST_VALIQPROD";
            _itemManagerAttributes["COFINSST.vCOFINS"] = "DET_IMPOSTO_COFINSST_VCOFINS";
            // ICMSUFDest values go under DET_IMPOSTO_ICMSUFDEST_. ICMSTot.vFCPUFDest and its two
            // neighbours in the global table share these element names.
            _itemManagerAttributes["ICMSUFDest.vBCUFDest"] = "DET_IMPOSTO_ICMSUFDEST_VBCUFDEST";
            _itemManagerAttributes["ICMSUFDest.pFCPUFDest"] = "DET_IMPOSTO_ICMSUFDEST_PFCPUFDEST";
            _itemManagerAttributes["ICMSUFDest.pICMSUFDest"] = "DET_IMPOSTO_ICMSUFDEST_PICMSUFDEST";
            _itemManagerAttributes["ICMSUFDest.pICMSInter"] = "DET_IMPOSTO_ICMSUFDEST_PICMSINTER";
            _itemManagerAttributes["ICMSUFDest.pICMSInterPart"] = "DET_IMPOSTO_ICMSUFDEST_PICMSINTERPART";
            _itemManagerAttributes["ICMSUFDest.vFCPUFDest"] = "DET_IMPOSTO_ICMSUFDEST_VFCPUFDEST";
            _itemManagerAttributes["ICMSUFDest.vICMSUFDest"] = "DET_IMPOSTO_ICMSUFDEST_VICMSUFDEST";
            _itemManagerAttributes["ICMSUFDest.vICMSUFRemet"] = "DET_IMPOSTO_ICMSUFDEST_VICMSUFREMET";
            // ISSQN keys keep the element names as written, and each identifier is the uppercase
            // form under DET_IMPOSTO_ISSQN_.
            _itemManagerAttributes["ISSQN.vBC"] = "DET_IMPOSTO_ISSQN_VBC";
            _itemManagerAttributes["ISSQN.vAliq"] = "DET_IMPOSTO_ISSQN_VALIQ";
            _itemManagerAttributes["ISSQN.vISSQN"] = "DET_IMPOSTO_ISSQN_VISSQN";
            _itemManagerAttributes["ISSQN.cMunFG"] = "DET_IMPOSTO_ISSQN_CMUNFG";
            _itemManagerAttributes["ISSQN.cListServ"] = "DET_IMPOSTO_ISSQN_CLISTSERV";
            _itemManagerAttributes["ISSQN.cSitTrib"] = "DET_IMPOSTO_ISSQN_CSITTRIB";
            // IS.pIS maps to DET_IMPOSTO_IS_PIS, a separate identifier from the PIS group. Every
            // PIS identifier carries a further segment, such as DET_IMPOSTO_PIS_PISALIQ_.
            _itemManagerAttributes["IS.vBCIS"] = "DET_IMPOSTO_IS_VBCIS";
            _itemManagerAttributes["IS.pIS"] = "DET_IMPOSTO_IS_PIS";
            _itemManagerAttributes["IS.vIS"] = "DET_IMPOSTO_IS_VIS";
            // From here the keys cover the IBSCBS groups. Their identifiers stack each group name,
            // so gIBSUF values sit under DET_IMPOSTO_IBSCBS_GIBSCBS_GIBSUF_.
            _itemManagerAttributes["IBSCBS.cClassTrib"] = "DET_IMPOSTO_IBSCBS_CCLASSTRIB";
            _itemManagerAttributes["gIBSCBS.vBC"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_VBC";
            _itemManagerAttributes["gIBSUF.pIBSUF"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GIBSUF_PIBSUF";
            // Some keys have three segments, such as gIBSUF.gRed.pAliqEfet. The dictionary treats
            // the dot as an ordinary character, so the whole string must match, and gRed.pAliqEfet
            // alone has no entry.
            _itemManagerAttributes["gIBSUF.gRed.pAliqEfet"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GIBSUF_GRED_PALIQEFET";
            _itemManagerAttributes["gIBSUF.vIBSUF"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GIBSUF_VIBSUF";
            _itemManagerAttributes["gIBSMun.pIBSMun"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GIBSMUN_PIBSMUN";
            _itemManagerAttributes["gIBSMun.gRed.pAliqEfet"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GIBSMUN_GRED_PALIQEFET";
            _itemManagerAttributes["gIBSMun.vIBSMun"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GIBSMUN_VIBSMUN";
            _itemManagerAttributes["gCBS.pCBS"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GCBS_PCBS";
            _itemManagerAttributes["gCBS.gRed.pAliqEfet"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GCBS_GRED_PALIQEFET";
            _itemManagerAttributes["gCBS.vCBS"] = "DET_IMPOSTO_IBSCBS_GIBSCBS_GCBS_VCBS";
             // These two writes go through the ItemManagerAttributes property, not the field. The
             // getter returns the dictionary created at the start of this method, so the entries
             // land in the same table. No outside code can swap that table before this runs,
             // because the static constructor finishes first.
             ItemManagerAttributes["impostoDevol.pDevol"] = "DET_IMPOSTODEVOL_PDEVOL";
            // The parent segment here is IPI, as for the IPI keys above, but the identifier is
            // under DET_IMPOSTODEVOL_ rather than DET_IMPOSTO_IPI_.
            ItemManagerAttributes["IPI.vIPIDevol"] = "DET_IMPOSTODEVOL_IPI_VIPIDEVOL";
        }
    }
}
