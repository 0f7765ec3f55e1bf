/*
 * Builds field-verification chains for fixed-layout input records and registers each one in the
 * shared ChainSingleton.Instance registry under the command type that handles that record. Each
 * method composes verifiers by passing the previously built verifier as the first constructor
 * argument, starting from null, and every chain ends wrapped in a RecordNumberChain. Within one
 * chain, every link gets the same record code and XML group tag, so one chain describes exactly
 * one record layout. The methods share no state other than that registry.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons;

/// <summary>Classe para Singleton das Cain. </summary>
public static partial class NFe400ChainSingleton
{
    /// <summary>
    /// Builds the chain for record 3490 from five decimal links. vCBSMonoReten is innermost, with
    /// null as its next link, and qBCMonoReten is outermost, wrapped directly by RecordNumberChain.
    /// The two adRem fields get the longer argument list (true, Length3, Length2). The value fields
    /// pass only Length15 and Length2. qBCMonoReten adds false, Length11, Length0 after Length15
    /// and Length4.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgMonoRetenCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3490"
            , "<gMonoReten>"
            , "vCBSMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length2)
            , "3490"
            , "<gMonoReten>"
            , "adRemCBSReten", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2
            )
          , "3490"
          , "<gMonoReten>"
          , "vIBSMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length2)
        , "3490"
        , "<gMonoReten>"
        , "adRemIBSReten", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2
        )
      , "3490"
      , "<gMonoReten>"
      , "qBCMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length4, false, ChainsConstants.Length11, ChainsConstants.Length0));

        // The registry key is the command Type. The record code "3490" appears only in the
        // arguments of the chain links.
        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgMonoRetenCommand), verifyChain);
    }

    /// <summary>
    /// Same five-field layout and argument lists as record 3490, but for record 3491 with the
    /// &lt;gMonoRet&gt; tag and Ret-suffixed field names. Changing one of these two methods without
    /// the other makes the two groups validate differently.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgMonoRetCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3491"
            , "<gMonoRet>"
            , "vCBSMonoRet", false, ChainsConstants.Length15, ChainsConstants.Length2)
            , "3491"
            , "<gMonoRet>"
            , "adRemCBSRet", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2
            )
          , "3491"
          , "<gMonoRet>"
          , "vIBSMonoRet", false, ChainsConstants.Length15, ChainsConstants.Length2)
        , "3491"
        , "<gMonoRet>"
        , "adRemIBSRet", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2
        )
      , "3491"
      , "<gMonoRet>"
      , "qBCMonoRet", false, ChainsConstants.Length15, ChainsConstants.Length4, false, ChainsConstants.Length11, ChainsConstants.Length0));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgMonoRetCommand), verifyChain);
    }

    /// <summary>
    /// Record 3492 has four links and no quantity field. The percentages pDifCBS and pDifIBS take
    /// the same extended argument list as the adRem rates. vCBSMonoDif and vIBSMonoDif pass only
    /// Length15 and Length2.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgMonoDifCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3492"
            , "<gMonoDif>"
            , "vCBSMonoDif", false, ChainsConstants.Length15, ChainsConstants.Length2)
            , "3492"
            , "<gMonoDif>"
            , "pDifCBS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2
            )
          , "3492"
          , "<gMonoDif>"
          , "vIBSMonoDif", false, ChainsConstants.Length15, ChainsConstants.Length2)
       , "3492"
       , "<gMonoDif>"
       , "pDifIBS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2
       ));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgMonoDifCommand), verifyChain);
    }

    /// <summary>
    /// Two value-only links for record 3493. vCBS is innermost and vIBS is the link that
    /// RecordNumberChain wraps directly.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgTransfCredCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3493"
            , "<gTransfCred>"
            , "vCBS", false, ChainsConstants.Length15, ChainsConstants.Length2)
         , "3493"
         , "<gTransfCred>"
         , "vIBS", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgTransfCredCommand), verifyChain);
    }

    private static void RegisterNFeDetImpostoIBSCBSgAjusteCompetCommand()
    {
        // Record 3494 mixes verifier kinds. The DateAAAAMMChain for competApur is outermost and
        // wraps the two decimal value links. It receives no length constants, only the trailing
        // false.
        IVerifyChain verifyChain = new RecordNumberChain(new DateAAAAMMChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3494"
            , "<gAjusteCompet>"
            , "vCBS", false, ChainsConstants.Length15, ChainsConstants.Length2)
        , "3494"
        , "<gAjusteCompet>"
        , "vIBS", false, ChainsConstants.Length15, ChainsConstants.Length2)
     , "3494"
     , "<gAjusteCompet>"
     , "competApur", false));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgAjusteCompetCommand), verifyChain);
    }

    /// <summary>
    /// Record 3495 has the same two-link shape and constants as record 3493, with the field names
    /// vCBSEstCred and vIBSEstCred.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgEstornoCredCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3495"
            , "<gEstornoCred>"
            , "vCBSEstCred", false, ChainsConstants.Length15, ChainsConstants.Length2)
         , "3495"
         , "<gEstornoCred>"
         , "vIBSEstCred", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgEstornoCredCommand), verifyChain);
    }

    /// <summary>
    /// For record 3496, cCredPres goes through NumericIntegerWithZeroChain with Length2 passed for
    /// both constants. vBCCredPres is an ordinary decimal value link wrapped around it.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgCredPresOperCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericIntegerWithZeroChain(null
            , "3496"
            , "<gCredPresOper>"
            , "cCredPres", false, ChainsConstants.Length2, ChainsConstants.Length2)
         , "3496"
         , "<gCredPresOper>"
         , "vBCCredPres", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgCredPresOperCommand), verifyChain);
    }

    /// <summary>
    /// In record 3497, the CredPressChain links for vCredPresCondSus and vCredPres are the only
    /// links in this method passed true after the field name. pCredPres is the outer decimal link
    /// with the extended rate arguments.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSCBSgIBSCredPresCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new CredPressChain(new CredPressChain(null
            , "3497"
            , "<gIBSCredPres>"
            , "vCredPresCondSus", true, ChainsConstants.Length15, ChainsConstants.Length2)
        , "3497"
        , "<gIBSCredPres>"
        , "vCredPres", true, ChainsConstants.Length15, ChainsConstants.Length2)
     , "3497"
     , "<gIBSCredPres>"
     , "pCredPres", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSCredPresCommand), verifyChain);
    }

    /// <summary>
    /// Repeats the argument lists of record 3497 for record 3498 and the &lt;gCBSCredPres&gt; tag.
    /// The chain is registered under NFeDetImpostogIBSCBSgCBSCredPresCommand.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSCBSgCBSgCredPresCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new CredPressChain(new CredPressChain(null
            , "3498"
            , "<gCBSCredPres>"
            , "vCredPresCondSus", true, ChainsConstants.Length15, ChainsConstants.Length2)
        , "3498"
        , "<gCBSCredPres>"
        , "vCredPres", true, ChainsConstants.Length15, ChainsConstants.Length2)
     , "3498"
     , "<gCBSCredPres>"
     , "pCredPres", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgCBSCredPresCommand), verifyChain);
    }

    /// <summary>
    /// Record 3499 nests three kinds of links. vCredPresIBSZFM is innermost and gets true after its
    /// name. EnumChain for tpCredPresIBSZFM receives ChainsConstants.EnumTpCredPresIBSZFMNFe400 in
    /// place of length constants. DateAAAAMMChain for competApur is outermost.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgCredPresIBSZFMCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new DateAAAAMMChain(new EnumChain(new NumericDecimalPlacesChain(null
            , "3499"
            , "<gCredPresIBSZFM>"
            , "vCredPresIBSZFM", true, ChainsConstants.Length15, ChainsConstants.Length2)
         , "3499"
         , "<gCredPresIBSZFM>"
         , "tpCredPresIBSZFM", false, ChainsConstants.EnumTpCredPresIBSZFMNFe400)
          , "3499"
          , "<gCredPresIBSZFM>"
          , "competApur", false));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgCredPresIBSZFMCommand), verifyChain);
    }

    /// <summary>
    /// Record 3600 uses the item tag &lt;det&gt; instead of a tax group tag. Its only field,
    /// infAdProd, is a CharactersChain given true, Length1 and Length500.
    /// </summary>
    private static void RegisterNFeDetFooterCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new CharactersChain(null
            , "3600"
            , "<det>"
            , "infAdProd", true, ChainsConstants.Length1, ChainsConstants.Length500));

        ChainSingleton.Instance.Register(typeof(NFeDetFooterCommand), verifyChain);
    }

    /// <summary>
    /// Record 3050 also uses &lt;det&gt;. nRECOPI receives Length20 for both constants, followed by
    /// false and true, which no other CharactersChain here receives.
    /// </summary>
    private static void RegisterNFeDetProdNRecopiCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new CharactersChain(null
            , "3050"
            , "<det>"
            , "nRECOPI", false, ChainsConstants.Length20, ChainsConstants.Length20, false, true));

        ChainSingleton.Instance.Register(typeof(NFeDetProdNRecopiCommand), verifyChain);
    }

    /// <summary>
    /// The pDevol link for record 3500 receives the trailing arguments true and 100 after Length5
    /// and Length2. It is the only link in this file given a literal number.
    /// </summary>
    private static void RegisterNFeDetImpostoDevolHeaderCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null
            , "3500"
            , "<impostoDevol>"
            , "pDevol", false, ChainsConstants.Length5, ChainsConstants.Length2, true, 100));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoDevolHeaderCommand), verifyChain);
    }

    /// <summary>
    /// Record 3501 uses the tag &lt;IPI&gt;. vIPIDevol ends with a single extra true after Length15
    /// and Length2, unlike the other value links in this file.
    /// </summary>
    private static void RegisterNFeDetImpostoDevolIPICommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null
            , "3501"
            , "<IPI>"
            , "vIPIDevol", false, ChainsConstants.Length15, ChainsConstants.Length2, true));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoDevolIPICommand), verifyChain);
    }


    /// <summary>
    /// Record 3521 has vIBSSN innermost and pIBSSN outermost, with pIBSSN getting the extended rate
    /// arguments shared with the other percentage fields.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgTribSNgIBSSNCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3521"
            , "<gIBSSN>"
            , "vIBSSN", false, ChainsConstants.Length15, ChainsConstants.Length2)
              , "3521"
              , "<gIBSSN>"
              , "pIBSSN", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgTribSNgIBSSNCommand), verifyChain);
    }


    /// <summary>
    /// Record 3522 is the &lt;gCBSSN&gt; counterpart of record 3521, with the same constants and
    /// nesting.
    /// </summary>
    private static void RegisterNFeDetImpostoIBSCBSgTribSNgCBSSNCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3522"
            , "<gCBSSN>"
            , "vCBSSN", false, ChainsConstants.Length15, ChainsConstants.Length2)
            , "3522"
            , "<gCBSSN>"
            , "pCBSSN", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgTribSNgCBSSNCommand), verifyChain);
    }

    /// <summary>
    /// Record 3551 has three links. qBCMono is outermost with only Length15 and Length4. It lacks
    /// the false, Length11, Length0 that qBCMonoReten receives in records 3490 and 3491.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSMonoAdRemgMonoPadraoCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3551"
            , "<gMonoPadrao>"
            , "vIBSMono", false, ChainsConstants.Length15, ChainsConstants.Length2)
            , "3551"
            , "<gMonoPadrao>"
            , "adRemIBS", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2)
            , "3551"
            , "<gMonoPadrao>"
            , "qBCMono", false, ChainsConstants.Length15, ChainsConstants.Length4));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSMonoAdRemgMonoPadraoCommand), verifyChain);
    }

    /// <summary>
    /// Record 3552 reuses the &lt;gMonoReten&gt; tag and the IBS field names of record 3490 but has
    /// no CBS links. Its qBCMonoReten link also omits the trailing false, Length11, Length0. Only
    /// the record code distinguishes the two chains' data.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSMonoAdRemgMonoRetenCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3552"
            , "<gMonoReten>"
            , "vIBSMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length2)
            , "3552"
            , "<gMonoReten>"
            , "adRemIBSReten", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2)
            , "3552"
            , "<gMonoReten>"
            , "qBCMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length4));


        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSMonoAdRemgMonoRetenCommand), verifyChain);
    }

    /// <summary>
    /// Record 3553 has a single decimal link for vIBSMonoRet. RecordNumberChain is still applied,
    /// as in every chain here.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSMonoAdRemgMonoRetCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null
            , "3553"
            , "<gMonoRet>"
            , "vIBSMonoRet", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSMonoAdRemgMonoRetCommand), verifyChain);
    }

    /// <summary>
    /// Record 3554 pairs the value vIBSDiferenca (Length15, Length2) with the quantity qBCBioComb,
    /// which passes Length4 as its second constant.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSMonoAdRemgpBioDiferencaCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3554"
            , "<gpBioDiferenca>"
            , "vIBSDiferenca", false, ChainsConstants.Length15, ChainsConstants.Length2)
         , "3554"
         , "<gpBioDiferenca>"
         , "qBCBioComb", false, ChainsConstants.Length15, ChainsConstants.Length4));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSMonoAdRemgpBioDiferencaCommand), verifyChain);
    }


    /// <summary>
    /// Record 3556 builds the largest chain in this file, with six decimal links. vIBSMono is
    /// innermost and vBCMono is outermost. The municipal and state rates pAliqMonoMun and
    /// pAliqMonoUF take the extended argument list, and the three values and the base take Length15
    /// and Length2.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSMonoAdValoremgMonoPadraoCommand()
  {
    IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
                    , "3556"
                   , "<gMonoPadrao>"
                   , "vIBSMono", false, ChainsConstants.Length15, ChainsConstants.Length2)
             , "3556"
             , "<gMonoPadrao>"
             , "vIBSMonoMun", false, ChainsConstants.Length15, ChainsConstants.Length2)
           , "3556"
           , "<gMonoPadrao>"
           , "pAliqMonoMun", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2)
            , "3556"
            , "<gMonoPadrao>"
            , "vIBSMonoUF", false, ChainsConstants.Length15, ChainsConstants.Length2)
          , "3556"
          , "<gMonoPadrao>"
          , "pAliqMonoUF", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2)
       , "3556"
       , "<gMonoPadrao>"
       , "vBCMono", false, ChainsConstants.Length15, ChainsConstants.Length2));

    // Registered under the ad valorem standard-group command. It is kept separate from record
    // 3551, which covers the same <gMonoPadrao> tag with adRem fields.
    ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSMonoAdValoremgMonoPadraoCommand), verifyChain);
  }

    /// <summary>
    /// Record 3557 follows the shape of record 3552. pAliqMonoReten replaces adRemIBSReten with the
    /// same extended arguments. vBCMonoReten with Length2 replaces qBCMonoReten with Length4.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSMonoAdValoremgMonoRetenCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3557"
            , "<gMonoReten>"
            , "vIBSMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length2)
            , "3557"
            , "<gMonoReten>"
            , "pAliqMonoReten", false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2)
            , "3557"
            , "<gMonoReten>"
            , "vBCMonoReten", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSMonoAdValoremgMonoRetenCommand), verifyChain);
    }

    /// <summary>
    /// Record 3558 has the same single-link shape and constants as record 3553.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSMonoAdValoremgMonoRetCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(null
            , "3558"
            , "<gMonoRet>"
            , "vIBSMonoRet", false, ChainsConstants.Length15, ChainsConstants.Length2));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSMonoAdValoremgMonoRetCommand), verifyChain);
    }

    /// <summary>
    /// Record 3559 has the same two links and constants as record 3554, registered under the ad
    /// valorem variant of the command.
    /// </summary>
    private static void RegisterNFeDetImpostogIBSMonoAdValoremgpBioDiferencaCommand()
    {
        IVerifyChain verifyChain = new RecordNumberChain(new NumericDecimalPlacesChain(new NumericDecimalPlacesChain(null
            , "3559"
            , "<gpBioDiferenca>"
            , "vIBSDiferenca", false, ChainsConstants.Length15, ChainsConstants.Length2)
         , "3559"
         , "<gpBioDiferenca>"
         , "qBCBioComb", false, ChainsConstants.Length15, ChainsConstants.Length4));

        ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSMonoAdValoremgpBioDiferencaCommand), verifyChain);
    }
}
