/*
 * Builds the field-check chains for the NF-e 4.00 CBS single-phase groups, item observations,
 * referenced DF-e, totals and item value. Each chain is registered in the shared
 * ChainSingleton.Instance registry, keyed by the command type named in the call. Each method nests
 * constructors: the innermost link gets null as its next chain, and each outer link gets the chain
 * built so far. RecordNumberChain wraps every nest and takes only that inner chain. Every field
 * link repeats its record constant and XML tag, then gives the field name, a flag and its limits.
 * The methods share only the registry, and none of them calls another.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.Det;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons;

/// <summary>
/// Chains of the NF-e 4.00 records the registration list names without a definition elsewhere:
/// the CBS single-phase groups (as their IBS counterparts in NFe400ChainSingleton.IbsCbsGroups.cs), the item
/// observations, the referenced DF-e and the totals. Each field gets the check its type takes in
/// the neighbouring records (values 15.2, quantities 15.4, rates 3.2-4).
/// </summary>
public static partial class NFe400ChainSingleton
{
    /// <summary>
    /// Checks record NotaDetImpostogCBSMonoAdRemgMonoPadrao (<gMonoPadrao>) field by field, in the order NFeDetImpostogCBSMonoAdRemgMonoPadraoCommand reads them.
    /// </summary>
    private static void RegisterNFeDetImpostogCBSMonoAdRemgMonoPadraoCommand()
    {
        // Built from the inside out: vCBSMono is the innermost link, adRemCBS wraps it, and
        // qBCMono is the outermost field. The rate adRemCBS has the longer argument list: Length7
        // and Length4, then true, Length3 and Length2. The value passes Length15 and Length2, and
        // the quantity passes Length15 and Length4. Every link here passes false as the flag after
        // the field name.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoPadrao, "<gMonoPadrao>", "vCBSMono", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoPadrao, "<gMonoPadrao>", "adRemCBS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoPadrao, "<gMonoPadrao>", "qBCMono", false, ChainsConstants.Length15, ChainsConstants.Length4));

        // The key is the command type given to typeof, so the chain is tied to that command class
        // and not to this method's name. Renaming the command means changing this key as well.
        ChainSingleton.Instance.Register(typeof(NFeDetImpostogCBSMonoAdRemgMonoPadraoCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDetImpostogCBSMonoAdRemgMonoReten (<gMonoReten>) field by field, in the order NFeDetImpostogCBSMonoAdRemgMonoRetenCommand reads them.
    /// </summary>
    private static void RegisterNFeDetImpostogCBSMonoAdRemgMonoRetenCommand()
    {
        // Same shape as the standard ad-rem chain, but with the Reten field names. vCBSMonoReten
        // is innermost, adRemCBSReten carries the long rate argument list, and qBCMonoReten is
        // outermost with Length4 as its second limit. Only the record constant, tag and field
        // names differ, so a limit changed in one of these two chains probably belongs in the
        // other.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoReten, "<gMonoReten>", "vCBSMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoReten, "<gMonoReten>", "adRemCBSReten", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgMonoReten, "<gMonoReten>", "qBCMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length4));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogCBSMonoAdRemgMonoRetenCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDetImpostoCBSMonoAdRemgMonoRet (<gMonoRet>) field by field, in the order NFeDetImpostoCBSMonoAdRemgMonoRetCommand reads them.
    /// </summary>
    private static void RegisterNFeDetImpostogCBSMonoAdRemgMonoRetCommand()
    {
        // A single value link with Length15 and Length2. The record constant
        // NotaDetImpostoCBSMonoAdRemgMonoRet and the command
        // NFeDetImpostoCBSMonoAdRemgMonoRetCommand are both spelled without the g that follows
        // Imposto in the method name and in the sibling records. Search for that spelling when
        // tracing this record.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetImpostoCBSMonoAdRemgMonoRet, "<gMonoRet>", "vCBSMonoRet", false, ChainsConstants.Length15, ChainsConstants.Length2));

        // The key uses the same spelling without the g as the record constant above, not the
        // spelling of the method name.
        ChainSingleton.Instance.Register(typeof(NFeDetImpostoCBSMonoAdRemgMonoRetCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDetImpostogCBSMonoAdRemgpBioDiferenca (<gpBioDiferenca>) field by field, in the order NFeDetImpostogCBSMonoAdRemgpBioDiferencaCommand reads them.
    /// </summary>
    private static void RegisterNFeDetImpostogCBSMonoAdRemgpBioDiferencaCommand()
    {
        // Two links: vCBSDiferenca is innermost with Length2 as its second limit, and qBCBioComb
        // is outermost with Length4. The ad-valorem gpBioDiferenca chain builds the same fields
        // with the same arguments. Only the record constant and the command type tell the two
        // apart.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>", "vCBSDiferenca", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdRemgpBioDiferenca, "<gpBioDiferenca>", "qBCBioComb", false, ChainsConstants.Length15, ChainsConstants.Length4));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogCBSMonoAdRemgpBioDiferencaCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDetImpostogCBSMonoAdValoremgMonoPadrao (<gMonoPadrao>) field by field, in the order NFeDetImpostogCBSMonoAdValoremgMonoPadraoCommand reads them.
    /// </summary>
    private static void RegisterNFeDetImpostogCBSMonoAdValoremgMonoPadraoCommand()
    {
        // This chain shares the tag <gMonoPadrao> with the ad-rem standard chain, so the record
        // constant NotaDetImpostogCBSMonoAdValoremgMonoPadrao is what separates them. The rate
        // here is pAliqMonoCBS, with the same long argument list as adRemCBS. The base vBCMono
        // passes Length2 where the ad-rem qBCMono passes Length4.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>", "vCBSMono", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>", "pAliqMonoCBS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoPadrao, "<gMonoPadrao>", "vBCMono", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogCBSMonoAdValoremgMonoPadraoCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDetImpostogCBSMonoAdValoremgMonoReten (<gMonoReten>) field by field, in the order NFeDetImpostogCBSMonoAdValoremgMonoRetenCommand reads them.
    /// </summary>
    private static void RegisterNFeDetImpostogCBSMonoAdValoremgMonoRetenCommand()
    {
        // Mirrors the standard ad-valorem chain for the Reten fields. vCBSMonoReten is innermost,
        // pAliqMonoReten carries the long rate argument list, and vBCMonoReten is outermost with
        // Length15 and Length2.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoReten, "<gMonoReten>", "vCBSMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoReten, "<gMonoReten>", "pAliqMonoReten", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoReten, "<gMonoReten>", "vBCMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogCBSMonoAdValoremgMonoRetenCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDetImpostogCBSMonoAdValoremgMonoRet (<gMonoRet>) field by field, in the order NFeDetImpostogCBSMonoAdValoremgMonoRetCommand reads them.
    /// </summary>
    private static void RegisterNFeDetImpostogCBSMonoAdValoremgMonoRetCommand()
    {
        // Same single vCBSMonoRet link and limits as the ad-rem gMonoRet chain. Here the record
        // constant and the command type keep the g after Imposto.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgMonoRet, "<gMonoRet>", "vCBSMonoRet", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogCBSMonoAdValoremgMonoRetCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDetImpostogCBSMonoAdValoremgpBioDiferenca (<gpBioDiferenca>) field by field, in the order NFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand reads them.
    /// </summary>
    private static void RegisterNFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand()
    {
        // The arguments are identical to the ad-rem gpBioDiferenca chain. Keep the two in step
        // when a limit changes.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>", "vCBSDiferenca", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaDetImpostogCBSMonoAdValoremgpBioDiferenca, "<gpBioDiferenca>", "qBCBioComb", false, ChainsConstants.Length15, ChainsConstants.Length4));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogCBSMonoAdValoremgpBioDiferencaCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaObsItemObsCont (<obsCont>) field by field, in the order NFeObsItemObsContCommand reads them.
    /// </summary>
    private static void RegisterNFeObsItemObsContCommand()
    {
        // Two CharactersChain links, each with Length1 as the lower bound. xTexto, up to Length60,
        // is the inner link, and xCampo, up to Length20, is the outer one. Both pass false after
        // the field name.
        IVerifyChain verifyChain = new RecordNumberChain(new CharactersChain(new CharactersChain(null, AbstractTransformToXmlNFe400.NotaObsItemObsCont, "<obsCont>", "xTexto", false, ChainsConstants.Length1, ChainsConstants.Length60), AbstractTransformToXmlNFe400.NotaObsItemObsCont, "<obsCont>", "xCampo", false, ChainsConstants.Length1, ChainsConstants.Length20));

        ChainSingleton.Instance.Register(typeof(NFeObsItemObsContCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaObsItemObsFisco (<obsFisco>) field by field, in the order NFeObsItemObsFiscoCommand reads them.
    /// </summary>
    private static void RegisterNFeObsItemObsFiscoCommand()
    {
        // Same two fields and limits as the obsCont chain. Only the record constant
        // NotaObsItemObsFisco and the tag <obsFisco> change.
        IVerifyChain verifyChain = new RecordNumberChain(new CharactersChain(new CharactersChain(null, AbstractTransformToXmlNFe400.NotaObsItemObsFisco, "<obsFisco>", "xTexto", false, ChainsConstants.Length1, ChainsConstants.Length60), AbstractTransformToXmlNFe400.NotaObsItemObsFisco, "<obsFisco>", "xCampo", false, ChainsConstants.Length1, ChainsConstants.Length20));

        ChainSingleton.Instance.Register(typeof(NFeObsItemObsFiscoCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDFeReferenciado (<DFeReferenciado>) field by field, in the order NFeDFeReferenciadoCommand reads them.
    /// </summary>
    private static void RegisterNFeDFeReferenciadoCommand()
    {
        // This chain mixes two link types. nItem is a nonzero integer link with Length3 and a
        // trailing false, and it passes true after its name. chaveAcesso is matched against the
        // TChDFeRTC pattern and is given msgTChDFeRTC as the message paired with that pattern.
        IVerifyChain verifyChain = new RecordNumberChain(new RegexPatternChain(new NumericIntegerWithoutZeroChain(null, AbstractTransformToXmlNFe400.NotaDFeReferenciado, "<DFeReferenciado>", "nItem", true, ChainsConstants.Length3, false), AbstractTransformToXmlNFe400.NotaDFeReferenciado, "<DFeReferenciado>", "chaveAcesso", false, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC));

        // The command type is the only key, so this chain serves every record that
        // NFeDFeReferenciadoCommand handles.
        ChainSingleton.Instance.Register(typeof(NFeDFeReferenciadoCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaTotal (<total>) field by field, in the order NFeTotalCommand reads them.
    /// </summary>
    private static void RegisterNFeTotalCommand()
    {
        // One link, vProdLiqTot, with Length15 and Length2. It passes true after its name, unlike
        // vIS and vBCIBSCBS in the other one-field total chains, which pass false.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaTotal, "<total>", "vProdLiqTot", true, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeTotalCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaTotalIcmsTotal (<ICMSTot>) field by field, in the order NFeTotalIcmsCommand reads them.
    /// </summary>
    private static void RegisterNFeTotalIcmsCommand()
    {
        // Twenty-nine decimal links, from qBCMonoRet innermost to vBC outermost. Ten of them pass
        // true after the field name: the three qBCMono quantities, the three vICMSMono values,
        // vTotTrib, vICMSUFRemet, vICMSUFDest and vFCPUFDest. The other nineteen pass false. Only
        // the three quantities use Length4 as the second limit; every other field uses Length2. To
        // add a field, wrap one more layer at its position rather than editing a neighbouring
        // layer, because each argument list belongs to the constructor call that closes it.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "qBCMonoRet", true, ChainsConstants.Length15, ChainsConstants.Length4), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "qBCMonoReten", true, ChainsConstants.Length15, ChainsConstants.Length4), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "qBCMono", true, ChainsConstants.Length15, ChainsConstants.Length4), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vICMSMonoRet", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vICMSMonoReten", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vICMSMono", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vTotTrib", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vNF", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vOutro", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vCOFINS", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vPIS", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vIPIDevol", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vIPI", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vII", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vDesc", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vSeg", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vFrete", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vProd", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vFCPSTRet", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vFCPST", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vST", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vBCST", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vFCP", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vICMSUFRemet", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vICMSUFDest", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vFCPUFDest", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vICMSDeson", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vICMS", false, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalIcmsTotal, "<ICMSTot>", "vBC", false, ChainsConstants.Length15, ChainsConstants.Length2));

        // The whole twenty-nine-link nest is registered under the single key NFeTotalIcmsCommand.
        ChainSingleton.Instance.Register(typeof(NFeTotalIcmsCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaTotalISSQNtot (<ISSQNtot>) field by field, in the order NFeTotalISSQNtotCommand reads them.
    /// </summary>
    private static void RegisterNFeTotalISSQNtotCommand()
    {
        // Twelve links of three kinds. cRegTrib is innermost and is checked by EnumChain against
        // an inline list of the six strings "1" to "6" rather than a ChainsConstants list. Ten
        // links are decimal values with Length15 and Length2. dCompet is a DateChain placed
        // between vDeducao and vCOFINS, and it is the only link here that passes false after its
        // name; all the others pass true.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new DateChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new EnumChain(null, AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "cRegTrib", true, new[] { "1", "2", "3", "4", "5", "6" }), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vISSRet", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vDescCond", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vDescIncond", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vOutro", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vDeducao", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "dCompet", false), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vCOFINS", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vPIS", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vISS", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vBC", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalISSQNtot, "<ISSQNtot>", "vServ", true, ChainsConstants.Length15, ChainsConstants.Length2));

        // Keyed by NFeTotalISSQNtotCommand. The record constant NotaTotalISSQNtot and the tag
        // <ISSQNtot> appear only inside the links, not in the key.
        ChainSingleton.Instance.Register(typeof(NFeTotalISSQNtotCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaTotalRetTrib (<retTrib>) field by field, in the order NFeTotalRetTribTotCommand reads them.
    /// </summary>
    private static void RegisterNFeTotalRetTribTotCommand()
    {
        // Seven decimal links, from vRetPrev innermost to vRetPIS outermost. Each passes true
        // after the field name, then Length15 and Length2.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaTotalRetTrib, "<retTrib>", "vRetPrev", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalRetTrib, "<retTrib>", "vBCRetPrev", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalRetTrib, "<retTrib>", "vIRRF", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalRetTrib, "<retTrib>", "vBCIRRF", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalRetTrib, "<retTrib>", "vRetCSLL", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalRetTrib, "<retTrib>", "vRetCOFINS", true, ChainsConstants.Length15, ChainsConstants.Length2), AbstractTransformToXmlNFe400.NotaTotalRetTrib, "<retTrib>", "vRetPIS", true, ChainsConstants.Length15, ChainsConstants.Length2));

        // The record constant is NotaTotalRetTrib, while the command key ends in RetTribTot.
        // Search for both spellings when tracing this record.
        ChainSingleton.Instance.Register(typeof(NFeTotalRetTribTotCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaTotalISTot (<ISTot>) field by field, in the order NFeTotalISTotCommand reads them.
    /// </summary>
    private static void RegisterNFeTotalISTotCommand()
    {
        // One link, vIS, with Length15 and Length2, passing false after its name.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaTotalISTot, "<ISTot>", "vIS", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeTotalISTotCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaTotalIBSCBSTot (<IBSCBSTot>) field by field, in the order NFeTotalIBSCBSTotHeaderCommand reads them.
    /// </summary>
    private static void RegisterNFeTotalIBSCBSTotCommand()
    {
        // One link, vBCIBSCBS, on record NotaTotalIBSCBSTot, with Length15 and Length2 and false
        // after its name.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaTotalIBSCBSTot, "<IBSCBSTot>", "vBCIBSCBS", false, ChainsConstants.Length15, ChainsConstants.Length2));

        // The key carries Header in its name, NFeTotalIBSCBSTotHeaderCommand, which the method
        // name RegisterNFeTotalIBSCBSTotCommand leaves out.
        ChainSingleton.Instance.Register(typeof(NFeTotalIBSCBSTotHeaderCommand), verifyChain);
    }

    /// <summary>
    /// Checks record NotaDetvItem (<det>) field by field, in the order NFeDetvItemCommand reads them.
    /// </summary>
    private static void RegisterNFevItemCommand()
    {
        // The item value vItem sits on record NotaDetvItem but uses the <det> tag. Its link passes
        // true after the field name, then Length15 and Length2.
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null, AbstractTransformToXmlNFe400.NotaDetvItem, "<det>", "vItem", true, ChainsConstants.Length15, ChainsConstants.Length2));

        // The key is NFeDetvItemCommand, although the method is named RegisterNFevItemCommand.
        ChainSingleton.Instance.Register(typeof(NFeDetvItemCommand), verifyChain);
    }
}
