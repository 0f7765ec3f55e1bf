/*
 * Builds verification chains for the <IS> group and the IBS/CBS item-tax groups, and registers
 * each one in ChainSingleton.Instance under the command type it belongs to. Each chain is built by
 * nesting constructors: a field check takes another chain as its first argument, and the innermost
 * check takes null. Every field check also takes a code string, a group tag, a field name, a flag,
 * and either length constants or an enum constant from ChainsConstants. The outermost wrapper is a
 * RecordNumberChain, or a JumpRecordChain with a count for the IS, gIBSUF, gIBSMun and gCBS footer
 * commands. The methods share no state apart from the singleton registry, and each one registers a
 * distinct command type.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;

using Generic = JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    /// <summary>
    /// Represents a singleton class for managing and registering NFe (Nota Fiscal Eletrônica) 400 chains.
    /// </summary>
    public static partial class NFe400ChainSingleton
    {
        /// <summary>
        /// Registers the NFeDetImpostoISTribCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostoISTribCommand()
        {
            // Read the nesting from the inside out. The qTrib decimal check has a null first
            // argument, so it is the innermost link. The uTrib CharactersChain wraps it, and
            // RecordNumberChain wraps both. qTrib takes Length15 and Length4 followed by false,
            // Length11 and Length0. The p-prefixed fields further down instead pass true, Length3
            // and Length2, so this tail must not be copied from them.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.CharactersChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3462",
                        "<IS>",
                        "qTrib",
                        false,
                        ChainsConstants.Length15,
                        ChainsConstants.Length4,
                        false, //Tamanho máximo desse campo é 11, mas como estamos usando ZERO(s) estourará
                        ChainsConstants.Length11,
                        ChainsConstants.Length0                       
                    ),
                    "3462",
                    "<IS>",
                    "uTrib",
                    false,
                    ChainsConstants.Length1,
                    ChainsConstants.Length6
                )
            );

            // Registration is keyed by Type. This chain is only found through
            // NFeDetImpostoISTribCommand, and the typeof here is the sole link between the command
            // and its checks.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoISTribCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostoISFooterCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostoISFooterCommand()
        {
            // The footer uses JumpRecordChain around a single vIS check, with a trailing count of
            // 4. The gIBSUF, gIBSMun and gCBS footer chains below pass 2. It shares the <IS> tag
            // with the ISTrib chain but carries code "3461" instead of "3462".
            Generic.IVerifyChain verifyChain = new Generic.JumpRecordChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3461",
                    "<IS>",
                    "vIS",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                ),
                4);

            // Keyed by NFeDetImpostoISFooterCommand. The footer and the ISTrib chain are two
            // separate registry entries.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoISFooterCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostoIBSCBSCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostoIBSCBSCommand()
        {
            // In the nesting, CST wraps cClassTrib, which wraps the indDoacao enum check.
            // indDoacao passes true as its flag, where both integer checks pass false. It also
            // takes ChainsConstants.TindDoacaoEnum in place of length constants. CST and
            // cClassTrib each repeat the same constant in both length positions (Length3/Length3
            // and Length6/Length6). The gTribRegular chain further down uses the same pair for
            // CSTReg and cClassTribReg.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericIntegerWithZeroChain(
                    new Generic.NumericIntegerWithZeroChain(
                        new Generic.EnumChain(
                            null,
                            "3466",
                            "<IBSCBS>",
                            "indDoacao",
                            true,
                            ChainsConstants.TindDoacaoEnum
                        ),
                        "3466",
                        "<IBSCBS>",
                        "cClassTrib",
                        false,
                        ChainsConstants.Length6,
                        ChainsConstants.Length6
                    ),
                    "3466",
                    "<IBSCBS>",
                    "CST",
                    false,
                    ChainsConstants.Length3,
                    ChainsConstants.Length3
                )
            );

            // The key is NFeDetImpostoIBSCBSHeaderCommand, not a type spelled like the method
            // name. Lookups for the header command therefore get this CST/cClassTrib/indDoacao
            // chain.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSHeaderCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostoIBSCBSgIBSCBSCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostoIBSCBSgIBSCBSCommand()
        {
            // The chain holds a single vBC check. Every v-prefixed field in this file uses the
            // same plain Length15/Length2 pair with no extra arguments. New value fields can
            // follow that shape.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3467",
                    "<gIBSCBS>",
                    "vBC",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                )
            );

            // Keyed by NFeDetImpostoIBSCBSgIBSCBSCommand. The vIBS chain below reuses the
            // <gIBSCBS> tag under its own type and code.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgIBSCBSCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgIBSUFCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSUFCommand()
        {
            // The chain holds a single pIBSUF check. Every p-prefixed field here passes the same
            // five trailing arguments: Length7, Length4, true, Length3, Length2. The percentage
            // checks in the later groups repeat this argument set unchanged.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3468",
                    "<gIBSUF>",
                    "pIBSUF",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by NFeDetImpostogIBSCBSgIBSUFCommand. Its footer is registered separately
            // under its own type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSUFCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgIBSUFFooterCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSUFFooterCommand()
        {
            // This footer uses the same code "3468" and <gIBSUF> tag as the header chain above. It
            // differs in its JumpRecordChain wrapper with a count of 2 and its single vIBSUF value
            // check.
            Generic.IVerifyChain verifyChain = new Generic.JumpRecordChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3468",
                    "<gIBSUF>",
                    "vIBSUF",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                ),
                2
            );

            // Keyed by the gIBSUF footer type, separate from the gIBSUF header entry, even though
            // both chains carry code "3468".
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSUFFooterCommand), verifyChain);
        }

        /// <summary>
        /// Regista a cadeia NFeDetImpostogIBSCBSgIBSUFgDifCommand.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSUFgDifCommand()
        {
            // The pDif percentage check wraps the vDif value check, all under RecordNumberChain.
            // The gIBSMun and gCBS gDif chains below repeat this exact shape. Only the code string
            // differs: "3469" here, "3475" and "3481" there.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3469",
                        "<gDif>",
                        "vDif",
                        false,
                        ChainsConstants.Length15,
                        ChainsConstants.Length2
                    ),
                    "3469",
                    "<gDif>",
                    "pDif",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by the gIBSUF gDif type. The <gDif> tag recurs in three registrations, so the
            // Type key and code string are what tell them apart.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSUFgDifCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostoIBSCBSgIBSUFgDevTribCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSUFgDevTribCommand()
        {
            // Here the value check wraps the percentage check: vDevTrib is outer and pDevTrib is
            // inner, the reverse of the gDif ordering. pDevTrib passes true as its flag, where
            // every other p-prefixed field in this file passes false.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3470",
                        "<gDevTrib>",
                        "pDevTrib",
                        true,
                        ChainsConstants.Length7,
                        ChainsConstants.Length4,
                        true,
                        ChainsConstants.Length3,
                        ChainsConstants.Length2
                    ),
                    "3470",
                    "<gDevTrib>",
                    "vDevTrib",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                )
            );

            // The key type is NFeDetImpostoIBSCBSgIBSUFgDevTribCommand, whose spelling differs
            // from this method's name. Trace this registration by the type, not the method.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgIBSUFgDevTribCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgIBSUFgRedCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSUFgRedCommand()
        {
            // pRedAliq wraps pAliqEfet, and both use the shared percentage argument set. The
            // gIBSMun and gCBS gRed chains are identical apart from codes "3477" and "3483".
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3471",
                        "<gRed>",
                        "pAliqEfet",
                        false,
                        ChainsConstants.Length7,
                        ChainsConstants.Length4,
                        true,
                        ChainsConstants.Length3,
                        ChainsConstants.Length2
                    ),
                    "3471",
                    "<gRed>",
                    "pRedAliq",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by the gIBSUF gRed type. Its two percentage checks are the chain's only
            // fields.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSUFgRedCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgIBSMunCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSMunCommand()
        {
            // This is the gIBSMun counterpart of the gIBSUF chain. It holds a single pIBSMun
            // percentage check under code "3474", which its footer below also uses.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3474",
                    "<gIBSMun>",
                    "pIBSMun",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by NFeDetImpostogIBSCBSgIBSMunCommand. This entry is independent of the footer
            // entry that follows.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSMunCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgIBSMunFooterCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSMunFooterCommand()
        {
            // The footer uses the same shape as the gIBSUF footer: JumpRecordChain with count 2
            // around a single value check, here vIBSMun with the header's code "3474".
            Generic.IVerifyChain verifyChain = new Generic.JumpRecordChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3474",
                    "<gIBSMun>",
                    "vIBSMun",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                ),
                2
            );

            // Keyed by the gIBSMun footer type. Header and footer are looked up by their own
            // types.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSMunFooterCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgIBSMungDifCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSMungDifCommand()
        {
            // This chain matches the gIBSUF gDif chain field for field, with pDif wrapping vDif.
            // Only the code string "3475" differs, so changes to one gDif layout likely need
            // mirroring in the other two.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3475",
                        "<gDif>",
                        "vDif",
                        false,
                        ChainsConstants.Length15,
                        ChainsConstants.Length2
                    ),
                    "3475",
                    "<gDif>",
                    "pDif",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by the gIBSMun gDif type, distinct from the gIBSUF and gCBS gDif types.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSMungDifCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgIBSMungDevTribCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSMungDevTribCommand()
        {
            // This matches the gIBSUF gDevTrib chain: vDevTrib wraps pDevTrib, and pDevTrib
            // carries the true flag. Only the code string "3476" changes.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3476",
                        "<gDevTrib>",
                        "pDevTrib",
                        true,
                        ChainsConstants.Length7,
                        ChainsConstants.Length4,
                        true,
                        ChainsConstants.Length3,
                        ChainsConstants.Length2
                    ),
                    "3476",
                    "<gDevTrib>",
                    "vDevTrib",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                )
            );

            // Keyed by the gIBSMun gDevTrib type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSMungDevTribCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgIBSMungRedCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgIBSMungRedCommand()
        {
            // Same two-percentage layout as the other gRed chains, with pRedAliq wrapping
            // pAliqEfet, under code "3477".
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3477",
                        "<gRed>",
                        "pAliqEfet",
                        false,
                        ChainsConstants.Length7,
                        ChainsConstants.Length4,
                        true,
                        ChainsConstants.Length3,
                        ChainsConstants.Length2
                    ),
                    "3477",
                    "<gRed>",
                    "pRedAliq",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by the gIBSMun gRed type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgIBSMungRedCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSvIBSCommand chain.
        /// </summary>
        public static void RegisterNFeDetImpostogIBSCBSvIBSCommand()
        {
            // This method is public while most registration methods here are private, so it can
            // also be called from outside the class. Its single vIBS check reuses the <gIBSCBS>
            // tag but takes code "3478", not the "3467" used by the vBC chain.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3478",
                    "<gIBSCBS>",
                    "vIBS",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                )
            );

            // Keyed by NFeDetImpostogIBSCBSvIBSCommand, separate from the vBC entry that shares
            // the same group tag.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSvIBSCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgCBSCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgCBSCommand()
        {
            // This is the CBS counterpart of the gIBSUF and gIBSMun chains: a single pCBS
            // percentage check under code "3480", shared with its footer.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3480",
                    "<gCBS>",
                    "pCBS",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by NFeDetImpostogIBSCBSgCBSCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgCBSCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgCBSFooterCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgCBSFooterCommand()
        {
            // This is the third footer built as JumpRecordChain with count 2 around a single value
            // check, here vCBS under code "3480".
            Generic.IVerifyChain verifyChain = new Generic.JumpRecordChain(
                new Generic.NumericDecimalPlacesChain(
                    null,
                    "3480",
                    "<gCBS>",
                    "vCBS",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                ),
                2
            );

            // Keyed by the gCBS footer type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgCBSFooterCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgCBSgDifCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgCBSgDifCommand()
        {
            // The pDif-over-vDif layout appears here for the third time, under code "3481".
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3481",
                        "<gDif>",
                        "vDif",
                        false,
                        ChainsConstants.Length15,
                        ChainsConstants.Length2
                    ),
                    "3481",
                    "<gDif>",
                    "pDif",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by the gCBS gDif type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgCBSgDifCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgCBSgDevTribCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgCBSgDevTribCommand()
        {
            // vDevTrib wraps pDevTrib, with the true flag on pDevTrib, as in the gIBSUF and
            // gIBSMun versions. Code is "3482".
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3482",
                        "<gDevTrib>",
                        "pDevTrib",
                        true,
                        ChainsConstants.Length7,
                        ChainsConstants.Length4,
                        true,
                        ChainsConstants.Length3,
                        ChainsConstants.Length2
                    ),
                    "3482",
                    "<gDevTrib>",
                    "vDevTrib",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                )
            );

            // Keyed by the gCBS gDevTrib type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgCBSgDevTribCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgCBSgRedCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgCBSgRedCommand()
        {
            // pRedAliq wraps pAliqEfet under code "3483", the same as the other two gRed chains.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3483",
                        "<gRed>",
                        "pAliqEfet",
                        false,
                        ChainsConstants.Length7,
                        ChainsConstants.Length4,
                        true,
                        ChainsConstants.Length3,
                        ChainsConstants.Length2
                    ),
                    "3483",
                    "<gRed>",
                    "pRedAliq",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // Keyed by the gCBS gRed type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgCBSgRedCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand()
        {
            // This is the deepest mixed chain in the file. From outside in: the tpALCZFMCBS enum
            // check takes ChainsConstants.TtpALCZFMCBSEnum, nProcSuframa is a CharactersChain with
            // the true flag and Length8/Length12, pAliqEfetRegCBS is a percentage check, and
            // vTribRegCBS is the innermost value check.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.EnumChain(
                    new Generic.CharactersChain(
                        new Generic.NumericDecimalPlacesChain(
                            new Generic.NumericDecimalPlacesChain(
                                null,
                                "3484",
                                "<gALCZFMCBS>",
                                "vTribRegCBS",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2
                            ),
                            "3484",
                            "<gALCZFMCBS>",
                            "pAliqEfetRegCBS",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2
                        ),
                        "3484",
                        "<gALCZFMCBS>",
                        "nProcSuframa",
                        true,
                        ChainsConstants.Length8,
                        ChainsConstants.Length12
                    ),
                    "3484",
                    "<gALCZFMCBS>",
                    "tpALCZFMCBS",
                    false,
                    ChainsConstants.TtpALCZFMCBSEnum
                )
            );

            // Keyed by the gALCZFMCBS type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgCBSgALCZFMCBSCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostogIBSCBSgTribRegularCommand chain.
        /// </summary>
        public static void RegisterNFeDetImpostogIBSCBSgTribRegularCommand()
        {
            // This is public like the vIBS method, and it is the longest chain here, with eight
            // checks under code "1486". CSTReg is outermost and wraps cClassTribReg; both are
            // NumericIntegerWithZeroChain with equal length pairs, as in the IBSCBS header. Below
            // them sit percentage and value pairs for IBSUF, IBSMun and CBS, ending with
            // vTribRegCBS as the innermost link.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericIntegerWithZeroChain(
                    new Generic.NumericIntegerWithZeroChain(
                        new Generic.NumericDecimalPlacesChain(
                            new Generic.NumericDecimalPlacesChain(
                                new Generic.NumericDecimalPlacesChain(
                                    new Generic.NumericDecimalPlacesChain(
                                        new Generic.NumericDecimalPlacesChain(
                                            new Generic.NumericDecimalPlacesChain(
                                                null,
                                                "1486",
                                                "<gTribRegular>",
                                                "vTribRegCBS",
                                                false,
                                                ChainsConstants.Length15,
                                                ChainsConstants.Length2
                                            ),
                                            "1486",
                                            "<gTribRegular>",
                                            "pAliqEfetRegCBS",
                                            false,
                                            ChainsConstants.Length7,
                                            ChainsConstants.Length4,
                                            true,
                                            ChainsConstants.Length3,
                                            ChainsConstants.Length2
                                        ),
                                        "1486",
                                        "<gTribRegular>",
                                        "vTribRegIBSMun",
                                        false,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2
                                    ),
                                    "1486",
                                    "<gTribRegular>",
                                    "pAliqEfetRegIBSMun",
                                    false,
                                    ChainsConstants.Length7,
                                    ChainsConstants.Length4,
                                    true,
                                    ChainsConstants.Length3,
                                    ChainsConstants.Length2
                                ),
                                "1486",
                                "<gTribRegular>",
                                "vTribRegIBSUF",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2
                            ),
                            "1486",
                            "<gTribRegular>",
                            "pAliqEfetRegIBSUF",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2
                        ),
                        "1486",
                        "<gTribRegular>",
                        "cClassTribReg",
                        false,
                        ChainsConstants.Length6,
                        ChainsConstants.Length6
                    ),
                    "1486",
                    "<gTribRegular>",
                    "CSTReg",
                    false,
                    ChainsConstants.Length3,
                    ChainsConstants.Length3
                )
            );

            // Keyed by NFeDetImpostogIBSCBSgTribRegularCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgTribRegularCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostoGIBSCBSgTribCompraGovCommand chain.
        /// </summary>
        public static void RegisterNFeDetImpostoGIBSCBSgTribCompraGovCommand()
        {
            // Six decimal checks under code "3487" alternate percentage and value in the same
            // order as the lower part of gTribRegular. pAliqIBSUF is outermost and vTribCBS is
            // innermost. There is no leading CST pair.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        new Generic.NumericDecimalPlacesChain(
                            new Generic.NumericDecimalPlacesChain(
                                new Generic.NumericDecimalPlacesChain(
                                    new Generic.NumericDecimalPlacesChain(
                                        null,
                                        "3487",
                                        "<gTribCompraGov>",
                                        "vTribCBS",
                                        false,
                                        ChainsConstants.Length15,
                                        ChainsConstants.Length2
                                    ),
                                    "3487",
                                    "<gTribCompraGov>",
                                    "pAliqCBS",
                                    false,
                                    ChainsConstants.Length7,
                                    ChainsConstants.Length4,
                                    true,
                                    ChainsConstants.Length3,
                                    ChainsConstants.Length2
                                ),
                                "3487",
                                "<gTribCompraGov>",
                                "vTribIBSMun",
                                false,
                                ChainsConstants.Length15,
                                ChainsConstants.Length2
                            ),
                            "3487",
                            "<gTribCompraGov>",
                            "pAliqIBSMun",
                            false,
                            ChainsConstants.Length7,
                            ChainsConstants.Length4,
                            true,
                            ChainsConstants.Length3,
                            ChainsConstants.Length2
                        ),
                        "3487",
                        "<gTribCompraGov>",
                        "vTribIBSUF",
                        false,
                        ChainsConstants.Length15,
                        ChainsConstants.Length2
                    ),
                    "3487",
                    "<gTribCompraGov>",
                    "pAliqIBSUF",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                )
            );

            // The key is NFeDetImpostogIBSCBSgTribCompraGovCommand with a lowercase g, unlike the
            // method's GIBSCBS spelling. Trace this registration by the type.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostogIBSCBSgTribCompraGovCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand()
        {
            // Unlike the other footers in this file, this one is wrapped in RecordNumberChain
            // rather than JumpRecordChain. Its two value checks nest with vTotIBSMonoItem wrapping
            // vTotCBSMonoItem under code "3488".
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new Generic.NumericDecimalPlacesChain(
                    new Generic.NumericDecimalPlacesChain(
                        null,
                        "3488",
                        "<gIBSCBSMono>",
                        "vTotCBSMonoItem",
                        false,
                        ChainsConstants.Length15,
                        ChainsConstants.Length2
                    ),
                    "3488",
                    "<gIBSCBSMono>",
                    "vTotIBSMonoItem",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                )
            );

            // Keyed by NFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand), verifyChain);
        }

        /// <summary>
        /// Registers the NFeDetImpostoIBSCBSgMonoPadraoCommand chain.
        /// </summary>
        private static void RegisterNFeDetImpostoIBSCBSgMonoPadraoCommand()
        {
            // All five checks use IBSCBSgIBSCBSMonoChain, brought in by the Chains.NFe using
            // directive, instead of a Generic chain. The flat indentation hides the nesting:
            // qBCMono is outermost and vCBSMono is innermost. The argument shapes mirror the
            // decimal checks elsewhere. The adRem fields use the percentage set, and qBCMono uses
            // qTrib's Length15, Length4, false, Length11, Length0 tail.
            Generic.IVerifyChain verifyChain = new Generic.RecordNumberChain(
                new IBSCBSgIBSCBSMonoChain(
                new IBSCBSgIBSCBSMonoChain(
                new IBSCBSgIBSCBSMonoChain(
                new IBSCBSgIBSCBSMonoChain(
                new IBSCBSgIBSCBSMonoChain(
                    null,
                    "3489",
                    "<gMonoPadrao>",
                    "vCBSMono",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                    ),
                    "3489",
                    "<gMonoPadrao>",
                    "vIBSMono",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length2
                    ),
                    "3489",
                    "<gMonoPadrao>",
                    "adRemCBS",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                    ),
                    "3489",
                    "<gMonoPadrao>",
                    "adRemIBS",
                    false,
                    ChainsConstants.Length7,
                    ChainsConstants.Length4,
                    true,
                    ChainsConstants.Length3,
                    ChainsConstants.Length2
                    ),
                    "3489",
                    "<gMonoPadrao>",
                    "qBCMono",
                    false,
                    ChainsConstants.Length15,
                    ChainsConstants.Length4,
                    false, //Tamanho máximo desse campo é 11, mas como o primeiro caractere é ZERO ficamos apenas com 12
                    ChainsConstants.Length11,
                    ChainsConstants.Length0
                    )
            );

            // Keyed by NFeDetImpostoIBSCBSgMonoPadraoCommand, the last registration in this group.
            ChainSingleton.Instance.Register(typeof(NFeDetImpostoIBSCBSgMonoPadraoCommand), verifyChain);
        }
    }
}
