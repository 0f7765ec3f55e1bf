/*
 * Holds, as process-wide static tables, the lookup data used to translate NF-e 3.10 XML element
 * paths into flat field names, to choose display masks, to name the value-object type behind each
 * repeating group, and to turn stored codes into labels. The static constructor fills all six
 * tables once, before the class is first used. After that, every caller shares the same dictionary
 * instances through the static properties. Item-level keys such as "prod.vProd" yield names
 * beginning with "DET_". Document-level keys such as "emit.xNome" yield their own group prefixes.
 * A name produced by the attribute tables, such as "TRANSP_MODFRETE", is also the key into the
 * code-label table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe310;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;

namespace JalvaTec.eForms.DataServices.XmlData.Mappers
{
    /// <summary>
    /// Only static members exist here, so no instance is needed to use it. Every property returns
    /// the same shared dictionary to all callers. Adding, removing or replacing an entry through
    /// any getter or setter therefore changes the lookups seen by the whole process, not just by
    /// the caller that made the change.
    /// </summary>
    public class NFe310Mapper
    {
        /// <summary>
        /// Keyed by a bare XML field name with no group prefix, such as "CNPJ" or "dhEmi". The
        /// value is the mask kind to apply. A full dotted key like "dest.CNPJ" is not a key here.
        /// </summary>
        private static IDictionary<string, MaskTypeEnum> _maskedFields;
        /// <summary>
        /// Maps the group name of a repeating item-level block, such as "DI" or "arma", to the CLR
        /// Type of its value object. It holds Type objects, not instances.
        /// </summary>
        private static IDictionary<string, Type> _itemManagerArrayListTypes;
        /// <summary>
        /// Item-level path map. Keys are "group.field" strings, case-sensitive under the default
        /// comparer. Values are upper-case names that all begin with "DET_".
        /// </summary>
        private static IDictionary<string, string> _itemManagerAttributes;
        /// <summary>
        /// Document-level counterpart of _itemManagerArrayListTypes: it maps a repeating group such
        /// as "dup" or "vol" to the Type of its value object.
        /// </summary>
        private static IDictionary<string, Type> _globalManagerArrayListTypes;
        /// <summary>
        /// Document-level path map with the same "group.field" key form as the item map. Its values
        /// carry the block's own prefix, such as "EMIT_", "IDE_" or "TOTAL_", instead of "DET_".
        /// </summary>
        private static IDictionary<string, string> _globalManagerAttributes;
        /// <summary>
        /// Outer key is a mapped field name, such as "TRANSP_MODFRETE", not an XML path. The inner
        /// Hashtable maps a stored code string to its display label.
        /// </summary>
        private static IDictionary<string, Hashtable> _codeFields;

        #region Mapper
        /// <summary>
        /// The CLR runs this static constructor exactly once, before any static member is first
        /// touched. If any Load method throws here, for example because a collection initializer
        /// meets a duplicate key, the type fails to initialize. Every later use of the class then
        /// throws TypeInitializationException.
        /// </summary>
        static NFe310Mapper()
        {
            // Each Load method writes only its own field and reads none of the others, so the six
            // calls could run in any order. Each call replaces its field with a newly built
            // dictionary.
            LoadMaskedFields();
            LoadTypes();
            LoadAttributes();
            LoadGlobalTypes();
            LoadGlobalAttributes();
            LoadCodeFields();
        }

        /// <summary>
        /// The setter swaps the whole table for every caller. Assigning null leaves the field null,
        /// and later lookups through this property would then fail on a null reference.
        /// </summary>
        public static IDictionary<string, MaskTypeEnum> MaskedFields
        {
            get { return _maskedFields; }
            set { _maskedFields = value; }
        }

        /// <summary>
        /// Returns the shared item-level group-to-type table built by LoadTypes. Its keys match the
        /// text before the dot in item attribute keys; for example, "DI" pairs with "DI.nDI".
        /// </summary>
        public static IDictionary<string, Type> ItemManagerArrayListTypes
        {
            get { return _itemManagerArrayListTypes; }
            set { _itemManagerArrayListTypes = value; }
        }

        /// <summary>
        /// Returns the shared item path map built by LoadAttributes. A path that is not present has
        /// no mapping, and the Dictionary indexer throws KeyNotFoundException for a missing key,
        /// while TryGetValue returns false.
        /// </summary>
        public static IDictionary<string, string> ItemManagerAttributes
        {
            get { return _itemManagerAttributes; }
            set { _itemManagerAttributes = value; }
        }

        /// <summary>
        /// Returns the shared document-level group-to-type table built by LoadGlobalTypes.
        /// </summary>
        public static IDictionary<string, Type> GlobalManagerArrayListTypes
        {
            get { return _globalManagerArrayListTypes; }
            set { _globalManagerArrayListTypes = value; }
        }

        /// <summary>
        /// Returns the shared document-level path map built by LoadGlobalAttributes.
        /// </summary>
        public static IDictionary<string, string> GlobalManagerAttributes
        {
            get { return _globalManagerAttributes; }
            set { _globalManagerAttributes = value; }
        }

        /// <summary>
        /// Returns the shared code-label table built by LoadCodeFields. Look it up with a mapped
        /// name such as "TRANSP_MODFRETE", not with the XML path "transp.modFrete".
        /// </summary>
        public static IDictionary<string, Hashtable> CodeFields
        {
            get { return _codeFields; }
            set { _codeFields = value; }
        }

        /// <summary>
        /// Builds the mask table with nine entries. "CNPJ", "CPF" and "CEP" cover every block that
        /// has such a field, for example "emit.CNPJ" and "enderDest.CEP", once the text after the
        /// dot is used. "placa" serves both "veicTransp.placa" and "reboque.placa".
        /// </summary>
        private static void LoadMaskedFields()
        {
            // A collection initializer calls Add for each pair, so a repeated key here throws
            // ArgumentException inside the static constructor instead of overwriting the earlier
            // entry.
            _maskedFields = new Dictionary<string, MaskTypeEnum>
                                {
                                    {"CNPJ", MaskTypeEnum.CNPJ},
                                    {"CPF", MaskTypeEnum.CPF},
                                    {"CEP", MaskTypeEnum.CEP},
                                    {"placa", MaskTypeEnum.Plate},

                                    {"dhEmi", MaskTypeEnum.DateTime},
                                    {"dhSaiEnt", MaskTypeEnum.DateTime},
                                    {"dVenc", MaskTypeEnum.Date},
                                    {"dVal", MaskTypeEnum.Date},
                                    {"dhCont", MaskTypeEnum.DateTime}
                                };
        }

        /// <summary>
        /// Fills the item path map one key at a time with the indexer. Unlike Add, the indexer
        /// never throws on a repeated key: the last assignment wins. Blocks are grouped by comment
        /// in the same order as the item sections of the document: product, import declaration,
        /// export, vehicle, medicine, weapon, fuel, then each tax group.
        /// </summary>
        private static void LoadAttributes()
        {
            // A new Dictionary is created on each call, so the entries below are the complete
            // table, with no leftovers from an earlier one.
            _itemManagerAttributes = new Dictionary<string, string>();
            // PRODUTO
            _itemManagerAttributes["det.infAdProd"] = "DET_INFADPROD";
            // Product fields use the "prod." prefix and map to "DET_PROD_" plus the upper-cased
            // field name. For example, "prod.cProd" maps to "DET_PROD_CPROD".
            _itemManagerAttributes["prod.cProd"] = "DET_PROD_CPROD";
            _itemManagerAttributes["prod.cEAN"] = "DET_PROD_CEAN";
            _itemManagerAttributes["prod.xProd"] = "DET_PROD_XPROD";
            _itemManagerAttributes["prod.NCM"] = "DET_PROD_NCM";
            _itemManagerAttributes["prod.CEST"] = "DET_PROD_CEST";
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
            // "prod.NCM" was already set a few lines above with the same value. Because the
            // indexer overwrites, the table still ends up with one "prod.NCM" entry mapped to
            // "DET_PROD_NCM".
            _itemManagerAttributes["prod.NCM"] = "DET_PROD_NCM";
            _itemManagerAttributes["prod.NVE"] = "DET_PROD_NVE";
            _itemManagerAttributes["prod.nRECOPI"] = "DET_PROD_NRECOPI";
            // DI
            _itemManagerAttributes["DI.nDI"] = "DET_PROD_DI_NDI";
            // "DI" entries are item fields of a repeating group. Their group name is also a key in
            // _itemManagerArrayListTypes, where it points to NFeDI310VO.
            _itemManagerAttributes["DI.dDI"] = "DET_PROD_DI_DDI";
            _itemManagerAttributes["DI.xLocDesemb"] = "DET_PROD_DI_XLOCDESEMB";
            _itemManagerAttributes["DI.UFDesemb"] = "DET_PROD_DI_UFDESEMB";
            _itemManagerAttributes["DI.dDesemb"] = "DET_PROD_DI_DDESEMB";
            _itemManagerAttributes["DI.cExportador"] = "DET_PROD_DI_CEXPORTADOR";
            _itemManagerAttributes["DI.tpViaTransp"] = "DET_PROD_DI_TPVIATRANSP";
            _itemManagerAttributes["DI.vAFRMM"] = "DET_PROD_DI_VAFRMM";
            // Values here do not always spell the key in upper case: this key ends "tpIntermedio"
            // but its name ends "TPINTERMEDIARIO". Read the value from the table instead of
            // building it from the key.
            _itemManagerAttributes["DI.tpIntermedio"] = "DET_PROD_DI_TPINTERMEDIARIO";
            _itemManagerAttributes["DI.CNPJ"] = "DET_PROD_DI_CNPJ";
            _itemManagerAttributes["DI.UFTerceiro"] = "DET_PROD_DI_UFTERCEIRO";
            // The "adi" block sits under the DI block in the value names ("DET_PROD_DI_ADI_"), but
            // its key has only the "adi." prefix. It has its own entry in the item type table,
            // pointing to NFeAdi310VO.
            _itemManagerAttributes["adi.nAdicao"] = "DET_PROD_DI_ADI_NADICAO";
            _itemManagerAttributes["adi.nSeqAdic"] = "DET_PROD_DI_ADI_NSEQADIC";
            _itemManagerAttributes["adi.cFabricante"] = "DET_PROD_DI_ADI_CFABRICANTE";
            _itemManagerAttributes["adi.vDescDI"] = "DET_PROD_DI_ADI_VDESCDI";
            _itemManagerAttributes["adi.nDraw"] = "DET_PROD_DI_ADI_NDRAW";
            // DET_EXPORT
            _itemManagerAttributes["detExport.nDraw"] = "DET_PROD_DETEXPORT_NDRAW";
            // "exportInd." keys map under "DET_PROD_DETEXPORT_EXP_". Only "detExport" is listed as
            // a repeating group in the item type table, not "exportInd".
            _itemManagerAttributes["exportInd.nRE"] = "DET_PROD_DETEXPORT_EXP_NRE";
            _itemManagerAttributes["exportInd.chNFe"] = "DET_PROD_DETEXPORT_EXP_CHNFE";
            _itemManagerAttributes["exportInd.qExport"] = "DET_PROD_DETEXPORT_EXP_QEXPORT";
            // VEICULOS NOVOS
            _itemManagerAttributes["veicProd.tpOp"] = "DET_PROD_VEICPROD_TPOP";
            // Vehicle fields all share the "veicProd." prefix and the "DET_PROD_VEICPROD_" value
            // prefix. "veicProd" is not a repeating group in the type table.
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
            // MEDICAMENTOS
            _itemManagerAttributes["med.nLote"] = "DET_PROD_MED_NLOTE";
            // "med" is a repeating group whose type is NFeMed310VO. Its "dVal" field matches the
            // bare key "dVal" in the mask table, which gives it the Date mask.
            _itemManagerAttributes["med.qLote"] = "DET_PROD_MED_QLOTE";
            _itemManagerAttributes["med.dFab"] = "DET_PROD_MED_DFAB";
            _itemManagerAttributes["med.dVal"] = "DET_PROD_MED_DVAL";
            _itemManagerAttributes["med.vPMC"] = "DET_PROD_MED_VPMC";
            // ARMAS
            _itemManagerAttributes["arma.tpArma"] = "DET_PROD_ARMA_TPARMA";
            // "arma" is a repeating group whose type is NFeArma310VO. Its "nSerie" shares a field
            // name with "veicProd.nSerie", but the two keys map to different names.
            _itemManagerAttributes["arma.nSerie"] = "DET_PROD_ARMA_NSERIE";
            _itemManagerAttributes["arma.nCano"] = "DET_PROD_ARMA_NCANO";
            _itemManagerAttributes["arma.descr"] = "DET_PROD_ARMA_DESCR";
            // COMBUSTIVEIS
            _itemManagerAttributes["comb.cProdAnp"] = "DET_PROD_COMB_CPRODANP";
            // Fuel fields: "comb.", "CIDE." and "encerrante." keys all map under "DET_PROD_COMB_".
            // The CIDE and encerrante blocks add their own segment to the name.
            _itemManagerAttributes["comb.CODIF"] = "DET_PROD_COMB_CODIF";
            _itemManagerAttributes["comb.qTemp"] = "DET_PROD_COMB_QTEMP";
            _itemManagerAttributes["comb.UFCons"] = "DET_PROD_COMB_UFCONS";
            _itemManagerAttributes["comb.pMixGN"] = "DET_PROD_COMB_PMIXGN";
            // "CIDE.qBCProd" and "CIDE.vAliqProd" share field names with the PIS and COFINS
            // quantity groups below. The group prefix keeps each key distinct.
            _itemManagerAttributes["CIDE.qBCProd"] = "DET_PROD_COMB_CIDE_QBCPROD";
            _itemManagerAttributes["CIDE.vAliqProd"] = "DET_PROD_COMB_CIDE_VALIQPROD";
            _itemManagerAttributes["CIDE.vCIDE"] = "DET_PROD_COMB_CIDE_VCIDE";
            // "encerrante" fields go under "DET_PROD_COMB_ENCERRANTE_". "encerrante" is not listed
            // as a repeating group.
            _itemManagerAttributes["encerrante.nBico"] = "DET_PROD_COMB_ENCERRANTE_NBICO";
            _itemManagerAttributes["encerrante.nBomba"] = "DET_PROD_COMB_ENCERRANTE_NBOMBA";
            _itemManagerAttributes["encerrante.nTanque"] = "DET_PROD_COMB_ENCERRANTE_NTANQUE";
            _itemManagerAttributes["encerrante.vEncIni"] = "DET_PROD_COMB_ENCERRANTE_VENCINI";
            _itemManagerAttributes["encerrante.vEncFin"] = "DET_PROD_COMB_ENCERRANTE_VENCFIN";

            // IMPOSTO
            _itemManagerAttributes["imposto.vTotTrib"] = "DET_IMPOSTO_VTOTTRIB";
            // ICMS
            _itemManagerAttributes["ICMS00.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            // Every ICMS variant (ICMS00 through ICMS90, ICMSPart, ICMSST, and the ICMSSN ones)
            // maps its fields onto one shared set of "DET_IMPOSTO_ICMS_ICMS_" names. For example,
            // "ICMS00.vBC" and "ICMS70.vBC" both become "DET_IMPOSTO_ICMS_ICMS_VBC". The map is
            // many-to-one, so a name cannot be traced back to a single variant.
            _itemManagerAttributes["ICMS00.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS00.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS00.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS00.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS00.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";

            // ICMS10 repeats the ICMS00 fields and adds the substitution fields (pMVAST, pRedBCST,
            // modBCST, vBCST, pICMSST, vICMSST). These land in the same shared names that ICMS30,
            // ICMS70, ICMS90 and ICMSPart use.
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

            // ICMS20 adds pRedBC and vICMSDeson to the base fields. The vICMSDeson name is shared
            // with ICMS30, ICMS40, ICMS70 and ICMS90.
            _itemManagerAttributes["ICMS20.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS20.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS20.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS20.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS20.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS20.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS20.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";
            _itemManagerAttributes["ICMS20.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";

            _itemManagerAttributes["ICMS30.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS30.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS30.modBCST"] = "DET_IMPOSTO_ICMS_ICMS_MODBCST";
            _itemManagerAttributes["ICMS30.vBCST"] = "DET_IMPOSTO_ICMS_ICMS_VBCST";
            _itemManagerAttributes["ICMS30.pICMSST"] = "DET_IMPOSTO_ICMS_ICMS_PICMSST";
            _itemManagerAttributes["ICMS30.vICMSST"] = "DET_IMPOSTO_ICMS_ICMS_VICMSST";
            _itemManagerAttributes["ICMS30.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";

            _itemManagerAttributes["ICMS40.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS40.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            // ICMS40 maps vICMS, motDesICMS and vICMSDeson, but no vBC or pICMS entries. Only the
            // fields listed here have a mapping for this variant.
            _itemManagerAttributes["ICMS40.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS40.motDesICMS"] = "DET_IMPOSTO_ICMS_ICMS_MOTDESICMS";
            _itemManagerAttributes["ICMS40.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";

            _itemManagerAttributes["ICMS51.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS51.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            _itemManagerAttributes["ICMS51.modBC"] = "DET_IMPOSTO_ICMS_ICMS_MODBC";
            _itemManagerAttributes["ICMS51.vBC"] = "DET_IMPOSTO_ICMS_ICMS_VBC";
            _itemManagerAttributes["ICMS51.pICMS"] = "DET_IMPOSTO_ICMS_ICMS_PICMS";
            _itemManagerAttributes["ICMS51.vICMS"] = "DET_IMPOSTO_ICMS_ICMS_VICMS";
            _itemManagerAttributes["ICMS51.pRedBC"] = "DET_IMPOSTO_ICMS_ICMS_PREDBC";

            _itemManagerAttributes["ICMS60.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            _itemManagerAttributes["ICMS60.CST"] = "DET_IMPOSTO_ICMS_ICMS_CST";
            // ICMS60 carries only retained-substitution values; its vBCSTRet and vICMSSTRet names
            // are shared with ICMSST and ICMSSN500.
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
            _itemManagerAttributes["ICMS70.vICMSDeson"] = "DET_IMPOSTO_ICMS_ICMS_VICMSDESON";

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

            // ICMSPart has the widest field set of the normal-regime variants, including pBCOp and
            // UFST, which appear under no other ICMS key.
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
            _itemManagerAttributes["ICMSST.vBCSTDest"] = "DET_IMPOSTO_ICMS_ICMS_VBCSTDEST";
            // The value here ends in "VICMSSTDest", in mixed case, unlike the fully upper-case
            // names around it. A lookup or comparison against this name must use that exact case
            // under ordinal string comparison.
            _itemManagerAttributes["ICMSST.vICMSSTDest"] = "DET_IMPOSTO_ICMS_ICMS_VICMSSTDest";

            _itemManagerAttributes["ICMSSN101.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            // The ICMSSN variants map CSOSN instead of CST, to "DET_IMPOSTO_ICMS_ICMS_CSOSN".
            // Credit fields pCredSN and vCredICMSSN appear under ICMSSN101, ICMSSN201 and
            // ICMSSN900.
            _itemManagerAttributes["ICMSSN101.CSOSN"] = "DET_IMPOSTO_ICMS_ICMS_CSOSN";
            _itemManagerAttributes["ICMSSN101.pCredSN"] = "DET_IMPOSTO_ICMS_ICMS_PCREDSN";
            _itemManagerAttributes["ICMSSN101.vCredICMSSN"] = "DET_IMPOSTO_ICMS_ICMS_VCREDICMSSN";

            _itemManagerAttributes["ICMSSN102.orig"] = "DET_IMPOSTO_ICMS_ICMS_ORIG";
            // ICMSSN102 maps only orig and CSOSN.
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

            // IPI
            _itemManagerAttributes["IPI.cIEnq"] = "DET_IMPOSTO_IPI_CIENQ";
            // IPI header fields map under "DET_IMPOSTO_IPI_". The "IPITrib." and "IPINT." keys
            // below add their own segment, so "IPITrib.CST" and "IPINT.CST" stay separate names,
            // unlike the shared ICMS columns.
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
            // II
            _itemManagerAttributes["II.vBC"] = "DET_IMPOSTO_II_VBC";
            // Import-tax fields use the "II." prefix, which is distinct from the "ICMS" and "IPI"
            // groups.
            _itemManagerAttributes["II.vDespAdu"] = "DET_IMPOSTO_II_VDESPADU";
            _itemManagerAttributes["II.vII"] = "DET_IMPOSTO_II_VII";
            _itemManagerAttributes["II.vIOF"] = "DET_IMPOSTO_II_VIOF";

            // PIS
            // PISAliq
            _itemManagerAttributes["PISAliq.CST"] = "DET_IMPOSTO_PIS_PISALIQ_CST";
            // PIS subgroups (PISAliq, PISQtde, PISNT, PISOutr) each keep their own segment in the
            // name. For example, "PISAliq.CST" maps to "DET_IMPOSTO_PIS_PISALIQ_CST", while
            // "PISNT.CST" maps to "DET_IMPOSTO_PIS_PISNT_CST".
            _itemManagerAttributes["PISAliq.vBC"] = "DET_IMPOSTO_PIS_PISALIQ_VBC";
            _itemManagerAttributes["PISAliq.pPIS"] = "DET_IMPOSTO_PIS_PISALIQ_PPIS";
            _itemManagerAttributes["PISAliq.vPIS"] = "DET_IMPOSTO_PIS_PISALIQ_VPIS";
            // PISQtde
            _itemManagerAttributes["PISQtde.CST"] = "DET_IMPOSTO_PIS_PISQTDE_CST";
            _itemManagerAttributes["PISQtde.qBCProd"] = "DET_IMPOSTO_PIS_PISQTDE_QBCPROD";
            _itemManagerAttributes["PISQtde.vAliqProd"] = "DET_IMPOSTO_PIS_PISQTDE_VALIQPROD";
            _itemManagerAttributes["PISQtde.vPIS"] = "DET_IMPOSTO_PIS_PISQTDE_VPIS";
            // PISNT
            _itemManagerAttributes["PISNT.CST"] = "DET_IMPOSTO_PIS_PISNT_CST";
            // PISOutr
            _itemManagerAttributes["PISOutr.CST"] = "DET_IMPOSTO_PIS_PISOUTR_CST";
            _itemManagerAttributes["PISOutr.vBC"] = "DET_IMPOSTO_PIS_PISOUTR_VBC";
            _itemManagerAttributes["PISOutr.pPIS"] = "DET_IMPOSTO_PIS_PISOUTR_PPIS";
            _itemManagerAttributes["PISOutr.qBCProd"] = "DET_IMPOSTO_PIS_PISOUTR_QBCPROD";
            _itemManagerAttributes["PISOutr.vAliqProd"] = "DET_IMPOSTO_PIS_PISOUTR_VALIQPROD";
            _itemManagerAttributes["PISOutr.vPIS"] = "DET_IMPOSTO_PIS_PISOUTR_VPIS";
            // PISST
            _itemManagerAttributes["PISST.vBC"] = "DET_IMPOSTO_PISST_VBC";
            // PISST names go under "DET_IMPOSTO_PISST_", a sibling of "DET_IMPOSTO_PIS_" rather
            // than a child of it. The PISST block maps no CST entry.
            _itemManagerAttributes["PISST.pPIS"] = "DET_IMPOSTO_PISST_PPIS";
            _itemManagerAttributes["PISST.qBCProd"] = "DET_IMPOSTO_PISST_QBCPROD";
            _itemManagerAttributes["PISST.vAliqProd"] = "DET_IMPOSTO_PISST_VALIQPROD";
            _itemManagerAttributes["PISST.vPIS"] = "DET_IMPOSTO_PISST_VPIS";
            // COFINS
            // COFINSAliq
            _itemManagerAttributes["COFINSAliq.CST"] = "DET_IMPOSTO_COFINS_COFINSALIQ_CST";
            // The COFINS subgroups follow the same layout as the PIS ones, with "COFINS" in place
            // of "PIS" in both key and name.
            _itemManagerAttributes["COFINSAliq.vBC"] = "DET_IMPOSTO_COFINS_COFINSALIQ_VBC";
            _itemManagerAttributes["COFINSAliq.pCOFINS"] = "DET_IMPOSTO_COFINS_COFINSALIQ_PCOFINS";
            _itemManagerAttributes["COFINSAliq.vCOFINS"] = "DET_IMPOSTO_COFINS_COFINSALIQ_VCOFINS";
            // COFINSQtde
            _itemManagerAttributes["COFINSQtde.CST"] = "DET_IMPOSTO_COFINS_COFINSQTDE_CST";
            _itemManagerAttributes["COFINSQtde.qBCProd"] = "DET_IMPOSTO_COFINS_COFINSQTDE_QBCPROD";
            _itemManagerAttributes["COFINSQtde.vAliqProd"] = "DET_IMPOSTO_COFINS_COFINSQTDE_VALIQPROD";
            _itemManagerAttributes["COFINSQtde.vCOFINS"] = "DET_IMPOSTO_COFINS_COFINSQTDE_VCOFINS";
            // COFINSNT
            _itemManagerAttributes["COFINSNT.CST"] = "DET_IMPOSTO_COFINS_COFINSNT_CST";
            // COFINSOutr
            _itemManagerAttributes["COFINSOutr.CST"] = "DET_IMPOSTO_COFINS_COFINSOUTR_CST";
            _itemManagerAttributes["COFINSOutr.vBC"] = "DET_IMPOSTO_COFINS_COFINSOUTR_VBC";
            _itemManagerAttributes["COFINSOutr.pCOFINS"] = "DET_IMPOSTO_COFINS_COFINSOUTR_PCOFINS";
            _itemManagerAttributes["COFINSOutr.qBCProd"] = "DET_IMPOSTO_COFINS_COFINSOUTR_QBCPROD";
            _itemManagerAttributes["COFINSOutr.vAliqProd"] = "DET_IMPOSTO_COFINS_COFINSOUTR_VALIQPROD";
            _itemManagerAttributes["COFINSOutr.vCOFINS"] = "DET_IMPOSTO_COFINS_COFINSOUTR_VCOFINS"; 
            //COFINSST
            _itemManagerAttributes["COFINSST.vBC"] = "DET_IMPOSTO_COFINSST_VBC";
            // COFINSST, like PISST, maps to its own "DET_IMPOSTO_COFINSST_" prefix and has no CST
            // entry.
            _itemManagerAttributes["COFINSST.pCOFINS"] = "DET_IMPOSTO_COFINSST_PCOFINS";
            _itemManagerAttributes["COFINSST.qBCProd"] = "DET_IMPOSTO_COFINSST_QBCPROD";
            _itemManagerAttributes["COFINSST.vAliqProd"] = "DET_IMPOSTO_COFINSST_VALIQPROD";
            _itemManagerAttributes["COFINSST.vCOFINS"] = "DET_IMPOSTO_COFINSST_VCOFINS";
            // ICMSUFDest
            _itemManagerAttributes["ICMSUFDest.vBCUFDest"] = "DET_IMPOSTO_ICMSUFDEST_VBCUFDEST";
            // ICMSUFDest fields map under "DET_IMPOSTO_ICMSUFDEST_". These names are distinct from
            // the shared "DET_IMPOSTO_ICMS_ICMS_" set, so they are not folded in with the ICMS
            // variants.
            _itemManagerAttributes["ICMSUFDest.pFCPUFDest"] = "DET_IMPOSTO_ICMSUFDEST_PFCPUFDEST";
            _itemManagerAttributes["ICMSUFDest.pICMSUFDest"] = "DET_IMPOSTO_ICMSUFDEST_PICMSUFDEST";
            _itemManagerAttributes["ICMSUFDest.pICMSInter"] = "DET_IMPOSTO_ICMSUFDEST_PICMSINTER";
            _itemManagerAttributes["ICMSUFDest.pICMSInterPart"] = "DET_IMPOSTO_ICMSUFDEST_PICMSINTERPART";
            _itemManagerAttributes["ICMSUFDest.vFCPUFDest"] = "DET_IMPOSTO_ICMSUFDEST_VFCPUFDEST";
            _itemManagerAttributes["ICMSUFDest.vICMSUFDest"] = "DET_IMPOSTO_ICMSUFDEST_VICMSUFDEST";
            _itemManagerAttributes["ICMSUFDest.vICMSUFRemet"] = "DET_IMPOSTO_ICMSUFDEST_VICMSUFREMET";
            // ISSQN
            _itemManagerAttributes["ISSQN.vBC"] = "DET_IMPOSTO_ISSQN_VBC";
            // ISSQN is the last item-level block. Its cMunFG key differs from "ide.cMunFG" and
            // "retTransp.cMunFG" only by group prefix.
            _itemManagerAttributes["ISSQN.vAliq"] = "DET_IMPOSTO_ISSQN_VALIQ";
            _itemManagerAttributes["ISSQN.vISSQN"] = "DET_IMPOSTO_ISSQN_VISSQN";
            _itemManagerAttributes["ISSQN.cMunFG"] = "DET_IMPOSTO_ISSQN_CMUNFG";
            _itemManagerAttributes["ISSQN.cListServ"] = "DET_IMPOSTO_ISSQN_CLISTSERV";
            _itemManagerAttributes["ISSQN.cSitTrib"] = "DET_IMPOSTO_ISSQN_CSITTRIB";
        }

        /// <summary>
        /// Builds the item-level group-to-type table with six entries. Of these, "dynamicField" has
        /// no "dynamicField." keys in the item path map. The other five do.
        /// </summary>
        private static void LoadTypes()
        {
            // Uses a collection initializer, so a duplicated group name would throw
            // ArgumentException and fail type initialization.
            _itemManagerArrayListTypes = new Dictionary<string, Type>
            {
                { "DI", typeof(NFeDI310VO) },
                { "arma", typeof(NFeArma310VO) },
                { "med", typeof(NFeMed310VO) },
                { "adi", typeof(NFeAdi310VO) },
                { "dynamicField", typeof(NFeDynamicField310VO) },
                { "detExport", typeof(NFeDetExport310VO) }
            };
        }

        /// <summary>
        /// Builds the code-label table. It has one entry so far, for the freight mode stored under
        /// "TRANSP_MODFRETE".
        /// </summary>
        private static void LoadCodeFields()
        {
            // A Dictionary keyed by mapped field name, whose values are non-generic Hashtables of
            // code to label.
            _codeFields = new Dictionary<string, Hashtable>();
            // The Hashtable keys are strings. A lookup with a boxed int 1 does not match the
            // string "1", because Hashtable compares keys with Equals, so callers must pass the
            // code as text.
            var modFreteList = new Hashtable();
            // Example trace: "transp.modFrete" maps through _globalManagerAttributes to
            // "TRANSP_MODFRETE". That name selects this table, and code "0" then yields "0 -
            // Emitente". Codes 3 to 8 are absent, so looking one up returns null from the
            // Hashtable indexer.
            modFreteList.Add("0", "0 - Emitente");
            modFreteList.Add("1", "1 - Dest/Rem");
            modFreteList.Add("2", "2 - Terceiros");
            modFreteList.Add("9", "9 - Sem Frete");
            // Dictionary.Add throws on a repeated key, so adding a second table under
            // "TRANSP_MODFRETE" would fail the static constructor.
            _codeFields.Add("TRANSP_MODFRETE", modFreteList);
        }

        /// <summary>
        /// Builds the document-level group-to-type table with ten entries. Except for "NFref", each
        /// group name is also the prefix of entries in the document-level path map; for example,
        /// "dup" pairs with "dup.nDup".
        /// </summary>
        private static void LoadGlobalTypes()
        {
            // Uses a collection initializer, so group names must be unique here; a repeated name
            // throws during static initialization.
            _globalManagerArrayListTypes = new Dictionary<string, Type>
            {
                { "NFref", typeof(NFRef310VO) },
                { "reboque", typeof(NFeReboque310VO) },
                { "vol", typeof(NFeVolume310VO) },
                { "lacres", typeof(NFeLacre310VO) },
                { "dup", typeof(NFeDuplicata310VO) },
                { "obsCont", typeof(NFeObsCont310VO) },
                { "obsFisco", typeof(NFeObsFisco310VO) },
                { "procRef", typeof(NFeProcRef310VO) },
                { "forDia", typeof(NFeCanaForDia310VO) },
                { "deduc", typeof(NFeCanaDeduc310VO) }
            };
        }

        /// <summary>
        /// Fills the document-level path map with the indexer, so a repeated key keeps its last
        /// value. Sections run from sugar-cane supply through purchase, export, extra info,
        /// billing, transport, totals, delivery, pickup, recipient, separate issue, issuer and
        /// identification.
        /// </summary>
        private static void LoadGlobalAttributes()
        {
            // A new Dictionary is created on each call, so these entries form the complete table.
            _globalManagerAttributes = new Dictionary<string, string>();
            // CANA
            _globalManagerAttributes["cana.safra"] = "CANA_SAFRA";
            // "cana." keys map to "CANA_" names. The daily and deduction subgroups, "forDia" and
            // "deduc", are repeating groups, typed NFeCanaForDia310VO and NFeCanaDeduc310VO.
            _globalManagerAttributes["cana.ref"] = "CANA_REF";
            _globalManagerAttributes["cana.qTotMes"] = "CANA_QTOTMES";
            _globalManagerAttributes["cana.qTotAnt"] = "CANA_QTOTANT";
            _globalManagerAttributes["cana.qTotGer"] = "CANA_QTOTGER";
            _globalManagerAttributes["cana.vFor"] = "CANA_VFOR";
            _globalManagerAttributes["cana.vTotDed"] = "CANA_VTOTDED";
            _globalManagerAttributes["cana.vLiqFor"] = "CANA_VLIQFOR";
            _globalManagerAttributes["forDia.qtde"] = "CANA_FORDIA_QTDE";
            _globalManagerAttributes["deduc.xDed"] = "CANA_DEDUC_XDED";
            _globalManagerAttributes["deduc.vDed"] = "CANA_DEDUC_VDED";
            // COMPRA
            _globalManagerAttributes["compra.xNEmp"] = "COMPRA_XNEMP";
            _globalManagerAttributes["compra.xPed"] = "COMPRA_XPED";
            _globalManagerAttributes["compra.xCont"] = "COMPRA_XCONT";
            // EXPORTA
            _globalManagerAttributes["exporta.UFSaidaPais"] = "EXPORTA_UFSAIDAPAIS";
            _globalManagerAttributes["exporta.xLocExporta"] = "EXPORTA_XLOCEXPORTA";
            _globalManagerAttributes["exporta.xLocDespacho"] = "EXPORTA_XLOCDESPACHO";
            // INF ADIC
            _globalManagerAttributes["infAdic.infAdFisco"] = "INFADIC_INFADFISCO";
            _globalManagerAttributes["infAdic.infCpl"] = "INFADIC_INFCPL";
            // "obsCont" and "obsFisco" are repeating groups in the document-level type table, with
            // their own "INFADIC_OBSCONT_" and "INFADIC_OBSFISCO_" names. The plain "infAdic."
            // fields are not a repeating group.
            _globalManagerAttributes["obsCont.xTexto"] = "INFADIC_OBSCONT_XTEXTO";
            _globalManagerAttributes["obsCont.xCampo"] = "INFADIC_OBSCONT_XCAMPO";
            _globalManagerAttributes["obsFisco.xTexto"] = "INFADIC_OBSFISCO_XTEXTO";
            _globalManagerAttributes["obsFisco.xCampo"] = "INFADIC_OBSFISCO_XCAMPO";
            _globalManagerAttributes["procRef.nProc"] = "INFADIC_PROCREF_NPROC";
            _globalManagerAttributes["procRef.indProc"] = "INFADIC_PROCREF_INDPROC";
            // COBR
            // fat
            _globalManagerAttributes["fat.nFat"] = "COBR_FAT_NFAT";
            _globalManagerAttributes["fat.vOrig"] = "COBR_FAT_VORIG";
            _globalManagerAttributes["fat.vDesc"] = "COBR_FAT_VDESC";
            _globalManagerAttributes["fat.vLiq"] = "COBR_FAT_VLIQ";
            // dup
            _globalManagerAttributes["dup.nDup"] = "COBR_DUP_NDUP";
            // The bare field name "dVenc" is a key in the mask table, so this value gets the Date
            // mask.
            _globalManagerAttributes["dup.dVenc"] = "COBR_DUP_DVENC";
            _globalManagerAttributes["dup.vDup"] = "COBR_DUP_VDUP";
            // This name is "COBR_TPPAG", without the "DUP" segment that the other "dup." fields
            // carry. The key's mixed case "TPPag" must also match exactly, because lookups are
            // case-sensitive.
            _globalManagerAttributes["dup.TPPag"] = "COBR_TPPAG";
            // TRANSP
            _globalManagerAttributes["transp.modFrete"] = "TRANSP_MODFRETE";
            // "TRANSP_MODFRETE" is the name used as the key into _codeFields, which is how freight
            // codes get their labels.
            _globalManagerAttributes["transp.vagao"] = "TRANSP_VAGAO";
            _globalManagerAttributes["transp.balsa"] = "TRANSP_BALSA";
            // TRANSPORTA
            _globalManagerAttributes["transporta.CNPJ"] = "TRANSP_TRANSPORTA_CNPJ";
            // Both CNPJ and CPF are mapped for the carrier. Each bare name has a mask entry
            // ("CNPJ", "CPF") for callers that look up the text after the dot.
            _globalManagerAttributes["transporta.CPF"] = "TRANSP_TRANSPORTA_CPF";
            _globalManagerAttributes["transporta.xNome"] = "TRANSP_TRANSPORTA_XNOME";
            _globalManagerAttributes["transporta.IE"] = "TRANSP_TRANSPORTA_IE";
            _globalManagerAttributes["transporta.xEnder"] = "TRANSP_TRANSPORTA_XENDER";
            _globalManagerAttributes["transporta.xMun"] = "TRANSP_TRANSPORTA_XMUN";
            _globalManagerAttributes["transporta.UF"] = "TRANSP_TRANSPORTA_UF";
            // RETTRANSP
            _globalManagerAttributes["retTransp.vServ"] = "TRANSP_RETTRANSP_VSERV";
            _globalManagerAttributes["retTransp.vBCRet"] = "TRANSP_RETTRANSP_VBCRET";
            _globalManagerAttributes["retTransp.pICMSRet"] = "TRANSP_RETTRANSP_PICMSRET";
            _globalManagerAttributes["retTransp.vICMSRet"] = "TRANSP_RETTRANSP_VICMSRET";
            _globalManagerAttributes["retTransp.CFOP"] = "TRANSP_RETTRANSP_CFOP";
            _globalManagerAttributes["retTransp.cMunFG"] = "TRANSP_RETTRANSP_CMUNFG";
            // VEICTRANSP
            _globalManagerAttributes["veicTransp.placa"] = "TRANSP_VEICTRANSP_PLACA";
            _globalManagerAttributes["veicTransp.UF"] = "TRANSP_VEICTRANSP_UF";
            _globalManagerAttributes["veicTransp.RNTC"] = "TRANSP_VEICTRANSP_RNTC";
            //REBOQUE
            _globalManagerAttributes["reboque.placa"] = "TRANSP_REBOQUE_PLACA";
            // "reboque" is a repeating group typed NFeReboque310VO. Its fields mirror "veicTransp"
            // but map under "TRANSP_REBOQUE_".
            _globalManagerAttributes["reboque.UF"] = "TRANSP_REBOQUE_UF";
            _globalManagerAttributes["reboque.RNTC"] = "TRANSP_REBOQUE_RNTC";
            // VOL
            _globalManagerAttributes["vol.qVol"] = "TRANSP_VOL_QVOL";
            // "vol" is a repeating group typed NFeVolume310VO. The "lacres.nLacre" entry after
            // this block maps under "TRANSP_VOL_NLACRE", and "lacres" has its own type,
            // NFeLacre310VO.
            _globalManagerAttributes["vol.esp"] = "TRANSP_VOL_ESP";
            _globalManagerAttributes["vol.marca"] = "TRANSP_VOL_MARCA";
            _globalManagerAttributes["vol.nVol"] = "TRANSP_VOL_NVOL";
            _globalManagerAttributes["vol.pesoL"] = "TRANSP_VOL_PESOL";
            _globalManagerAttributes["vol.pesoB"] = "TRANSP_VOL_PESOB";
            // LACRES
            _globalManagerAttributes["lacres.nLacre"] = "TRANSP_VOL_NLACRE";

            // TOTAL
            // ICMSTOT
            _globalManagerAttributes["ICMSTot.vBC"] = "TOTAL_ICMSTOT_VBC";
            // Totals map under "TOTAL_ICMSTOT_". These are document-level sums, kept apart from
            // the per-item "DET_IMPOSTO_" names.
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
            // ISSQNtot
            _globalManagerAttributes["ISSQNtot.vServ"] = "TOTAL_ISSQNTOT_VSERV";
            // Service totals map under "TOTAL_ISSQNTOT_". The "dCompet" key here has no entry in
            // the mask table, so it gets no date mask.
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
            // retTrib
            _globalManagerAttributes["retTrib.vRetPIS"] = "TOTAL_RETTRIB_VRETPIS";
            // Withheld-tax totals map under "TOTAL_RETTRIB_".
            _globalManagerAttributes["retTrib.vRetCOFINS"] = "TOTAL_RETTRIB_VRETCOFINS";
            _globalManagerAttributes["retTrib.vRetCSLL"] = "TOTAL_RETTRIB_VRETCSLL";
            _globalManagerAttributes["retTrib.vBCIRRF"] = "TOTAL_RETTRIB_VBCIRRF";
            _globalManagerAttributes["retTrib.vIRRF"] = "TOTAL_RETTRIB_VIRRF";
            _globalManagerAttributes["retTrib.vBCRetPrev"] = "TOTAL_RETTRIB_VBCRETPREV";
            _globalManagerAttributes["retTrib.vRetPrev"] = "TOTAL_RETTRIB_VRETPREV";

            // ENTREGA 
            _globalManagerAttributes["entrega.CNPJ"] = "ENTREGA_CNPJ";
            // Delivery-place ("entrega.") and pickup-place ("retirada.") fields share field names
            // but keep separate prefixes.
            _globalManagerAttributes["entrega.CPF"] = "ENTREGA_CPF";
            _globalManagerAttributes["entrega.xLgr"] = "ENTREGA_XLGR";
            _globalManagerAttributes["entrega.nro"] = "ENTREGA_NRO";
            _globalManagerAttributes["entrega.xCpl"] = "ENTREGA_XCPL";
            _globalManagerAttributes["entrega.xBairro"] = "ENTREGA_XBAIRRO";
            _globalManagerAttributes["entrega.cMun"] = "ENTREGA_CMUN"; 
            _globalManagerAttributes["entrega.xMun"] = "ENTREGA_XMUN";
            _globalManagerAttributes["entrega.UF"] = "ENTREGA_UF";

            // RETIRADA 
            _globalManagerAttributes["retirada.CNPJ"] = "RETIRADA_CNPJ";
            // The pickup block mirrors the delivery block field for field, with "RETIRADA_" in
            // place of "ENTREGA_".
            _globalManagerAttributes["retirada.CPF"] = "RETIRADA_CPF";
            _globalManagerAttributes["retirada.xLgr"] = "RETIRADA_XLGR";
            _globalManagerAttributes["retirada.nro"] = "RETIRADA_NRO";
            _globalManagerAttributes["retirada.xCpl"] = "RETIRADA_XCPL";
            _globalManagerAttributes["retirada.xBairro"] = "RETIRADA_XBAIRRO";
            _globalManagerAttributes["retirada.cMun"] = "RETIRADA_CMUN";
            _globalManagerAttributes["retirada.xMun"] = "RETIRADA_XMUN";
            _globalManagerAttributes["retirada.UF"] = "RETIRADA_UF";

            // DEST 
            _globalManagerAttributes["dest.CNPJ"] = "DEST_CNPJ";
            // Recipient fields: "dest." keys map to "DEST_" names. The address keys use the
            // separate "enderDest." prefix and map under "DEST_ENDERDEST_".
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
            // "CEP" is a mask-table key, so the recipient postcode gets the CEP mask when looked
            // up by its bare name; the same applies to "enderEmit.CEP".
            _globalManagerAttributes["enderDest.CEP"] = "DEST_ENDERDEST_CEP";
            _globalManagerAttributes["enderDest.cPais"] = "DEST_ENDERDEST_CPAIS";
            _globalManagerAttributes["enderDest.xPais"] = "DEST_ENDERDEST_XPAIS";
            _globalManagerAttributes["enderDest.fone"] = "DEST_ENDERDEST_FONE";
            // "dest.indIEDest" is set after the address block, but entry order has no effect on
            // how a Dictionary looks up keys.
            _globalManagerAttributes["dest.indIEDest"] = "DEST_INDIEDEST";

            // AVULSA
            _globalManagerAttributes["avulsa.CNPJ"] = "AVULSA_CNPJ";
            // "avulsa." keys map to "AVULSA_" names. Its "dEmi" and "dPag" fields are not
            // mask-table keys, so they get no date mask.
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

            // EMIT
            _globalManagerAttributes["emit.CNPJ"] = "EMIT_CNPJ";
            // Issuer fields: "emit." keys map to "EMIT_" names, and "enderEmit." keys map under
            // "EMIT_ENDEREMIT_", in the same layout as the recipient block.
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
            // IDE
            _globalManagerAttributes["ide.cUF"] = "IDE_CUF";
            // Identification fields: "ide." keys map to "IDE_" plus the upper-cased field name,
            // apart from the exceptions noted below.
            _globalManagerAttributes["ide.cNF"] = "IDE_CNF";
            _globalManagerAttributes["ide.natOp"] = "IDE_NATOP";
            _globalManagerAttributes["ide.indPag"] = "IDE_INDPAG";
            _globalManagerAttributes["ide.mod"] = "IDE_MOD";
            _globalManagerAttributes["ide.serie"] = "IDE_SERIE";
            _globalManagerAttributes["ide.nNF"] = "IDE_NNF";
            // "dhEmi", "dhSaiEnt" and "dhCont" are mask-table keys with the DateTime mask, while
            // "dEmi", "dSaiEnt" and "hSaiEnt" here have no mask entry.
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
            // These two names drop the "IDE_" prefix ("DESC_DOC_ORIGINAL", "MSG_REPRINT"), so they
            // cannot be rebuilt from the key.
            _globalManagerAttributes["ide.descDocOriginal"] = "DESC_DOC_ORIGINAL";
            _globalManagerAttributes["ide.msgRePrint"] = "MSG_REPRINT";
            _globalManagerAttributes["ide.idDest"] = "IDE_IDDEST";
            // "ide.tpImp" and, on the next line, "ide.finNFe" were already set above with the same
            // values. The indexer overwrites them, so each key still appears once with its
            // original name.
            _globalManagerAttributes["ide.tpImp"] = "IDE_TPIMP";
            _globalManagerAttributes["ide.finNFe"] = "IDE_FINNFE";
            _globalManagerAttributes["ide.indFinal"] = "IDE_INDFINAL";
            _globalManagerAttributes["ide.indPres"] = "IDE_INDPRES";
        }
        #endregion
    }
}
