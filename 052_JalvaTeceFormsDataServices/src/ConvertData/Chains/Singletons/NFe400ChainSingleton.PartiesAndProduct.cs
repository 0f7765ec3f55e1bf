/*
 * Builds field-validation chains for NFe 4.00 send records and registers each chain in the shared
 * ChainSingleton registry, keyed by its command Type. The records covered are government purchase,
 * advance payment, issuer, avulsa, authorized XML, recipient, pickup and delivery, export and
 * product. Each method nests Generics chain objects (and a few NFe ones) through their first
 * constructor argument, so every link wraps the next and the innermost link gets null as its
 * successor. Every link receives the record code, the XML group tag, the field name, a boolean
 * flag and its own pattern, length or enum constants from ChainsConstants. Most chains are wrapped
 * in RecordNumberChain, while the emit and dest footers and the product middle record use
 * JumpRecordChain with a count. The address, retirada and entrega records reuse the
 * ExecuteAddressEmi, ExecuteAddressNfe and ExecuteLocal builders instead of nesting links inline.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
        //ide
        private static void RegisterNFeIdeCompraGovCommand()
        {
            // The nesting reads inside out. tpOperGov is the innermost link with a null successor,
            // pRedutor wraps it, tpEnteGov wraps that, and RecordNumberChain is the object finally
            // held in chain. So the source lists the fields in the reverse of their wrapping
            // depth. pRedutor is checked by a regex constant with a paired message constant
            // instead of a length pair, so the two constants should be kept in step.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.EnumChain(
                    new Generics.RegexPatternChain(
                        new Generics.EnumChain(null, "2190", "<gCompraGov>", "tpOperGov", false, ChainsConstants.EnumModIdeTpOperGov),
                        "2190", "<gCompraGov>", "pRedutor", true, ChainsConstants.Validate3in2_4Decimal, ChainsConstants.MensagemValidate3in2_4Decimal),
                    "2190", "<gCompraGov>", "tpEnteGov", false, ChainsConstants.EnumModIdeTpCompraGov));

            // The lookup key is the command Type, not the record code, so each command class needs
            // its own registration even when several share a tag.
            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeIdeCompraGovCommand), chain);
        }
        private static void RegisterNFeIdeCompraGovrefDFeAntCommand()
        {
            // refDFeAnt uses the same <gCompraGov> tag as the chain above but record code 2191
            // instead of 2190, so the tag alone does not tell the two records apart. It is a
            // single link whose successor is null.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.RegexPatternChain(null, "2191", "<gCompraGov>", "refDFeAnt", true, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeIdeCompraGovrefDFeAntCommand), chain);
        }
        private static void RegisterNFeIdePagAntecipadoCommand()
        {
            // The TChDFeRTC pattern and its message also validate refDFeAnt and exportInd's chNFe,
            // so changing that constant changes all three checks.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.RegexPatternChain(null, "2195", "<gPagAntecipado>", "refNFe", false, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeIdePagAntecipadoCommand), chain);
        }

        //emit
        private static void RegisterNFeEmitHeaderCommand()
        {
            // CnpjCpfChain gets the combined field name CNPJ/CPF and no length or pattern
            // constants, so any length rule for that field comes from the chain class itself.
            // xNome passes Length2/Length60 while xFant passes Length1/Length60, and the two flags
            // differ as well (false for xNome, true for xFant).
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.CnpjCpfChain(
                    new Generics.CharactersChain(
                        new Generics.CharactersChain((Generics.IVerifyChain)null, "2200", "<emit>", "xFant", true, ChainsConstants.Length1, ChainsConstants.Length60),
                        "2200", "<emit>", "xNome", false, ChainsConstants.Length2, ChainsConstants.Length60),
                    "2200", "<emit>", "CNPJ/CPF", false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeEmitHeaderCommand), chain);
        }
        private static void RegisterNFeEmitFooterCommand()
        {
            // This footer shares record code 2200 and the <emit> tag with the header but is
            // registered under a different command type, and it is wrapped in JumpRecordChain with
            // 4 instead of RecordNumberChain. Its seven field links are tpRegimeIBSCBS, ISUFEmit,
            // CRT, CNAE, IM, IEST and IE. Both ImCnaeChainNFe400 links use the same class with
            // different lengths: Length7/Length7 for CNAE and Length1/Length15 for IM. IEST goes
            // through IeChain with a length pair, while IE itself goes through RegexPatternChain
            // with TIePattern.
            Generics.IVerifyChain chain = new Generics.JumpRecordChain(
                new Generics.RegexPatternChain(
                    new Generics.IeChain(
                        new Generics.ImCnaeChainNFe400(
                            new Generics.ImCnaeChainNFe400(
                                new Generics.EnumChain(
                                    new Generics.NumericIntegerWithZeroChain(
                                        new Generics.EnumChain(null, "2200", "<emit>", "tpRegimeIBSCBS", true, ChainsConstants.EnumTpRegimeIBSCBS),
                                        "2200", "<emit>", "ISUFEmit", true, ChainsConstants.Length8, ChainsConstants.Length9),
                                    "2200", "<emit>", "CRT", false, ChainsConstants.EnumEmitCRT),
                                "2200", "<emit>", "CNAE", true, ChainsConstants.Length7, ChainsConstants.Length7),
                            "2200", "<emit>", "IM", true, ChainsConstants.Length1, ChainsConstants.Length15),
                        "2200", "<emit>", "IEST", true, ChainsConstants.Length2, ChainsConstants.Length14),
                    "2200", "<emit>", "IE", true, ChainsConstants.TIePattern, ChainsConstants.TIeMsg),
                4);

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeEmitFooterCommand), chain);
        }
        private static void RegisterNFeEmitExecuteAddress()
        {
            // The issuer address is built by ExecuteAddressEmi from record code 2210 and tag
            // <enderEmit>, while the recipient address below uses the separate ExecuteAddressNfe
            // builder.
            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeEmitEnderEmitCommand), ExecuteAddressEmi("2210", "<enderEmit>"));
        }

        //avulsa
        private static void RegisterNFeAvulsaCommand()
        {
            // The avulsa chain has eleven field links, from dPag innermost to CNPJ outermost.
            // DateChain links take only the flag and no constants. fone is an integer field
            // checked by NumericIntegerWithZeroChain with Length1/Length11. UF uses EnumUfEmi, the
            // same enum constant the DI record uses for UFTerceiro and UFDesemb. vDAR passes
            // Length15/Length2 with no trailing boolean, unlike vFrete or vDesc in the product
            // header, which add false.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.CnpjChain(
                    new Generics.CharactersChain(
                        new Generics.CharactersChain(
                            new Generics.CharactersChain(
                                new Generics.NumericIntegerWithZeroChain(
                                    new Generics.EnumChain(
                                        new Generics.CharactersChain(
                                            new Generics.DateChain(
                                                new Generics.NumericDecimalPlacesChain(
                                                    new Generics.CharactersChain(
                                                        new Generics.DateChain(null, "2250", "<avulsa>", "dPag", true),
                                                        "2250", "<avulsa>", "repEmi", false, ChainsConstants.Length1, ChainsConstants.Length60),
                                                    "2250", "<avulsa>", "vDAR", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                "2250", "<avulsa>", "dEmi", true),
                                            "2250", "<avulsa>", "nDAR", true, ChainsConstants.Length1, ChainsConstants.Length60),
                                        "2250", "<avulsa>", "UF", false, ChainsConstants.EnumUfEmi),
                                    "2250", "<avulsa>", "fone", true, ChainsConstants.Length1, ChainsConstants.Length11),
                                "2250", "<avulsa>", "xAgente", false, ChainsConstants.Length1, ChainsConstants.Length60),
                            "2250", "<avulsa>", "matr", false, ChainsConstants.Length1, ChainsConstants.Length60),
                        "2250", "<avulsa>", "xOrgao", false, ChainsConstants.Length1, ChainsConstants.Length60),
                    "2250", "<avulsa>", "CNPJ", false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeAvulsaCommand), chain);
        }
        private static void RegisterNFeAutXMLCommand()
        {
            // autXML needs just one link, so CnpjCpfChain is the innermost and only field check,
            // with null as its successor.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.CnpjCpfChain(null, "2550", "<autXML>", "CNPJ/CPF", false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeAutXMLCommand), chain);
        }

        //dest
        private static void RegisterNFeDestHeaderCommand()
        {
            // CnpjCpfIdEstChain validates one combined CNPJ/CPF/idEstrangeiro field. Here xNome
            // passes true as its flag, while the issuer's xNome passes false, with lengths
            // Length2/Length60 in both.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.CnpjCpfIdEstChain(
                    new Generics.CharactersChain((Generics.IVerifyChain)null, "2300", "<dest>", "xNome", true, ChainsConstants.Length2, ChainsConstants.Length60),
                    "2300", "<dest>", "CNPJ/CPF/idEstrangeiro", true));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDestHeaderCommand), chain);
        }
        private static void RegisterNFeDestFooterCommand()
        {
            // The dest footer mirrors the emit footer pattern: same code 2300 and tag as its
            // header, a separate command type, and JumpRecordChain with 3. It has five links:
            // email, IM, ISUF, IE and indIEDest. IE is checked against TIeDestNaoIsentoPattern
            // rather than the issuer's TIePattern. IM uses a plain CharactersChain here instead of
            // ImCnaeChainNFe400.
            Generics.IVerifyChain chain = new Generics.JumpRecordChain(
                new Generics.EnumChain(
                    new Generics.RegexPatternChain(
                        new Generics.NumericIntegerWithZeroChain(
                            new Generics.CharactersChain(
                                new Generics.CharactersChain((Generics.IVerifyChain)null, "2300", "<dest>", "email", true, ChainsConstants.Length1, ChainsConstants.Length60),
                                "2300", "<dest>", "IM", true, ChainsConstants.Length1, ChainsConstants.Length15),
                            "2300", "<dest>", "ISUF", true, ChainsConstants.Length8, ChainsConstants.Length9),
                        "2300", "<dest>", "IE", true, ChainsConstants.TIeDestNaoIsentoPattern, ChainsConstants.TIeDestNaoIsentoMsg),
                    "2300", "<dest>", "indIEDest", false, ChainsConstants.EnumIndIEDestNFe400),
                3);

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDestFooterCommand), chain);
        }
        private static void RegisterNFeDestExecuteAddress()
        {
            // Record code 2310 and tag <enderDest> are the only inputs. Everything else about the
            // address chain comes from ExecuteAddressNfe.
            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDestEnderDestCommand), ExecuteAddressNfe("2310", "<enderDest>"));
        }
        private static void RegisterNFeRetiradaCommand()
        {
            // retirada and entrega are both built by ExecuteLocal and differ only in their record
            // code (2400 versus 2500) and tag.
            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeRetiradaCommand), ExecuteLocal("2400", "<retirada>"));
        }
        private static void RegisterNFeEntregaCommand()
        {
            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeEntregaCommand), ExecuteLocal("2500", "<entrega>"));
        }

        //detExport
        private static void RegisterNFeDetExportHeaderCommand()
        {
            // nDraw here uses the same Length1/Length20 constants as nDraw in the adi record, so
            // the two records apply the same length constants to that field.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.CharactersChain((Generics.IVerifyChain)null, "3005", "<detExport>", "nDraw", true, ChainsConstants.Length1, ChainsConstants.Length20));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDetExportHeaderCommand), chain);
        }
        private static void RegisterNFeDetExportExportIndCommand()
        {
            // qExport passes Length15, Length4 and true to NumericDecimalPlacesChain. chNFe reuses
            // the TChDFeRTC key pattern. nRE is the only field in this file whose lower length
            // constant is Length0.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.NumericIntegerWithZeroChain(
                    new Generics.RegexPatternChain(
                        new Generics.NumericDecimalPlacesChain((Generics.IVerifyChain)null, "3007", "<exportInd>", "qExport", false, ChainsConstants.Length15, ChainsConstants.Length4, true),
                        "3007", "<exportInd>", "chNFe", false, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC),
                    "3007", "<exportInd>", "nRE", false, ChainsConstants.Length0, ChainsConstants.Length12));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDetExportExportIndCommand), chain);
        }

        //prod
        private static void RegisterNFeDetProdHeaderCommand()
        {
            // This is the deepest chain in the file, with 24 field links from indTot innermost to
            // cProd outermost, all under code 3000 and tag <prod>. To add a field, insert a new
            // constructor at the intended depth and close it with that field's arguments, which
            // appear further down the source the shallower the link is. The CEanChain links for
            // cEAN and cEANTrib take only the flag. qCom, vUnCom, qTrib and vUnTrib pass an extra
            // true plus Length11. vProd passes just Length15/Length2, while vFrete, vSeg, vDesc
            // and vOutro add a trailing false.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.CharactersChain(
                    new Generics.CEanChain(
                        new Generics.CharactersChain(
                            new Generics.RegexPatternChain(
                                new Generics.RegexPatternChain(
                                    new Generics.NumericIntegerWithZeroChain(
                                        new Generics.EnumChain(
                                            new Generics.CnpjChain(
                                                new Generics.RegexPatternChain(
                                                    new Generics.NumericIntegerWithZeroChain(
                                                        new Generics.RegexPatternChain(
                                                            new Generics.CharactersChain(
                                                                new Generics.NumericDecimalPlacesChain(
                                                                    new Generics.NumericDecimalPlacesChain(
                                                                        new Generics.NumericDecimalPlacesChain(
                                                                            new Generics.CEanChain(
                                                                                new Generics.CharactersChain(
                                                                                    new Generics.NumericDecimalPlacesChain(
                                                                                        new Generics.NumericDecimalPlacesChain(
                                                                                            new Generics.NumericDecimalPlacesChain(
                                                                                                new Generics.NumericDecimalPlacesChain(
                                                                                                    new Generics.NumericDecimalPlacesChain(
                                                                                                        new Generics.NumericDecimalPlacesChain(
                                                                                                            new Generics.EnumChain(null, "3000", "<prod>", "indTot", false, ChainsConstants.EnumIndTot),
                                                                                                            "3000", "<prod>", "vOutro", true, ChainsConstants.Length15, ChainsConstants.Length2, false),
                                                                                                        "3000", "<prod>", "vDesc", true, ChainsConstants.Length15, ChainsConstants.Length2, false),
                                                                                                    "3000", "<prod>", "vSeg", true, ChainsConstants.Length15, ChainsConstants.Length2, false),
                                                                                                "3000", "<prod>", "vFrete", true, ChainsConstants.Length15, ChainsConstants.Length2, false),
                                                                                            "3000", "<prod>", "vUnTrib", false, ChainsConstants.Length21, ChainsConstants.Length10, true, ChainsConstants.Length11),
                                                                                        "3000", "<prod>", "qTrib", false, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11),
                                                                                    "3000", "<prod>", "uTrib", false, ChainsConstants.Length1, ChainsConstants.Length6),
                                                                                "3000", "<prod>", "cEANTrib", true),
                                                                            "3000", "<prod>", "vProd", false, ChainsConstants.Length15, ChainsConstants.Length2),
                                                                        "3000", "<prod>", "vUnCom", false, ChainsConstants.Length21, ChainsConstants.Length10, true, ChainsConstants.Length11),
                                                                    "3000", "<prod>", "qCom", false, ChainsConstants.Length15, ChainsConstants.Length4, true, ChainsConstants.Length11),
                                                                "3000", "<prod>", "uCom", false, ChainsConstants.Length1, ChainsConstants.Length6),
                                                            "3000", "<prod>", "CFOP", false, ChainsConstants.CFOPPattern, ChainsConstants.CFOPMsg),
                                                        "3000", "<prod>", "EXTIPI", true, ChainsConstants.Length2, ChainsConstants.Length3),
                                                    "3000", "<prod>", "cBenef", true, ChainsConstants.cBenefPattern, ChainsConstants.cBenefMsg),
                                                "3000", "<prod>", "CNPJFab", true),
                                            "3000", "<prod>", "indEscala", true, ChainsConstants.EnumDetProdIndEscala400),
                                        "3000", "<prod>", "CEST", true, ChainsConstants.Length7, ChainsConstants.Length7),
                                    "3000", "<prod>", "NVE", true, ChainsConstants.NVEPattern310, ChainsConstants.NVEMsg310),
                                "3000", "<prod>", "NCM", false, ChainsConstants.NCMPattern, ChainsConstants.NCMMsg),
                            "3000", "<prod>", "xProd", false, ChainsConstants.Length1, ChainsConstants.Length120),
                        "3000", "<prod>", "cEAN", true),
                    "3000", "<prod>", "cProd", false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDetProdHeaderCommand), chain);
        }
        private static void RegisterNFeDetProdMiddleCommand()
        {
            // The middle record reuses code 3000 and the <prod> tag from the header but registers
            // under its own command type behind JumpRecordChain with 25. It has thirteen field
            // links. The three NFe.CredPresumidoChain links are called with different argument
            // shapes: a length pair plus false for vCredPresumido, and regex/message pairs for
            // pCredPresumido (TDec0302a04Max100NFe) and cCredPresumido. nFCI is matched against
            // the TGuid pattern. cBarra and cBarraTrib both use Length3/Length30.
            Generics.IVerifyChain chain = new Generics.JumpRecordChain(
                new Generics.CharactersChain(
                    new Generics.NumericIntegerWithZeroChain(
                        new Generics.RegexPatternChain(
                            new Generics.CharactersChain(
                                new Generics.CharactersChain(
                                    new NFe.CredPresumidoChain(
                                        new NFe.CredPresumidoChain(
                                            new NFe.CredPresumidoChain(
                                                new Generics.EnumChain(
                                                    new Generics.EnumChain(
                                                        new Generics.NumericDecimalPlacesChain(
                                                            new Generics.NumericDecimalPlacesChain(
                                                                new Generics.EnumChain(null, "3000", "<prod>", "cAtivSN", true, ChainsConstants.EnumcAtivSN),
                                                                "3000", "<prod>", "vProdLiq", true, ChainsConstants.Length15, ChainsConstants.Length2),
                                                            "3000", "<prod>", "vUnComLiq", true, ChainsConstants.Length21, ChainsConstants.Length10, true, ChainsConstants.Length11),
                                                        "3000", "<prod>", "tpCredPresIBSZFM", true, ChainsConstants.EnumTpCredPresIBSZFM),
                                                    "3000", "<prod>", "indBemMovelUsado", true, ChainsConstants.EnumIndBemMovelUsado),
                                                "3000", "<prod>", "vCredPresumido", true, ChainsConstants.Length15, ChainsConstants.Length2, false),
                                            "3000", "<prod>", "pCredPresumido", true, ChainsConstants.TDec0302a04Max100NFe, ChainsConstants.msgTDec0302a04Max100NFe),
                                        "3000", "<prod>", "cCredPresumido", true, ChainsConstants.cCredPresumidoPattern, ChainsConstants.cCredPresumidoPatternMsg),
                                    "3000", "<prod>", "cBarraTrib", true, ChainsConstants.Length3, ChainsConstants.Length30),
                                "3000", "<prod>", "cBarra", true, ChainsConstants.Length3, ChainsConstants.Length30),
                            "3000", "<prod>", "nFCI", true, ChainsConstants.TGuid, ChainsConstants.TGuidMsg),
                        "3000", "<prod>", "nItemPed", true, ChainsConstants.Length1, ChainsConstants.Length6),
                    "3000", "<prod>", "xPed", true, ChainsConstants.Length1, ChainsConstants.Length15),
                25);

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDetProdMiddleCommand), chain);
        }
        private static void RegisterNFeDetProdRastroCommand()
        {
            // qLote is the only call in this file that passes five constants after the flag
            // (Length11, Length3, true, Length8, Length1). The two DateChain links, dFab and dVal,
            // take no constants beyond their false flag.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.CharactersChain(
                    new Generics.NumericDecimalPlacesChain(
                        new Generics.DateChain(
                            new Generics.DateChain(
                                new Generics.CharactersChain((Generics.IVerifyChain)null, "3008", "<rastro>", "cAgreg", true, ChainsConstants.Length1, ChainsConstants.Length20),
                                "3008", "<rastro>", "dVal", false),
                            "3008", "<rastro>", "dFab", false),
                        "3008", "<rastro>", "qLote", false, ChainsConstants.Length11, ChainsConstants.Length3, true, ChainsConstants.Length8, ChainsConstants.Length1),
                    "3008", "<rastro>", "nLote", false, ChainsConstants.Length1, ChainsConstants.Length20));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDetProdRastroCommand), chain);
        }
        private static void RegisterNFeDetProdDIHeaderCommand()
        {
            // The DI header has eleven field links, from cExportador innermost to nDI outermost.
            // vAFRMM is validated by a regex constant with its matching message rather than by
            // NumericDecimalPlacesChain. tpViaTransp and tpIntermedio each check against their own
            // NFe400 enum constant. dDI and dDesemb are DateChain links with false flags.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.CharactersChain(
                    new Generics.DateChain(
                        new Generics.CharactersChain(
                            new Generics.EnumChain(
                                new Generics.DateChain(
                                    new Generics.EnumChain(
                                        new Generics.RegexPatternChain(
                                            new Generics.EnumChain(
                                                new Generics.CnpjCpfChain(
                                                    new Generics.EnumChain(
                                                        new Generics.CharactersChain((Generics.IVerifyChain)null, "3001", "<DI>", "cExportador", false, ChainsConstants.Length1, ChainsConstants.Length60),
                                                        "3001", "<DI>", "UFTerceiro", true, ChainsConstants.EnumUfEmi),
                                                    "3001", "<DI>", "CNPJ/CPF", true),
                                                "3001", "<DI>", "tpIntermedio", false, ChainsConstants.EnumTpIntermedioNFe400),
                                            "3001", "<DI>", "vAFRMM", true, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMM310, ChainsConstants.vICMSOpvBCvICMSDifvICMSvAFRMMMessage310),
                                        "3001", "<DI>", "tpViaTransp", false, ChainsConstants.EnumTpViaTranspNFe400),
                                    "3001", "<DI>", "dDesemb", false),
                                "3001", "<DI>", "UFDesemb", false, ChainsConstants.EnumUfEmi),
                            "3001", "<DI>", "xLocDesemb", false, ChainsConstants.Length1, ChainsConstants.Length60),
                        "3001", "<DI>", "dDI", false),
                    "3001", "<DI>", "nDI", false, ChainsConstants.Length1, ChainsConstants.Length15));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDetProdDIHeaderCommand), chain);
        }
        private static void RegisterNFeDetProdDIAdiCommand()
        {
            // nSeqAdic and nAdicao both use NumericIntegerWithoutZeroChain but with different
            // argument shapes: false, Length5, Length1, false for nSeqAdic, and true, Length3,
            // false for nAdicao. vDescDI uses the same Length15/Length2/false decimal arguments as
            // the product header's discount and freight fields.
            Generics.IVerifyChain chain = new Generics.RecordNumberChain(
                new Generics.NumericIntegerWithoutZeroChain(
                    new Generics.NumericIntegerWithoutZeroChain(
                        new Generics.CharactersChain(
                            new Generics.NumericDecimalPlacesChain(
                                new Generics.CharactersChain((Generics.IVerifyChain)null, "3002", "<adi>", "nDraw", true, ChainsConstants.Length1, ChainsConstants.Length20),
                                "3002", "<adi>", "vDescDI", true, ChainsConstants.Length15, ChainsConstants.Length2, false),
                            "3002", "<adi>", "cFabricante", false, ChainsConstants.Length1, ChainsConstants.Length60),
                        "3002", "<adi>", "nSeqAdic", false, ChainsConstants.Length5, ChainsConstants.Length1, false),
                    "3002", "<adi>", "nAdicao", true, ChainsConstants.Length3, false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDetProdDIAdiCommand), chain);
        }
    }
}
