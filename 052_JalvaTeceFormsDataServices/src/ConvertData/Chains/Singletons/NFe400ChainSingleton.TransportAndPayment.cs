/*
 * Builds field-validation chains for the totals, transport, billing, payment, intermediary and
 * additional-information records of the NFe400 layout, and stores each chain in the shared
 * ChainSingleton.Instance keyed by the command's Type. Each link is passed to the constructor of
 * the link above it as its first argument, and null ends the innermost link. Every chain built in
 * this file has a RecordNumberChain at its head. Each link carries a record constant, a value
 * constant, a field name, a boolean, and limits that depend on its type: length constants, an enum
 * set, or a regex pattern with its message.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send.InfIntermed;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
        /// <summary>
        /// Read from the head inward, this chain is RecordNumberChain, then vIBS, then vCredPres,
        /// then vCredPresCondSus. The source lists the innermost link first, so the field order
        /// runs opposite to reading order. All three decimal links use the AgroupIBS record and
        /// value constants, pass false, and take Length15 and Length2.
        /// </summary>
        private static void RegisterNFeTotalIBSCBSTotgIBSFooterCommand()
        {
            // The innermost field is named by a string literal rather than a NFe400Constants
            // member, so a search or rename on the constants will not reach it.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                     new NumericDecimalPlacesChain(
                         new NumericDecimalPlacesChain(
                             new NumericDecimalPlacesChain(null,
                                 NFe400Constants.AgroupIBSRecord,
                                 NFe400Constants.AgroupIBSValue,
                                 "vCredPresCondSus",
                                 false, ChainsConstants.Length15, ChainsConstants.Length2),
                             NFe400Constants.AgroupIBSRecord,
                             NFe400Constants.AgroupIBSValue,
                             NFe400Constants.FieldvCredPres,
                             false, ChainsConstants.Length15, ChainsConstants.Length2),
                         NFe400Constants.AgroupIBSRecord,
                         NFe400Constants.AgroupIBSValue,
                         NFe400Constants.FieldvIBS,
                         false, ChainsConstants.Length15, ChainsConstants.Length2));

            // Only the head is handed to Register. The other links are reachable only through the
            // successors they were constructed with, so anything not nested inside this
            // RecordNumberChain is not part of the registered chain.
            ChainSingleton.Instance
                .Register(typeof(NFeTotalIBSCBSTotgIBSFooterCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// This has the same three-link shape as the IBS footer, but on the AgroupIBSUF constants.
        /// From the head inward the fields are vDif, vDevTrib, then vIBSUF, each with false,
        /// Length15 and Length2.
        /// </summary>
        private static void RegisterNFeTotalIBSCBSTotgIBSgIBSUFCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(null,
                                    NFe400Constants.AgroupIBSUFRecord,
                                    NFe400Constants.AgroupIBSUFValue,
                                    NFe400Constants.FieldvIBSUF,
                                    false, ChainsConstants.Length15, ChainsConstants.Length2),
                                NFe400Constants.AgroupIBSUFRecord,
                                NFe400Constants.AgroupIBSUFValue,
                                NFe400Constants.FieldvDevTrib,
                                false, ChainsConstants.Length15, ChainsConstants.Length2),
                            NFe400Constants.AgroupIBSUFRecord,
                            NFe400Constants.AgroupIBSUFValue,
                            NFe400Constants.FieldvDif,
                            false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFeTotalIBSCBSTotgIBSgIBSUFCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// This builds the municipal counterpart of the UF chain on AgroupIBSMunRecord. From the
        /// head inward it checks vDif, vDevTrib and vIBSMun, with the same flag and length
        /// constants as the UF chain.
        /// </summary>
        private static void RegisterNFeTotalIBSCBSTotgIBSgIBSMunCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                        new NumericDecimalPlacesChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(null,
                                    NFe400Constants.AgroupIBSMunRecord,
                                    NFe400Constants.AgroupIBSUFValue,
                                    NFe400Constants.FieldvIBSMun,
                                    false, ChainsConstants.Length15, ChainsConstants.Length2),
                                NFe400Constants.AgroupIBSMunRecord,
                                NFe400Constants.AgroupIBSUFValue,
                                NFe400Constants.FieldvDevTrib,
                                false, ChainsConstants.Length15, ChainsConstants.Length2),
                            NFe400Constants.AgroupIBSMunRecord,
                            NFe400Constants.AgroupIBSUFValue,
                            NFe400Constants.FieldvDif,
                            false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFeTotalIBSCBSTotgIBSgIBSMunCommand),
                          firstOfChainOfResponsability);
        }


        /// <summary>
        /// The CBS totals use five decimal links on the AgroupCBS constants. From the head inward
        /// they are vDif, vDevTrib, vCBS, vCredPres and vCredPresCondSus, every one with false,
        /// Length15 and Length2.
        /// </summary>
        private static void RegisterNFeTotalIBSCBSTotgCBSCommand()
        {
            // A link's own arguments appear after its entire inner chain, just below the closing
            // parenthesis of the link it wraps. To move or add a field, relocate the whole
            // constructor call, not only the field line, or a field ends up paired with another
            // link's limits.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                             new NumericDecimalPlacesChain(
                                 new NumericDecimalPlacesChain(
                                     new NumericDecimalPlacesChain(
                                         new NumericDecimalPlacesChain(
                                             new NumericDecimalPlacesChain(null,
                                                 NFe400Constants.AgroupCBSRecord,
                                                 NFe400Constants.AgroupCBSValue,
                                                 "vCredPresCondSus",
                                                 false, ChainsConstants.Length15, ChainsConstants.Length2),
                                             NFe400Constants.AgroupCBSRecord,
                                             NFe400Constants.AgroupCBSValue,
                                             NFe400Constants.FieldvCredPres,
                                             false, ChainsConstants.Length15, ChainsConstants.Length2),
                                         NFe400Constants.AgroupCBSRecord,
                                         NFe400Constants.AgroupCBSValue,
                                         NFe400Constants.FieldvCBS,
                                         false, ChainsConstants.Length15, ChainsConstants.Length2),
                                     NFe400Constants.AgroupCBSRecord,
                                     NFe400Constants.AgroupCBSValue,
                                     NFe400Constants.FieldvDevTrib,
                                     false, ChainsConstants.Length15, ChainsConstants.Length2),
                                 NFe400Constants.AgroupCBSRecord,
                                 NFe400Constants.AgroupCBSValue,
                                 NFe400Constants.FieldvDif,
                                 false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFeTotalIBSCBSTotgCBSCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The mono group holds six decimal links. From the head inward they are vIBSMono,
        /// vCBSMono, vIBSMonoReten, vCBSMonoReten, vIBSMonoRet and vCBSMonoRet. All use the
        /// AgroupMono constants with false, Length15 and Length2.
        /// </summary>
        private static void RegisterNFeTotalIBSCBSTotgMonoCommand()
        {
            // vCBSMonoRet is the deepest link here because it is the one whose successor is null.
            // Any field added below it must take over that null.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new NumericDecimalPlacesChain(
                                     new NumericDecimalPlacesChain(
                                         new NumericDecimalPlacesChain(
                                             new NumericDecimalPlacesChain(
                                                 new NumericDecimalPlacesChain(
                                                     new NumericDecimalPlacesChain(null,
                                                         NFe400Constants.AgroupMonoRecord,
                                                         NFe400Constants.AgroupMonoValue,
                                                        NFe400Constants.FieldvCBSMonoRet,
                                                         false, ChainsConstants.Length15, ChainsConstants.Length2),
                                                     NFe400Constants.AgroupMonoRecord,
                                                     NFe400Constants.AgroupMonoValue,
                                                     NFe400Constants.FieldvIBSMonoRet,
                                                     false, ChainsConstants.Length15, ChainsConstants.Length2),
                                                 NFe400Constants.AgroupMonoRecord,
                                                 NFe400Constants.AgroupMonoValue,
                                                 NFe400Constants.FieldvCBSMonoReten,
                                                 false, ChainsConstants.Length15, ChainsConstants.Length2),
                                             NFe400Constants.AgroupMonoRecord,
                                             NFe400Constants.AgroupMonoValue,
                                             NFe400Constants.FieldvIBSMonoReten,
                                             false, ChainsConstants.Length15, ChainsConstants.Length2),
                                         NFe400Constants.AgroupMonoRecord,
                                         NFe400Constants.AgroupMonoValue,
                                         NFe400Constants.FieldvCBSMono,
                                         false, ChainsConstants.Length15, ChainsConstants.Length2),
                                     NFe400Constants.AgroupMonoRecord,
                                     NFe400Constants.AgroupMonoValue,
                                     NFe400Constants.FieldvIBSMono,
                                     false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFeTotalIBSCBSTotgMonoCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The credit-reversal totals have two decimal links: vIBSEstCred sits next to the head,
        /// and vCBSEstCred ends the chain. The command type registered is
        /// NFeTotalIBSCBSTotgEstornoCredCommand.
        /// </summary>
        private static void RegisterNFeTotalIBSCBSTotgEstornoCred()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new NumericDecimalPlacesChain(
                                     new NumericDecimalPlacesChain(null,
                                         NFe400Constants.AgroupEstornoCredRecord,
                                         NFe400Constants.AgroupEstornoCredValue,
                                        NFe400Constants.FieldvCBSEstCred,
                                         false, ChainsConstants.Length15, ChainsConstants.Length2),
                                     NFe400Constants.AgroupEstornoCredRecord,
                                     NFe400Constants.AgroupEstornoCredValue,
                                     NFe400Constants.FieldvIBSEstCred,
                                     false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFeTotalIBSCBSTotgEstornoCredCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// This has the same two-link shape on the TribSN constants: vIBSSN next to the head, then
        /// vCBSSN as the last link with a null successor.
        /// </summary>
        private static void RegisterNFeTotalIBSCBSTotgTribSN()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new NumericDecimalPlacesChain(
                                     new NumericDecimalPlacesChain(null,
                                         NFe400Constants.AgroupTribSNRecord,
                                         NFe400Constants.AgroupTribSNValue,
                                        NFe400Constants.FieldvCBSSN,
                                         false, ChainsConstants.Length15, ChainsConstants.Length2),
                                     NFe400Constants.AgroupTribSNRecord,
                                     NFe400Constants.AgroupTribSNValue,
                                     NFe400Constants.FieldvIBSSN,
                                     false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFeTotalIBSCBSTotgTribSNCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The chain is the head plus one decimal link for vNFTot on the Total constants. That
        /// link's null successor makes it the end of the chain.
        /// </summary>
        private static void RegisterNFeTotalvNFTotCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new NumericDecimalPlacesChain(
                                     null,
                                     NFe400Constants.TotalRecord,
                                     NFe400Constants.TotalValue,
                                     NFe400Constants.FieldvNFTot,
                                     false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFeTotalvNFTotCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The transport header has a single EnumChain on modFrete. Its accepted set is
        /// ChainsConstants.EnumModFreteNFe400, so it takes an enum set rather than a pair of length
        /// constants.
        /// </summary>
        private static void RegisterNFeTranspHeaderCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new EnumChain(
                                     null,
                                     NFe400Constants.TranspRecord,
                                     NFe400Constants.TranspValue,
                                     NFe400Constants.FieldmodFrete,
                                     false, ChainsConstants.EnumModFreteNFe400));

            ChainSingleton.Instance
                .Register(typeof(NFeTranspHeaderCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The carrier chain runs, from the head inward: CNPJCPF through CnpjCpfChain, xNome, IE
        /// against TIeDestPattern with TIeDestMsg, xEnder, xMun, then UF against EnumUfNFe400.
        /// Every link here passes true, whereas the totals chains pass false.
        /// </summary>
        private static void RegisterNFeTranspTransportaCommand()
        {
            // CnpjCpfChain receives only the record, value, field and flag, with no size or
            // pattern. Its checking rules therefore come entirely from that class.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                            new CnpjCpfChain(
                                new CharactersChain(
                                    new RegexPatternChain(
                                        new CharactersChain(
                                            new CharactersChain(
                                                new EnumChain(
                                                    null,
                                                     NFe400Constants.TranspTransportaRecord,
                                                     NFe400Constants.TranspTransportaValue,
                                                     NFe400Constants.FieldUF,
                                                     true, ChainsConstants.EnumUfNFe400),
                                                  NFe400Constants.TranspTransportaRecord,
                                                 NFe400Constants.TranspTransportaValue,
                                                 NFe400Constants.FieldxMun,
                                                true, ChainsConstants.Length1, ChainsConstants.Length60),
                                             NFe400Constants.TranspTransportaRecord,
                                             NFe400Constants.TranspTransportaValue,
                                             NFe400Constants.FieldxEnder,
                                             true, ChainsConstants.Length1, ChainsConstants.Length60),
                                        NFe400Constants.TranspTransportaRecord,
                                        NFe400Constants.TranspTransportaValue,
                                        NFe400Constants.FieldIE,
                                        true, ChainsConstants.TIeDestPattern, ChainsConstants.TIeDestMsg),
                                    NFe400Constants.TranspTransportaRecord,
                                    NFe400Constants.TranspTransportaValue,
                                    NFe400Constants.FieldxNome,
                                    true, ChainsConstants.Length1, ChainsConstants.Length60),
                                NFe400Constants.TranspTransportaRecord,
                                NFe400Constants.TranspTransportaValue,
                                NFe400Constants.CNPJCPF,
                                true));

            // The head is stored under NFeTranspTransportaCommand. A later Register of the same
            // Type would go to the same key in ChainSingleton.Instance.
            ChainSingleton.Instance
                .Register(typeof(NFeTranspTransportaCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The retained-transport chain mixes link types. From the head inward it is vServ, vBCRet,
        /// pICMSRet, vICMSRet, CFOP against CFOPPattern with CFOPMsg, then cMunFG as a
        /// NumericIntegerWithZeroChain given Length7 twice.
        /// </summary>
        private static void RegisterNFeTranspRetTranspCommand()
        {
            // pICMSRet alone uses the longer NumericDecimalPlacesChain constructor: Length7 and
            // Length4, then true, Length3 and Length2. The other decimal links take only Length15
            // and Length2.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                            new NumericDecimalPlacesChain(
                                new NumericDecimalPlacesChain(
                                    new NumericDecimalPlacesChain(
                                        new NumericDecimalPlacesChain(
                                            new RegexPatternChain(
                                                new NumericIntegerWithZeroChain(null,
                                                    NFe400Constants.TranspRetRecord,
                                                    NFe400Constants.TranspRetValue,
                                                    NFe400Constants.FieldcMunFG,
                                                    false, ChainsConstants.Length7, ChainsConstants.Length7),
                                                NFe400Constants.TranspRetRecord,
                                                NFe400Constants.TranspRetValue,
                                                NFe400Constants.FieldCFOP,
                                                false, ChainsConstants.CFOPPattern, ChainsConstants.CFOPMsg),
                                            NFe400Constants.TranspRetRecord,
                                            NFe400Constants.TranspRetValue,
                                            NFe400Constants.FieldvICMSRet,
                                            false, ChainsConstants.Length15, ChainsConstants.Length2),
                                        NFe400Constants.TranspRetRecord,
                                        NFe400Constants.TranspRetValue,
                                        NFe400Constants.FieldpICMSRet,
                                        false, ChainsConstants.Length7, ChainsConstants.Length4, true, ChainsConstants.Length3, ChainsConstants.Length2),
                                    NFe400Constants.TranspRetRecord,
                                    NFe400Constants.TranspRetValue,
                                    NFe400Constants.FieldvBCRet,
                                    false, ChainsConstants.Length15, ChainsConstants.Length2),
                                NFe400Constants.TranspRetRecord,
                                NFe400Constants.TranspRetValue,
                                NFe400Constants.FieldvServ,
                                false, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFeTranspRetTranspCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// Vehicle and trailer registrations share one builder. Each passes its own record and
        /// value constants to ExecuteVehicle and registers whatever chain it returns, so a change
        /// to ExecuteVehicle affects both command types.
        /// </summary>
        private static void RegisterNFeTranspVeicTranspCommand()
        {
            ChainSingleton.Instance
                .Register(typeof(NFeTranspVeicTranspCommand),
                          ExecuteVehicle(NFe400Constants.TranspVeicTranspRecord,
                                         NFe400Constants.TranspVeicTranspValue));
        }

        /// <summary>
        /// This differs from the vehicle registration only in the TranspReboque record and value
        /// constants passed to ExecuteVehicle and in the Type used as the key.
        /// </summary>
        private static void RegisterNFeTranspReboqueCommand()
        {
            ChainSingleton.Instance
                .Register(typeof(NFeTranspReboqueCommand),
                          ExecuteVehicle(NFe400Constants.TranspReboqueRecord,
                                         NFe400Constants.TranspReboqueValue));
        }

        /// <summary>
        /// The chain holds a single CharactersChain on TranspVagaoField with true, Length1 and
        /// Length20. Its record argument is the TranspVagao constant, not a member ending in
        /// Record.
        /// </summary>
        private static void RegisterNFeTranspVagaoCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new CharactersChain(
                                     null,
                                     NFe400Constants.TranspVagao,
                                     NFe400Constants.TranspVagaoValue,
                                     NFe400Constants.TranspVagaoField,
                                     true, ChainsConstants.Length1, ChainsConstants.Length20));

            ChainSingleton.Instance
                .Register(typeof(NFeTranspVagaoCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// This matches the TranspVagao chain in shape and limits, but uses the TranspBalsa record,
        /// value and field constants.
        /// </summary>
        private static void RegisterNFeTranspBalsaCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new CharactersChain(
                                     null,
                                     NFe400Constants.TranspBalsaRecord,
                                     NFe400Constants.TranspBalsaValue,
                                     NFe400Constants.TranspBalsaField,
                                     true, ChainsConstants.Length1, ChainsConstants.Length20));

            ChainSingleton.Instance
                .Register(typeof(NFeTranspBalsaCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The volume chain runs, from the head inward: qVol as a NumericIntegerWithZeroChain with
        /// Length1 and Length15, then esp, marca and nVol as character links with Length1 and
        /// Length60, then pesoL and pesoB. The two weight links take Length3 as their second size,
        /// where the totals take Length2.
        /// </summary>
        private static void RegisterNFeTranspVolHeaderCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                            new NumericIntegerWithZeroChain(
                                new CharactersChain(
                                    new CharactersChain(
                                        new CharactersChain(
                                            new NumericDecimalPlacesChain(
                                                new NumericDecimalPlacesChain(
                                                    null,
                                                    NFe400Constants.TranspVolRecord,
                                                    NFe400Constants.TranspVolValue,
                                                    NFe400Constants.FieldpesoB,
                                                    true, ChainsConstants.Length15, ChainsConstants.Length3),
                                                NFe400Constants.TranspVolRecord,
                                                NFe400Constants.TranspVolValue,
                                                NFe400Constants.FieldpesoL,
                                                true, ChainsConstants.Length15, ChainsConstants.Length3),
                                            NFe400Constants.TranspVolRecord,
                                            NFe400Constants.TranspVolValue,
                                            NFe400Constants.FieldnVol,
                                            true, ChainsConstants.Length1, ChainsConstants.Length60),
                                        NFe400Constants.TranspVolRecord,
                                        NFe400Constants.TranspVolValue,
                                        NFe400Constants.Fieldmarca,
                                        true, ChainsConstants.Length1, ChainsConstants.Length60),
                                    NFe400Constants.TranspVolRecord,
                                    NFe400Constants.TranspVolValue,
                                    NFe400Constants.Fieldesp,
                                    true, ChainsConstants.Length1, ChainsConstants.Length60),
                                NFe400Constants.TranspVolRecord,
                                NFe400Constants.TranspVolValue,
                                NFe400Constants.FieldqVol,
                                true, ChainsConstants.Length1, ChainsConstants.Length15));

            ChainSingleton.Instance
                .Register(typeof(NFeTranspVolHeaderCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// Lacres get one character link on TranspVolLacresField with Length1 and Length60. Its
        /// flag is false, unlike the volume header links, which pass true.
        /// </summary>
        private static void RegisterNFeTranspVolLacresCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new CharactersChain(
                                     null,
                                      NFe400Constants.TranspVolLacresRecord,
                                      NFe400Constants.TranspVolLacresValue,
                                      NFe400Constants.TranspVolLacresField,
                                     false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance
                .Register(typeof(NFeTranspVolLacresCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The invoice chain runs, from the head inward: nFat as text with Length1 and Length60,
        /// then vOrig, vDesc and vLiq.
        /// </summary>
        private static void RegisterNFeCobrFatCommand()
        {
            // The three decimal links add a trailing true after Length15 and Length2. This selects
            // a different constructor overload from the one used by the totals and volume links.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new CharactersChain(
                                     new NumericDecimalPlacesChain(
                                         new NumericDecimalPlacesChain(
                                             new NumericDecimalPlacesChain(
                                                 null,
                                                 NFe400Constants.CobrFatRecord,
                                                 NFe400Constants.CobrFatValue,
                                                 NFe400Constants.FieldvLiq,
                                                 true, ChainsConstants.Length15, ChainsConstants.Length2, true),
                                             NFe400Constants.CobrFatRecord,
                                             NFe400Constants.CobrFatValue,
                                             NFe400Constants.FieldvDesc,
                                             true, ChainsConstants.Length15, ChainsConstants.Length2, true),
                                         NFe400Constants.CobrFatRecord,
                                         NFe400Constants.CobrFatValue,
                                         NFe400Constants.FieldvOrig,
                                         true, ChainsConstants.Length15, ChainsConstants.Length2, true),
                                     NFe400Constants.CobrFatRecord,
                                     NFe400Constants.CobrFatValue,
                                     NFe400Constants.FieldnFat,
                                     true, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance
                .Register(typeof(NFeCobrFatCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The duplicate chain runs, from the head inward: nDup with false and Length1 to Length60,
        /// then dVenc through DateChain, then vDup as the last link.
        /// </summary>
        private static void RegisterNFeCobrDupCommand()
        {
            // DateChain takes no size or pattern, only the record, value, field and true. Its
            // format rules therefore come from that class.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new CharactersChain(
                                     new DateChain(
                                         new NumericDecimalPlacesChain(
                                             null,
                                             NFe400Constants.CobrDupRecord,
                                             NFe400Constants.CobrDupValue,
                                             NFe400Constants.FieldvDup,
                                             true, ChainsConstants.Length15, ChainsConstants.Length2), 
                                         NFe400Constants.CobrDupRecord,
                                         NFe400Constants.CobrDupValue,
                                         NFe400Constants.FielddVenc,
                                         true),
                                     NFe400Constants.CobrDupRecord,
                                     NFe400Constants.CobrDupValue,
                                     NFe400Constants.FieldnDup,
                                     false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance
                .Register(typeof(NFeCobrDupCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The payment header chain is just a RecordNumberChain with a null successor. No field of
        /// this record gets its own link.
        /// </summary>
        private static void RegisterNFePagHeaderCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 null);

            ChainSingleton.Instance
                .Register(typeof(NFePagHeaderCommand),
                          firstOfChainOfResponsability);
        }


        /// <summary>
        /// The payment detail chain runs, from the head inward: tPag against EnumTPagNFe400, vPag,
        /// indPag against EnumDetPagIndPagNFe400, xPag with Length2 and Length60, dPag via
        /// DateChain, CNPJPag via PagChain, and UFPag last. tPag and vPag pass false; the other
        /// five pass true.
        /// </summary>
        private static void RegisterNFeDetPagHeaderCommand()
        {
            // UFPag is checked against ChainsConstants.EnumUf, while the carrier's UF link uses
            // EnumUfNFe400. The two fields therefore draw on different enum sets.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                            new EnumChain(
                                new NumericDecimalPlacesChain(
                                    new EnumChain(
                                        new CharactersChain(
                                            new DateChain(
                                                new PagChain(
                                                    new EnumChain(
                                                        null,
                                                        NFe400Constants.PagRecord,
                                                        NFe400Constants.PagValue,
                                                        NFe400Constants.FieldUFPag,
                                                        true, ChainsConstants.EnumUf),
                                                    NFe400Constants.PagRecord,
                                                    NFe400Constants.PagValue,
                                                    NFe400Constants.FieldCNPJPag,
                                                    true),
                                                NFe400Constants.PagRecord,
                                                NFe400Constants.PagValue,
                                                NFe400Constants.FielddPag,
                                                true),
                                            NFe400Constants.DetPagRecord,
                                            NFe400Constants.DetPagValue,
                                            NFe400Constants.FieldxPag,
                                            true, ChainsConstants.Length2, ChainsConstants.Length60),
                                         NFe400Constants.DetPagRecord,
                                         NFe400Constants.DetPagValue,
                                         NFe400Constants.FieldindPag,
                                         true, ChainsConstants.EnumDetPagIndPagNFe400),
                                     NFe400Constants.DetPagRecord,
                                     NFe400Constants.DetPagValue,
                                     NFe400Constants.FieldvPag,
                                     false, ChainsConstants.Length15, ChainsConstants.Length2),
                                     NFe400Constants.DetPagRecord,
                                     NFe400Constants.DetPagValue,
                                     NFe400Constants.FieldtPag,
                                     false, ChainsConstants.EnumTPagNFe400));

            ChainSingleton.Instance
                .Register(typeof(NFeDetPagHeaderCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The card chain runs, from the head inward: tpIntegra against EnumTpIntegraNFe400, CNPJ,
        /// tBand against EnumTBandNFe400, cAut with Length1 and Length128, CNPJReceb, then
        /// idTermPag. idTermPag is named by a string literal and given Length1 and Length40.
        /// </summary>
        private static void RegisterNFeDetPagCardCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new EnumChain(
                                     new CnpjChain(
                                         new EnumChain(
                                             new CharactersChain(
                                                 new CnpjChain(
                                                     new CharactersChain(null,
                                                         NFe400Constants.CardRecord,
                                                         NFe400Constants.CardValue,
                                                         "idTermPag",
                                                         true, ChainsConstants.Length1, ChainsConstants.Length40),
                                                     NFe400Constants.CardRecord,
                                                     NFe400Constants.CardValue,
                                                     NFe400Constants.FieldCNPJReceb,
                                                     true),
                                                 NFe400Constants.CardRecord,
                                                 NFe400Constants.CardValue,
                                                 NFe400Constants.FieldcAut,
                                                 true, ChainsConstants.Length1, ChainsConstants.Length128),
                                             NFe400Constants.CardRecord,
                                             NFe400Constants.CardValue,
                                             NFe400Constants.FieldtBand,
                                             true, ChainsConstants.EnumTBandNFe400),
                                         NFe400Constants.CardRecord,
                                         NFe400Constants.CardValue,
                                         NFe400Constants.FieldCNPJ,
                                         true),
                                     NFe400Constants.CardRecord,
                                     NFe400Constants.CardValue,
                                     NFe400Constants.FieldtpIntegra,
                                     true, ChainsConstants.EnumTpIntegraNFe400));

            // The chain built here is stored under NFePagCardCommand.
            ChainSingleton.Instance
                .Register(typeof(NFePagCardCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The footer carries one decimal link for vTroco on the TPag constants, with true,
        /// Length15 and Length2.
        /// </summary>
        private static void RegisterNFePagFooterCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new NumericDecimalPlacesChain(
                                     null,
                                     NFe400Constants.TPagRecord,
                                     NFe400Constants.TPagValue,
                                     NFe400Constants.FieldvTroco,
                                     true, ChainsConstants.Length15, ChainsConstants.Length2));

            ChainSingleton.Instance
                .Register(typeof(NFePagFooterCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The intermediary chain has two links, both passing false: CNPJ through CnpjChain next to
        /// the head, then IdCadIntTran with Length2 and Length60.
        /// </summary>
        private static void RegisterNFeInfIntermedHeaderCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new CnpjChain(
                                     new CharactersChain(
                                         null,
                                         NFe400Constants.InfIntermedRecord,
                                         NFe400Constants.InfIntermedValue,
                                         NFe400Constants.FieldIdCadIntTran,
                                         false, ChainsConstants.Length2, ChainsConstants.Length60),
                                     NFe400Constants.InfIntermedRecord,
                                     NFe400Constants.InfIntermedValue,
                                     NFe400Constants.FieldCNPJ,
                                     false));

            // The command Type is written with its namespace path, even though the using directive
            // for InfIntermed at the top of the file also brings it into scope.
            ChainSingleton.Instance
                .Register(typeof(Commands.NFe400.Send.InfIntermed.NFeInfIntermedHeaderCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// This registration is public, unlike the others in this file, so code outside the class
        /// can call it. From the head inward it checks gPgtoField against TnPag, idTransacao
        /// through CharactersRegexPatternChain, TpMeioPagto against TMeioPgto, CNPJReceb via
        /// CnpjChain, then CNPJBasePSP against TCnpjBaseRTC. Every link passes false.
        /// </summary>
        public static void RegistergPgtoVincgPgtoCommand()
        {
            // Record, value and field names here come from NFe400DictionaryConstants rather than
            // NFe400Constants. CharactersRegexPatternChain receives the bare literals 2 and 35
            // ahead of TStringCTe and msgTStringCTe; every other size in this file comes from
            // ChainsConstants.
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                     new RegexPatternChain(
                                         new CharactersRegexPatternChain(
                                             new RegexPatternChain(
                                                 new CnpjChain(
                                                     new RegexPatternChain(null,
                                                        NFe400DictionaryConstants.gPgtoRecord,
                                                        NFe400DictionaryConstants.gPgtoValue,
                                                        NFe400DictionaryConstants.CNPJBasePSPField,
                                                         false, ChainsConstants.TCnpjBaseRTC,
                                                         ChainsConstants.msgTCnpjBaseRTC),
                                                     NFe400DictionaryConstants.gPgtoRecord,
                                                     NFe400DictionaryConstants.gPgtoValue,
                                                     NFe400DictionaryConstants.CNPJRecebField,
                                                     false), 
                                                  NFe400DictionaryConstants.gPgtoRecord,
                                                  NFe400DictionaryConstants.gPgtoValue,
                                                  NFe400DictionaryConstants.TpMeioPagtoField,
                                                  false, ChainsConstants.TMeioPgto, ChainsConstants.msgTMeioPgto),
                                                  NFe400DictionaryConstants.gPgtoRecord,
                                                  NFe400DictionaryConstants.gPgtoValue,
                                                  NFe400DictionaryConstants.idTransacaoField,
                                                  false, 2, 35, ChainsConstants.TStringCTe,
                                                  ChainsConstants.msgTStringCTe),
                                     NFe400DictionaryConstants.pgtoRecord,
                                     NFe400DictionaryConstants.pgtoValue,
                                     NFe400DictionaryConstants.gPgtoField,
                                     false, ChainsConstants.TnPag,
                        ChainsConstants.msgTnPag));
            // The head is stored under NFegPgtoVincgPgtoCommand, whose type is written with its
            // Commands.NFe400.Send path.
            ChainSingleton.Instance
                .Register(typeof(Commands.NFe400.Send.NFegPgtoVincgPgtoCommand),
                          firstOfChainOfResponsability);
        }

        /// <summary>
        /// The additional-information chain has two links: infAdFisco next to the head as a
        /// character link with Length1 and Length2000, then InfCpl through ObsChain with Length1
        /// and Length5000, which ends the chain.
        /// </summary>
        private static void RegisterNFeInfAdicHeaderCommand()
        {
            var firstOfChainOfResponsability =
                 new RecordNumberChain(
                                 new CharactersChain(
                                     new ObsChain(
                                         null,
                                         NFe400Constants.InfAdicRecord,
                                         NFe400Constants.InfAdicValue,
                                         NFe400Constants.FieldInfCpl,
                                         true, ChainsConstants.Length1, ChainsConstants.Length5000),
                                     NFe400Constants.InfAdicRecord,
                                     NFe400Constants.InfAdicValue,
                                     NFe400Constants.FieldinfAdFisco,
                                     true, ChainsConstants.Length1, ChainsConstants.Length2000));

            ChainSingleton.Instance
                .Register(typeof(Commands.NFe400.Send.NFeInfAdicHeaderCommand),
                          firstOfChainOfResponsability);
        }
    }
}
