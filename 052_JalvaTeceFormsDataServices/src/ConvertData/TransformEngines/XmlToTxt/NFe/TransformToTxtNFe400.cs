/*
 * Converts an NFe XML document, with its protNFe protocol element when one is found, into a
 * semicolon-delimited text layout, by the same path as the MDFe converter. The two elements are
 * pulled out and wrapped under an nfeProc400 root, deserialized into NFeProcNFe400VO, given two
 * header records and passed to the inherited ProcessField. Five static tables go with that
 * conversion: path-to-line-code mappings, choice branches, field exceptions, new-line fields, and
 * A/B group names with small integer values. MapLines builds them all once in the static
 * constructor, every instance shares them, the base class reaches them only through the overridden
 * properties, and many paths appear in more than one table.
 */
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt.NFe
{
    public class TransformToTxtNFe400 : AbstractTransformXmlToTxt
    {
        /// <summary>
        /// Keys are dot-separated element paths, mostly "parent.child" but a few with three parts;
        /// values are four-digit line codes, except the code for protNFe.infProt.
        /// </summary>
        private static IDictionary<string, string> _lineMapping;
        private static List<string> _choiceLineMapping;
        private static List<string> _fieldException;
        private static List<string> _newLinesException;
        /// <summary>
        /// Holds ten suffixed group names, each of which is also part of a _lineMapping key, such
        /// as "PISOutrA" in "PIS.PISOutrA".
        /// </summary>
        private static Dictionary<string, int> _abFields;

        /// <summary>
        /// Creating the collections before calling MapLines is required, since MapLines writes
        /// straight into them and would otherwise hit null references.
        /// </summary>
        static TransformToTxtNFe400()
        {
            _lineMapping = new Dictionary<string, string>();
            _choiceLineMapping = new List<string>();
            _fieldException = new List<string>();
            _newLinesException = new List<string>();
            _abFields = new Dictionary<string, int>();
            MapLines();
        }

        /// <summary>
        /// Each property returns the static collection itself rather than a copy, so a change made
        /// through any instance is seen by every other instance and by every later conversion.
        /// </summary>
        public override IDictionary<string, string> LineMapping
        {
            get { return _lineMapping; }
        }

        public override List<string> ChoiceLineMapping
        {
            get { return _choiceLineMapping; }
        }

        public override List<string> FieldException
        {
            get { return _fieldException; }
        }

        public override List<string> NewLineException
        {
            get { return _newLinesException; }
        }

        public override Dictionary<string, int> ABFields
        {
            get { return _abFields; }
        }

        /// <summary>
        /// Must run exactly once. On a second call the _lineMapping indexer writes would just
        /// overwrite and the list Adds would append duplicates, but the _abFields.Add calls would
        /// throw ArgumentException because their keys already exist.
        /// </summary>
        public static void MapLines()
        {
            // The indexer is used here, so repeating a key silently replaces its code instead of
            // failing; check that a new key is not already present.
            _lineMapping["NFe.infNFe"] = "2000";
            _lineMapping["infNFe.ide"] = "2100";
            // All six NFref paths here are also registered in _choiceLineMapping, and refNFe,
            // refNFeSig and refCTe are in _fieldException as well.
            _lineMapping["NFref.refNFe"] = "2110";
            _lineMapping["NFref.refNF"] = "2120";
            _lineMapping["NFref.refNFP"] = "2130";
            _lineMapping["NFref.refCTe"] = "2140";
            _lineMapping["NFref.refECF"] = "2150";
            _lineMapping["NFref.refNFeSig"] = "2160";
            _lineMapping["ide.dhCont"] = "2180";
            _lineMapping["ide.gCompraGov"] = "2190";
            _lineMapping["gCompraGov.refDFeAnt"] = "2191";
            _lineMapping["gPagAntecipado.refNFe"] = "2195";
            _lineMapping["infNFe.emit"] = "2200";
            _lineMapping["emit.enderEmit"] = "2210";
            _lineMapping["infNFe.avulsa"] = "2250";
            _lineMapping["infNFe.dest"] = "2300";
            _lineMapping["dest.enderDest"] = "2310";
            _lineMapping["infNFe.retirada"] = "2400";
            _lineMapping["infNFe.entrega"] = "2500";
            _lineMapping["infNFe.autXML"] = "2550";
            _lineMapping["det.prod"] = "3000";
            _lineMapping["prod.DI"] = "3001";
            _lineMapping["DI.adi"] = "3002";
            _lineMapping["prod.detExport"] = "3005";
            _lineMapping["detExport.exportInd"] = "3007";
            _lineMapping["prod.rastro"] = "3008";
            _lineMapping["prod.veicProd"] = "3010";
            _lineMapping["prod.med"] = "3020";
            _lineMapping["prod.arma"] = "3030";
            _lineMapping["prod.comb"] = "3040";
            _lineMapping["comb.CIDE"] = "3041";
            _lineMapping["comb.encerrante"] = "3042";
            _lineMapping["comb.origComb"] = "3043";
            _lineMapping["prod.nRECOPI"] = "3050";
            _lineMapping["imposto.vTotTrib"] = "3090";
            // Every ICMS variant in this table except ICMSPrevistoPagtoAntecip is also a branch in
            // _choiceLineMapping; there ICMS90 appears as "ICMS.ICMS90", although this table has
            // only three-part keys for it.
            _lineMapping["ICMS.ICMS00"] = "3100";
            _lineMapping["ICMS.ICMS02"] = "3101";
            _lineMapping["ICMS.ICMS10"] = "3103";
            _lineMapping["ICMS.ICMS15"] = "3105";
            _lineMapping["ICMS.ICMS20"] = "3106";
            _lineMapping["ICMS.ICMS30"] = "3110";
            _lineMapping["ICMS.ICMS40"] = "3113";
            _lineMapping["ICMS.ICMS51"] = "3116";
            _lineMapping["ICMS.ICMS53"] = "3118";
            _lineMapping["ICMS.ICMS60"] = "3120";
            _lineMapping["ICMS.ICMS61"] = "3121";
            _lineMapping["ICMS.ICMS70"] = "3123";
            // ICMS90 has no two-part key here; its lines are keyed by three-part paths ending in a
            // field name, so "ICMS.ICMS90.modBC" gives "3127".
            _lineMapping["ICMS.ICMS90.orig"] = "3126";
            _lineMapping["ICMS.ICMS90.modBC"] = "3127";
            _lineMapping["ICMS.ICMS90.modBCST"] = "3128";
            _lineMapping["ICMS.ICMSPart"] = "3130";
            _lineMapping["ICMS.ICMSST"] = "3133";
            _lineMapping["ICMS.ICMSSN101"] = "3136";
            _lineMapping["ICMS.ICMSSN102"] = "3140";
            _lineMapping["ICMS.ICMSSN201"] = "3143";
            _lineMapping["ICMS.ICMSSN202"] = "3146";
            _lineMapping["ICMS.ICMSSN500"] = "3150";
            _lineMapping["ICMS.ICMSSN900"] = "3153";
            // ICMSSN900 has both a two-part key with code "3153" and three-part keys for three of
            // its fields.
            _lineMapping["ICMS.ICMSSN900.modBC"] = "3154";
            _lineMapping["ICMS.ICMSSN900.modBCST"] = "3155";
            _lineMapping["ICMS.ICMSSN900.pCredSN"] = "3156";
            _lineMapping["ICMS.ICMSPrevistoPagtoAntecip"] = "3160";
            _lineMapping["imposto.IPI"] = "3180";
            // The A and B suffixed groups here, and those under PIS, COFINS and imposto below, are
            // exactly the names listed in _abFields.
            _lineMapping["IPI.IPITribA"] = "3181";
            _lineMapping["IPI.IPITribB"] = "3182";
            _lineMapping["IPI.IPINT"] = "3190";
            _lineMapping["imposto.II"] = "3195";
            _lineMapping["imposto.ISSQN"] = "3197";
            _lineMapping["PIS.PISAliq"] = "3200";
            _lineMapping["PIS.PISQtde"] = "3210";
            _lineMapping["PIS.PISNT"] = "3220";
            _lineMapping["PIS.PISOutrA"] = "3230";
            _lineMapping["PIS.PISOutrB"] = "3231";
            _lineMapping["imposto.PISSTA"] = "3240";
            _lineMapping["imposto.PISSTB"] = "3250";
            _lineMapping["COFINS.COFINSAliq"] = "3300";
            _lineMapping["COFINS.COFINSQtde"] = "3310";
            _lineMapping["COFINS.COFINSNT"] = "3320";
            _lineMapping["COFINS.COFINSOutrA"] = "3330";
            _lineMapping["COFINS.COFINSOutrB"] = "3331";
            _lineMapping["imposto.COFINSSTA"] = "3400";
            _lineMapping["imposto.COFINSSTB"] = "3401";
            _lineMapping["imposto.ICMSUFDest"] = "3450";
            _lineMapping["imposto.IS"] = "3460";
            _lineMapping["IS.vBCIS"] = "3461";
            _lineMapping["IS.uTrib"] = "3462";
            _lineMapping["imposto.IBSCBS"] = "3466";
            _lineMapping["IBSCBS.gIBSCBS"] = "3467";
            // gDif, gDevTrib and gRed repeat under gIBSUF, gIBSMun and gCBS; because each key
            // includes the parent segment, each gets its own code, so "gIBSUF.gDif" gives 3469 and
            // "gIBSMun.gDif" gives 3475.
            _lineMapping["gIBSCBS.gIBSUF"] = "3468";
            _lineMapping["gIBSUF.gDif"] = "3469";
            _lineMapping["gIBSUF.gDevTrib"] = "3470";
            _lineMapping["gIBSUF.gRed"] = "3471";
            _lineMapping["gIBSCBS.gIBSMun"] = "3474";
            _lineMapping["gIBSMun.gDif"] = "3475";
            _lineMapping["gIBSMun.gDevTrib"] = "3476";
            _lineMapping["gIBSMun.gRed"] = "3477";
            _lineMapping["gIBSCBS.vIBS"] = "3478";
            _lineMapping["gIBSCBS.gCBS"] = "3480";
            _lineMapping["gCBS.gDif"] = "3481";
            _lineMapping["gCBS.gDevTrib"] = "3482";
            _lineMapping["gCBS.gRed"] = "3483";
            _lineMapping["gCBS.gALCZFMCBS"] = "3484";
            _lineMapping["gIBSCBS.gTribRegular"] = "3486";
            _lineMapping["gIBSCBS.gTribCompraGov"] = "3487";
            _lineMapping["IBSCBS.gIBSCBSMono"] = "3488";
            // These 3550 to 3569 entries are inserted before the 3489 to 3492 ones, out of numeric
            // order; Dictionary enumeration order is not defined, so only the code values matter.
            _lineMapping["gIBSCBSMono.gIBSMonoAdRem"] = "3550";
            _lineMapping["gIBSMonoAdRem.gMonoPadrao"] = "3551";
            _lineMapping["gIBSMonoAdRem.gMonoReten"] = "3552";
            _lineMapping["gIBSMonoAdRem.gMonoRet"] = "3553";
            _lineMapping["gIBSMonoAdRem.gpBioDiferenca"] = "3554";
            _lineMapping["gIBSCBSMono.gIBSMonoAdValorem"] = "3555";
            _lineMapping["gIBSMonoAdValorem.gMonoPadrao"] = "3556";
            _lineMapping["gIBSMonoAdValorem.gMonoReten"] = "3557";
            _lineMapping["gIBSMonoAdValorem.gMonoRet"] = "3558";
            _lineMapping["gIBSMonoAdValorem.gpBioDiferenca"] = "3559";
            _lineMapping["gIBSCBSMono.gCBSMonoAdRem"] = "3560";
            _lineMapping["gCBSMonoAdRem.gMonoPadrao"] = "3561";
            _lineMapping["gCBSMonoAdRem.gMonoReten"] = "3562";
            _lineMapping["gCBSMonoAdRem.gMonoRet"] = "3563";
            _lineMapping["gCBSMonoAdRem.gpBioDiferenca"] = "3564";
            _lineMapping["gIBSCBSMono.gCBSMonoAdValorem"] = "3565";
            _lineMapping["gCBSMonoAdValorem.gMonoPadrao"] = "3566";
            _lineMapping["gCBSMonoAdValorem.gMonoReten"] = "3567";
            _lineMapping["gCBSMonoAdValorem.gMonoRet"] = "3568";
            _lineMapping["gCBSMonoAdValorem.gpBioDiferenca"] = "3569";
            _lineMapping["gIBSCBSMono.gMonoPadrao"] = "3489";
            _lineMapping["gIBSCBSMono.gMonoReten"] = "3490";
            _lineMapping["gIBSCBSMono.gMonoRet"] = "3491";
            _lineMapping["gIBSCBSMono.gMonoDif"] = "3492";
            _lineMapping["IBSCBS.gTransfCred"] = "3493";
            _lineMapping["IBSCBS.gAjusteCompet"] = "3494";
            _lineMapping["IBSCBS.gTribSN"] = "3520";
            _lineMapping["gTribSN.gIBSSN"] = "3521";
            _lineMapping["gTribSN.gCBSSN"] = "3522";
            _lineMapping["IBSCBS.gEstornoCred"] = "3495";
            _lineMapping["IBSCBS.gCredPresOper"] = "3496";
            _lineMapping["gCredPresOper.gIBSCredPres"] = "3497";
            _lineMapping["gCredPresOper.gCBSCredPres"] = "3498";
            _lineMapping["IBSCBS.gCredPresIBSZFM"] = "3499";
            _lineMapping["det.impostoDevol"] = "3500";
            _lineMapping["impostoDevol.IPI"] = "3501";
            _lineMapping["det.infAdProd"] = "3600";
            _lineMapping["obsItem.obsCont"] = "3700";
            _lineMapping["obsItem.obsFisco"] = "3710";
            _lineMapping["det.vItem"] = "3750";
            _lineMapping["det.DFeReferenciado"] = "3800";
            _lineMapping["total.vProdLiqTot"] = "3990";
            _lineMapping["total.ICMSTot"] = "4000";
            _lineMapping["total.ISSQNtot"] = "4100";
            _lineMapping["total.retTrib"] = "4200";
            _lineMapping["total.ISTot"] = "4300";
            _lineMapping["total.IBSCBSTot"] = "4350";
            _lineMapping["IBSCBSTot.gIBS"] = "4360";
            _lineMapping["gIBS.gIBSUF"] = "4365";
            _lineMapping["gIBS.gIBSMun"] = "4370";
            _lineMapping["IBSCBSTot.gCBS"] = "4380";
            _lineMapping["IBSCBSTot.gMono"] = "4390";
            _lineMapping["IBSCBSTot.gEstornoCred"] = "4395";
            _lineMapping["IBSCBSTot.gTribSN"] = "4397";
            _lineMapping["total.vNFTot"] = "4400";
            // Of the transp groups, veicTransp, reboque, vagao and balsa are also choice branches;
            // transporta, retTransp and vol are not.
            _lineMapping["infNFe.transp"] = "5000";
            _lineMapping["transp.transporta"] = "5100";
            _lineMapping["transp.retTransp"] = "5200";
            _lineMapping["transp.veicTransp"] = "5300";
            _lineMapping["transp.reboque"] = "5400";
            _lineMapping["transp.vagao"] = "5500";
            _lineMapping["transp.balsa"] = "5600";
            _lineMapping["transp.vol"] = "5700";
            _lineMapping["vol.lacres"] = "5710";
            _lineMapping["cobr.fat"] = "6000";
            _lineMapping["cobr.dup"] = "6100";
            _lineMapping["infNFe.pag"] = "6500";
            _lineMapping["pag.detPag"] = "6510";
            _lineMapping["detPag.card"] = "6550";
            _lineMapping["infNFe.infIntermed"] = "6600";
            _lineMapping["gPgtoVinc.gPgto"] = "6700";
            _lineMapping["infNFe.infAdic"] = "7000";
            _lineMapping["infAdic.obsCont"] = "7100";
            _lineMapping["infAdic.obsFisco"] = "7200";
            _lineMapping["infAdic.procRef"] = "7300";
            _lineMapping["infNFe.exporta"] = "8000";
            _lineMapping["infNFe.compra"] = "9000";
            _lineMapping["infNFe.cana"] = "9500";
            _lineMapping["cana.forDia"] = "9510";
            _lineMapping["cana.deduc"] = "9520";
            // These two agropecuario paths are also registered as a choice pair.
            _lineMapping["agropecuario.defensivo"] = "9910";
            _lineMapping["agropecuario.guiaTransito"] = "9920";

            // This code has five digits, unlike the four-digit codes above, and is the same code
            // the MDFe converter uses for protMDFe.infProt.
            _lineMapping["protNFe.infProt"] = "40000";
            // Entries here mark a path as one branch of a choice. Some are group paths, such as
            // "ICMS.ICMS00", and some are field paths, such as "emit.CNPJ". Matching is exact, so
            // the case must be the one of the _lineMapping keys.
            _choiceLineMapping.Add("nfeProc.versao");
            // This path is also in _fieldException, as are ide.nProt, NFref.refNFe,
            // NFref.refNFeSig, NFref.refCTe, transp.vagao, transp.balsa and prod.nRECOPI below.
            _choiceLineMapping.Add("protNFe.versao");
            _choiceLineMapping.Add("NFref.refNFe");
            _choiceLineMapping.Add("NFref.refNFeSig");
            _choiceLineMapping.Add("NFref.refNF");
            _choiceLineMapping.Add("NFref.refNFP");
            _choiceLineMapping.Add("refNFP.CNPJ");
            _choiceLineMapping.Add("refNFP.CPF");
            _choiceLineMapping.Add("autXML.CNPJ");
            _choiceLineMapping.Add("autXML.CPF");
            _choiceLineMapping.Add("NFref.refCTe");
            _choiceLineMapping.Add("NFref.refECF");
            _choiceLineMapping.Add("ide.nProt");
            // emit, dest, retirada, entrega and transporta each have CNPJ and CPF listed as
            // branches, and dest adds idEstrangeiro as a third.
            _choiceLineMapping.Add("emit.CNPJ");
            _choiceLineMapping.Add("emit.CPF");
            _choiceLineMapping.Add("dest.CNPJ");
            _choiceLineMapping.Add("dest.CPF");
            _choiceLineMapping.Add("dest.idEstrangeiro");
            _choiceLineMapping.Add("retirada.CNPJ");
            _choiceLineMapping.Add("retirada.CPF");
            _choiceLineMapping.Add("entrega.CNPJ");
            _choiceLineMapping.Add("entrega.CPF");
            // These product groups are also _lineMapping keys, with codes 3010 to 3050;
            // prod.dynamicField is not.
            _choiceLineMapping.Add("prod.veicProd");
            _choiceLineMapping.Add("prod.med");
            _choiceLineMapping.Add("prod.arma");
            _choiceLineMapping.Add("prod.comb");
            _choiceLineMapping.Add("prod.nRECOPI");
            _choiceLineMapping.Add("prod.dynamicField");
            _choiceLineMapping.Add("imposto.ICMS");
            _choiceLineMapping.Add("imposto.IPI");
            _choiceLineMapping.Add("imposto.II");
            _choiceLineMapping.Add("imposto.ISSQN");
            // The four gIBSCBSMono subgroups registered here have codes 3550, 3555, 3560 and 3565
            // in _lineMapping.
            _choiceLineMapping.Add("gIBSCBSMono.gIBSMonoAdRem");
            _choiceLineMapping.Add("gIBSCBSMono.gIBSMonoAdValorem");
            _choiceLineMapping.Add("gIBSCBSMono.gCBSMonoAdRem");
            _choiceLineMapping.Add("gIBSCBSMono.gCBSMonoAdValorem");
            _choiceLineMapping.Add("ICMS.ICMS00");
            _choiceLineMapping.Add("ICMS.ICMS02");
            _choiceLineMapping.Add("ICMS.ICMS10");
            _choiceLineMapping.Add("ICMS.ICMS15");
            _choiceLineMapping.Add("ICMS.ICMS20");
            _choiceLineMapping.Add("ICMS.ICMS30");
            _choiceLineMapping.Add("ICMS.ICMS40");
            _choiceLineMapping.Add("ICMS.ICMS51");
            _choiceLineMapping.Add("ICMS.ICMS53");
            _choiceLineMapping.Add("ICMS.ICMS60");
            _choiceLineMapping.Add("ICMS.ICMS61");
            _choiceLineMapping.Add("ICMS.ICMS70");
            _choiceLineMapping.Add("ICMS.ICMS90");
            _choiceLineMapping.Add("ICMS.ICMSPart");
            _choiceLineMapping.Add("ICMS.ICMSST");
            _choiceLineMapping.Add("ICMS.ICMSSN101");
            _choiceLineMapping.Add("ICMS.ICMSSN102");
            _choiceLineMapping.Add("ICMS.ICMSSN201");
            _choiceLineMapping.Add("ICMS.ICMSSN202");
            _choiceLineMapping.Add("ICMS.ICMSSN500");
            _choiceLineMapping.Add("ICMS.ICMSSN900");
            // The field-level entries under IPITrib, COFINSOutr, PISOutr, PISST and COFINSST use
            // the group name without the A or B suffix that _lineMapping and _abFields carry, and
            // those bare names are also in _fieldException.
            _choiceLineMapping.Add("IPITrib.vBC");
            _choiceLineMapping.Add("IPITrib.pIPI");
            _choiceLineMapping.Add("IPITrib.qUnid");
            _choiceLineMapping.Add("IPITrib.vUnid");
            _choiceLineMapping.Add("IPI.IPINT");
            _choiceLineMapping.Add("IPINT.vBC");
            _choiceLineMapping.Add("IPINT.pIPI");
            _choiceLineMapping.Add("IPINT.qUnid");
            _choiceLineMapping.Add("IPINT.vUnid");
            _choiceLineMapping.Add("COFINS.COFINSAliq");
            _choiceLineMapping.Add("COFINS.COFINSQtde");
            _choiceLineMapping.Add("COFINS.COFINSNT");
            _choiceLineMapping.Add("COFINS.COFINSOutr");
            _choiceLineMapping.Add("COFINSOutr.vBC");
            _choiceLineMapping.Add("COFINSOutr.pCOFINS");
            _choiceLineMapping.Add("COFINSOutr.qBCProd");
            _choiceLineMapping.Add("COFINSOutr.vAliqProd");
            _choiceLineMapping.Add("PISOutr.pPIS");
            _choiceLineMapping.Add("PISOutr.vBC");
            _choiceLineMapping.Add("PISOutr.vAliqProd");
            _choiceLineMapping.Add("PISOutr.qBCProd");
            _choiceLineMapping.Add("transporta.CNPJ");
            _choiceLineMapping.Add("transporta.CPF");
            _choiceLineMapping.Add("transp.veicTransp");
            _choiceLineMapping.Add("transp.reboque");
            _choiceLineMapping.Add("transp.vagao");
            _choiceLineMapping.Add("transp.balsa");
            _choiceLineMapping.Add("PISST.pPIS");
            _choiceLineMapping.Add("PISST.vBC");
            _choiceLineMapping.Add("PISST.vAliqProd");
            _choiceLineMapping.Add("PISST.qBCProd");
            _choiceLineMapping.Add("COFINSST.pCOFINS");
            _choiceLineMapping.Add("COFINSST.vBC");
            _choiceLineMapping.Add("COFINSST.vAliqProd");
            _choiceLineMapping.Add("COFINSST.qBCProd");
            _choiceLineMapping.Add("agropecuario.defensivo");
            _choiceLineMapping.Add("agropecuario.guiaTransito");
            _choiceLineMapping.Add("DFeReferenciado.nItem");

            //Campos de nova linha
            _newLinesException.Add("ide.xJust");
            _newLinesException.Add("ICMS40.motDesICMS");
            // Five of the six entries, all but ICMS40.motDesICMS, are also in _fieldException; the
            // two other IS fields there, IS.vBCIS and IS.uTrib, have _lineMapping codes.
            _newLinesException.Add("IS.pIS");
            _newLinesException.Add("IS.adRemIS");
            _newLinesException.Add("IS.vIS");
            _newLinesException.Add("IS.qTrib");



            // Most entries are "parent.field" paths, but PISOutr, IPITrib, PISST, COFINSOutr and
            // COFINSST are bare group names with no dot: the same stems that carry A and B
            // suffixes in _abFields.
            _fieldException.Add("protNFe.versao");
            _fieldException.Add("ide.msgRePrint");
            _fieldException.Add("ide.nProt");
            _fieldException.Add("ide.nProtCold");
            _fieldException.Add("ide.nRegDPEC");
            _fieldException.Add("ide.descDocOriginal");
            _fieldException.Add("ide.detCount");
            // ide.dhCont is also a _lineMapping key, with code 2180.
            _fieldException.Add("ide.dhCont");
            _fieldException.Add("ide.dEmi");
            _fieldException.Add("ide.dSaiEnt");
            _fieldException.Add("ide.hSaiEnt");
            _fieldException.Add("ide.xJust");
            // These three paths are also _lineMapping keys and choice branches, and the same holds
            // for transp.vagao, transp.balsa and prod.nRECOPI below.
            _fieldException.Add("NFref.refNFe");
            _fieldException.Add("NFref.refNFeSig");
            _fieldException.Add("NFref.refCTe");
            _fieldException.Add("det.infAdProd");
            _fieldException.Add("imposto.vTotTrib");
            _fieldException.Add("ICMS40.ICMS");
            _fieldException.Add("PISOutr");
            _fieldException.Add("IPITrib");
            _fieldException.Add("PISST");
            _fieldException.Add("COFINSOutr");
            _fieldException.Add("COFINSST");
            _fieldException.Add("transp.vagao");
            _fieldException.Add("transp.balsa");
            _fieldException.Add("prod.nRECOPI");
            _fieldException.Add("ide.nRegEPEC");
            // det.vItem, total.vProdLiqTot and total.vNFTot also have line codes: 3750, 3990 and
            // 4400.
            _fieldException.Add("det.vItem");
            _fieldException.Add("total.vProdLiqTot");
            _fieldException.Add("total.vNFTot");

            _fieldException.Add("IS.vBCIS");
            _fieldException.Add("IS.pIS");
            _fieldException.Add("IS.adRemIS");
            _fieldException.Add("IS.vIS");
            _fieldException.Add("IS.uTrib");
            _fieldException.Add("IS.qTrib");

            // gIBSCBS.vIBS also has its own line code, 3478.
            _fieldException.Add("gIBSCBS.vIBS");



            // Values pair up by group: each A entry is 0 or 1, and its B partner is that value
            // plus 2, as with PISOutrA 1 and PISOutrB 3. Unlike the indexer used for _lineMapping,
            // Add throws on a repeated key.
            _abFields.Add("PISOutrA", 1);
            _abFields.Add("PISOutrB", 3);
            _abFields.Add("IPITribA", 1);
            _abFields.Add("IPITribB", 3);
            _abFields.Add("PISSTA", 0);
            _abFields.Add("PISSTB", 2);
            _abFields.Add("COFINSOutrA", 1);
            _abFields.Add("COFINSOutrB", 3);
            _abFields.Add("COFINSSTA", 0);
            _abFields.Add("COFINSSTB", 2);
        }

        public override string ConvertXmlToTxt(string xml)
        {
            // XDocument.Parse throws XmlException on malformed input, before any text is built.
            var documento = XDocument.Parse(xml);
            // If FindElement returns null, ?. gives null and the concatenation below treats it as
            // empty, so input without protNFe yields a wrapper holding only the NFe element.
            var nfe = documento.FindElement("NFe")?.ToString();
            var protNfe = documento.FindElement("protNFe")?.ToString();

            // The wrapper name is the same literal that is passed to ProcessField as the root
            // name.
            xml = "<nfeProc400>" + nfe + protNfe + "</nfeProc400>";

            // The deserialized object is both the source of versao below and the value handed to
            // ProcessField.
            var nota = (NFeProcNFe400VO)xml.Deserialize(typeof(NFeProcNFe400VO));
            var notaTxt = new StringBuilder();
            // With versao "4.00" this writes "0000;4.00;ENVIO". Unlike the MDFe header, these
            // records use four-digit codes and no trailing semicolon, and versao is read through
            // NFe.infNFe, which the deserialized object must supply.
            notaTxt.Append("0000;" + nota.NFe.infNFe.versao + ";ENVIO");
            notaTxt.AppendLine();
            // No AppendLine follows this record, so the first output of ProcessField continues on
            // the same line.
            notaTxt.Append("1000;000000000000001");
            ProcessField(typeof(NFeProcNFe400VO), "nfeProc400", string.Empty, string.Empty, nota, notaTxt);
            var textoNotaRetorno = notaTxt.ToString();
            // ToString has already copied the text, so clearing the builder does not affect the
            // returned string.
            notaTxt.Length = 0;
            notaTxt = null;

            return textoNotaRetorno;
        }
    }
}
