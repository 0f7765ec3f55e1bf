/*
 * Builds one nested chain of field handlers per NFe 4.00 send command and registers it in the
 * shared ChainSingleton registry, keyed by the command's type. Each chain has a record-level
 * wrapper on the outside, either RecordNumberChain or JumpRecordChain. Inside it sit field links,
 * each built with the next inner link as its first argument, and the innermost link gets null.
 * Every field link in one chain repeats the same record code and tag string, followed by a field
 * name, a flag and limits taken mostly from ChainsConstants. The registry is the only state these
 * methods touch.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
        /// <summary>
        /// Registers the observation-field record, code 7100 under the obsCont tag. Nesting puts
        /// xTexto innermost and xCampo around it, so xCampo is the link the RecordNumberChain wraps
        /// directly.
        /// </summary>
        private static void RegisterNFeInfAdicObsContCommand()
        {
            // The innermost CharactersChain receives null as its next link, which ends the chain;
            // every other link passes the chain built inside it.
            var chain = new RecordNumberChain(
                new CharactersChain(
                    new CharactersChain(
                        null, 
                        "7100", "<obsCont>", "xTexto", false, ChainsConstants.Length1, ChainsConstants.Length60),
                    "7100", "<obsCont>", "xCampo", false, ChainsConstants.Length1, ChainsConstants.Length20));

            // The command type is the registry key, so a maintainer adding a record must register
            // it under the exact command class the converter looks up.
            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeInfAdicObsContCommand), chain);
        }

        /// <summary>
        /// Same shape and limits as the obsCont chain, differing only in record code 7200 and the
        /// obsFisco tag.
        /// </summary>
        private static void RegisterNFeInfAdicObsFiscoCommand()
        {
            var chain = new RecordNumberChain(
                new CharactersChain(
                    new CharactersChain(
                        null,
                        "7200", "<obsFisco>", "xTexto", false, ChainsConstants.Length1, ChainsConstants.Length60),
                    "7200", "<obsFisco>", "xCampo", false, ChainsConstants.Length1, ChainsConstants.Length20));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeInfAdicObsFiscoCommand), chain);
        }

        private static void RegisterNFeInfAdicProcRefCommand()
        {
            // Mixes link kinds. tpAto and indProc are EnumChain links bounded by enum constants
            // instead of lengths, and the character link nProc wraps both. Only tpAto passes true
            // for the flag.
            var chain = new RecordNumberChain(
                new CharactersChain(
                    new EnumChain(
                        new EnumChain(
                            null, 
                            "7300", "<procRef>", "tpAto", true, ChainsConstants.EnumTpAto),
                        "7300", "<procRef>", "indProc", false, ChainsConstants.EnumIndProc),
                    "7300", "<procRef>", "nProc", false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeInfAdicProcRefCommand), chain);
        }

        private static void RegisterNFeExportaCommand()
        {
            // Code 8000 pairs with the infAdic tag string. UFSaidaPais is the enum link, wrapping
            // the two 1–60 character links for the shipping and export locations.
            var chain = new RecordNumberChain(
                new EnumChain(
                    new CharactersChain(
                        new CharactersChain(
                            null,
                            "8000", "<infAdic>", "xLocDespacho", true, ChainsConstants.Length1, ChainsConstants.Length60),
                        "8000", "<infAdic>", "xLocExporta", false, ChainsConstants.Length1, ChainsConstants.Length60),
                    "8000", "<infAdic>", "UFSaidaPais", false, ChainsConstants.EnumUfSaidaPaisNFe400));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeExportaCommand), chain);
        }

        private static void RegisterNFeCompraCommand()
        {
            // All three purchase fields on code 9000 pass true for the flag; xNEmp uses Length22
            // while xPed and xCont use Length60.
            var chain = new RecordNumberChain(
                new CharactersChain(
                    new CharactersChain(
                        new CharactersChain(
                            null,
                            "9000", "<compra>", "xCont", true, ChainsConstants.Length1, ChainsConstants.Length60),
                        "9000", "<compra>", "xPed", true, ChainsConstants.Length1, ChainsConstants.Length60),
                    "9000", "<compra>", "xNEmp", true, ChainsConstants.Length1, ChainsConstants.Length22));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeCompraCommand), chain);
        }

        private static void RegisterNFeCanaHeaderCommand()
        {
            // The sugarcane header on code 9500 checks ref against MonthYearPattern, reporting
            // MonthYearMsg, and bounds safra between Length4 and Length9.
            var chain = new RecordNumberChain(
                new CharactersChain(
                    new RegexPatternChain(
                        null, 
                        "9500", "<cana>", "ref", false, ChainsConstants.MonthYearPattern, ChainsConstants.MonthYearMsg),
                    "9500", "<cana>", "safra", false, ChainsConstants.Length4, ChainsConstants.Length9));
                
            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeCanaHeaderCommand), chain);
        }

        private static void RegisterNFeCanaMiddleCommand()
        {
            // The middle sugarcane record shares code 9500 and the cana tag with the header but
            // uses JumpRecordChain with the literal 3 instead of RecordNumberChain. Its three
            // quantity links pass the longer overload, with a true flag and Length11 after the
            // Length21/Length10 pair.
            var chain = new JumpRecordChain(
                new NumericDecimalPlacesChain(
                    new NumericDecimalPlacesChain(
                        new NumericDecimalPlacesChain(
                            null,
                            "9500", "<cana>", "qTotGer", false, ChainsConstants.Length21, ChainsConstants.Length10, true, ChainsConstants.Length11),
                        "9500", "<cana>", "qTotAnt", false, ChainsConstants.Length21, ChainsConstants.Length10, true, ChainsConstants.Length11),
                    "9500", "<cana>", "qTotMes", false, ChainsConstants.Length21, ChainsConstants.Length10, true, ChainsConstants.Length11),
                3);

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeCanaMiddleCommand), chain);
        }

        private static void RegisterNFeCanaFooterCommand()
        {
            // The footer also shares code 9500 but passes 6 to JumpRecordChain. Its value links
            // use the shorter Length15/Length2 overload with no extra arguments, unlike the
            // quantity links in the middle record.
            var chain = new JumpRecordChain(
                new NumericDecimalPlacesChain(
                    new NumericDecimalPlacesChain(
                        new NumericDecimalPlacesChain(
                            null,
                            "9500", "<cana>", "vLiqFor", false, ChainsConstants.Length15, ChainsConstants.Length2),
                        "9500", "<cana>", "vTotDed", false, ChainsConstants.Length15, ChainsConstants.Length2),
                    "9500", "<cana>", "vFor", false, ChainsConstants.Length15, ChainsConstants.Length2),
                6);

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeCanaFooterCommand), chain);
        }

        private static void RegisterNFeCanaForDiaCommand()
        {
            // Daily supply on code 9510. The dia link is a NumericIntegerWithoutZeroChain that
            // takes a false flag and the literals 1 and 31 after its Length2 bound. The qtde link
            // reuses the quantity overload from the middle sugarcane record.
            var chain = new RecordNumberChain(
                new NumericIntegerWithoutZeroChain(
                    new NumericDecimalPlacesChain(
                        null,
                        "9510", "<forDia>", "qtde", false, ChainsConstants.Length21, ChainsConstants.Length10, true, ChainsConstants.Length11),
                    "9510", "<forDia>", "dia", false, ChainsConstants.Length2, false, 1, 31));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeCanaForDiaCommand), chain);
        }

        private static void RegisterNFeCanaDeducCommand()
        {
            // Deductions on code 9520 pair a value link (Length15/Length2) for vDia with a 1–60
            // character description xDed.
            var chain = new RecordNumberChain(
                new CharactersChain(
                    new NumericDecimalPlacesChain(
                        null,
                        "9520", "<deduc>", "vDia", false, ChainsConstants.Length15, ChainsConstants.Length2),
                    "9520", "<deduc>", "xDed", false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeCanaDeducCommand), chain);
        }

        private static void RegisterNFeInfRespTecCommand()
        {
            // The deepest chain in the file, six field links under code 9800. From the inside out
            // they are hashCSRT, idCSRT, fone, email, xContato and CNPJ, so CNPJ is the link
            // RecordNumberChain wraps. fone is matched against TFoneNFe with msgTFoneNFe as its
            // message. email is bounded only by length constants here. idCSRT passes Length2 as
            // both bounds plus a trailing false.
            var chain = new RecordNumberChain(
                new CnpjChain(
                    new CharactersChain(
                        new CharactersChain(
                            new RegexPatternChain(
                                new CSRTChain(
                                    new HashCSRTChain(
                                        null,
                                    "9800", "<InfRespTec>", "hashCSRT", true, ChainsConstants.Length1, ChainsConstants.Length100),
                                    "9800", "<InfRespTec>", "idCSRT", true, ChainsConstants.Length2, ChainsConstants.Length2, false),
                                "9800", "<InfRespTec>", "fone", false, ChainsConstants.TFoneNFe, ChainsConstants.msgTFoneNFe),
                            "9800", "<InfRespTec>", "email", false, ChainsConstants.Length6, ChainsConstants.Length60),
                        "9800", "<InfRespTec>", "xContato", false, ChainsConstants.Length2, ChainsConstants.Length60),
                    "9800", "<InfRespTec>", "CNPJ", false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeInfRespTecCommand), chain);
        }

        private static void RegisterDefensivoCommand()
        {
            // Registers under NFeAgropecuarioDefensivoCommand, whose name differs from the
            // method's. CPFRespTec goes through CnpjCpfChain, which takes no limits, and
            // nReceituario is bounded by Length1/Length30.
            var chain = new RecordNumberChain(
                new CharactersChain(
                    new CnpjCpfChain(
                        null, 
                        "9910", "<defensivo>", "CPFRespTec", false),
                    "9910", "<defensivo>", "nReceituario", false, ChainsConstants.Length1, ChainsConstants.Length30));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeAgropecuarioDefensivoCommand), chain);
        }

        private static void RegisterGuiaTransitoCommand()
        {
            // Transit guide on code 9920. nGuia is a NumericIntegerWithZeroChain, serieGuia is the
            // only flag set to true, and the outer two links are enums for UFGuia (EnumUfEmi) and
            // tpGuia.
            var chain = new RecordNumberChain(
                new EnumChain(
                    new EnumChain(
                        new CharactersChain(
                            new NumericIntegerWithZeroChain(
                                null,
                                "9920", "<guiaTransito>", "nGuia", false, ChainsConstants.Length1, ChainsConstants.Length9),
                            "9920", "<guiaTransito>", "serieGuia", true, ChainsConstants.Length1, ChainsConstants.Length9),
                        "9920", "<guiaTransito>", "UFGuia", false, ChainsConstants.EnumUfEmi),
                    "9920", "<guiaTransito>", "tpGuia", false, ChainsConstants.EnumTpGuia));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeAgropecuarioGuiaTransitoCommand), chain);
        }

        private static void RegisterNFeDadosAdicB2BCommand()
        {
            // Both links carry the field name B2B on code 10100. The inner ObsChain allows up to
            // Length5000 with a false flag, and the outer CharactersChain allows up to Length20
            // with a true flag. Renaming one would make them diverge.
            var chain = new RecordNumberChain(
                new CharactersChain(
                    new ObsChain(
                        null,
                        "10100", "<dadosAdic>", "B2B", false, ChainsConstants.Length1, ChainsConstants.Length5000),
                    "10100", "<dadosAdic>", "B2B", true, ChainsConstants.Length1, ChainsConstants.Length20));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicB2BCommand), chain);
        }

        private static void RegisterNFeDadosAdicB2BFileTypeCommand()
        {
            // A single enum link is the whole field chain, bounded by EnumB2BFileTypeNFe400.
            var chain = new RecordNumberChain(
                new EnumChain(
                    null,
                    "10110", "<dadosAdic>", "B2BFileType", false, ChainsConstants.EnumB2BFileTypeNFe400));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicB2BFileTypeCommand), chain);
        }

        private static void RegisterNFeDadosAdicB2BDirectoryCommand()
        {
            // PathChain takes only code, tag, name and flag, with no length constants passed,
            // unlike the character links in this file.
            var chain = new RecordNumberChain(
                new PathChain(
                    null,
                    "10150", "<dadosAdic>", "B2BDirectory", false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicB2BDirectoryCommand), chain);
        }

        /// <summary>
        /// Same PathChain shape as the B2B directory record, on code 10160 for B2BPDFDirectory.
        /// </summary>
        private static void RegisterNFeDadosAdicB2BPDFDirectoryCommand()
        {
            var chain = new RecordNumberChain(
                new PathChain(
                    null,
                    "10160", "<dadosAdic>", "B2BPDFDirectory", false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicB2BPDFDirectoryCommand), chain);
        }

        private static void RegisterNFeDadosAdicObsDadosAdicCommand()
        {
            // Again two links share one field name, obsDadosAdic. The inner TagValueChain gets a
            // true flag, Length5000 and a trailing false, and the outer TagChain is limited to
            // Length60.
            var chain = new RecordNumberChain(
                new TagChain(
                    new TagValueChain(
                        null,
                        "10200", "<dadosAdic>", "obsDadosAdic", true, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                    "10200", "<dadosAdic>", "obsDadosAdic", false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicObsDadosAdicCommand), chain);
        }

        private static void RegisterNFeDadosAdicCodigoBarraCommand()
        {
            // Code 20210 uses the TagValueChain overload without the trailing bool, while the
            // boleto barcode records below pass an explicit false. All three fields allow up to
            // Length5000.
            var chain = new RecordNumberChain(
                new TagValueChain(
                    new TagValueChain(
                        new TagValueChain(
                            null,
                            "20210", "<dadosAdicCodigoBarra>", "tipo", false, ChainsConstants.Length1, ChainsConstants.Length5000),
                        "20210", "<dadosAdicCodigoBarra>", "codigo", false, ChainsConstants.Length1, ChainsConstants.Length5000),
                    "20210", "<dadosAdicCodigoBarra>", "campo", false, ChainsConstants.Length1, ChainsConstants.Length5000));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicCodigoBarraCommand), chain);
        }

        private static void RegisterNFeDadosAdicErpControlCommand()
        {
            // ErpControl is the only single-field dadosAdic character record here with the flag
            // set to true; the PrinterKey-style records that follow pass false.
            var chain = new RecordNumberChain(
                new CharactersChain(
                    null, 
                    "10240", "<dadosAdic>", "ErpControl", true, ChainsConstants.Length1, ChainsConstants.Length50));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicErpControlCommand), chain);
        }

        /// <summary>
        /// PrinterKey and ContingencyPrinterKey use Length256, while ePrintServerAddress and
        /// BaseForm use Length255.
        /// </summary>
        private static void RegisterNFeDadosAdicPrinterKeyCommand()
        {
            var chain = new RecordNumberChain(
                new CharactersChain(
                    null,
                    "10250", "<dadosAdic>", "PrinterKey", false, ChainsConstants.Length1, ChainsConstants.Length256));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicPrinterKeyCommand), chain);
        }

        private static void RegisterNFeDadosAdicContingencyPrinterKeyCommand()
        {
            var chain = new RecordNumberChain(
                new CharactersChain(
                    null,
                    "10260", "<dadosAdic>", "ContingencyPrinterKey", false, ChainsConstants.Length1, ChainsConstants.Length256));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicContingencyPrinterKeyCommand), chain);
        }

        private static void RegisterNFeDadosAdicEPrintServerAddressCommand()
        {
            var chain = new RecordNumberChain(
                new CharactersChain(
                    null,
                    "10280", "<dadosAdic>", "ePrintServerAddress", false, ChainsConstants.Length1, ChainsConstants.Length255));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicEPrintServerAddressCommand), chain);
        }

        private static void RegisterNFeDadosAdicBaseFormCommand()
        {
            var chain = new RecordNumberChain(
                new CharactersChain(
                    null,
                    "10290", "<dadosAdic>", "BaseForm", false, ChainsConstants.Length1, ChainsConstants.Length255));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicBaseFormCommand), chain);
        }

        /// <summary>
        /// Registers under NFeDadosAdicResponsavelTecnicoCommand. From the inside out the links are
        /// tpEmis (enum), hashCSRT and chave, matched against TChDFeRTC. Unlike the 9800 chain,
        /// hashCSRT here passes false for the flag.
        /// </summary>
        private static void RegisterNFeResponsavelTecnicoCommand()
        {
            var chain = new RecordNumberChain(
                new RegexPatternChain(
                    new HashCSRTChain(
                        new EnumChain(
                            null,
                            "10295", "<RespTecContingencias>", "tpEmis", false, ChainsConstants.EnumTpEmisNFe400),
                        "10295", "<RespTecContingencias>", "hashCSRT", false, ChainsConstants.Length1, ChainsConstants.Length100),
                    "10295", "<RespTecContingencias>", "chave", false, ChainsConstants.TChDFeRTC, ChainsConstants.msgTChDFeRTC));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeDadosAdicResponsavelTecnicoCommand), chain);
        }

        /// <summary>
        /// The key is NFeImpressaoControladaCamposCommand. A TagChain named tag, up to Length60,
        /// wraps a TagValueChain named valor, up to Length255, that ends with true.
        /// </summary>
        private static void RegisterNFeImpressaoControladaCommand()
        {
            var chain = new RecordNumberChain(
                new TagChain(
                    new TagValueChain(
                        null,
                        "10300", "<impressaoControlada>", "valor", false, ChainsConstants.Length1, ChainsConstants.Length255, true),
                    "10300", "<impressaoControlada>", "tag", false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeImpressaoControladaCamposCommand), chain);
        }

        /// <summary>
        /// The boleto form content on code 20100 is a single tag-value link up to Length5000, with
        /// a false trailing argument.
        /// </summary>
        private static void RegisterNFeBoletoFormularioCommand()
        {
            var chain = new RecordNumberChain(
                new TagValueChain(
                    null,
                    "20100", "<boleto>", "formulario", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeBoletoFormularioCommand), chain);
        }

        /// <summary>
        /// Barcode on code 20150 under the codigoBarra tag. formatado is inner and codigo outer,
        /// both with a false trailing argument.
        /// </summary>
        private static void RegisterNFeBoletoCodigoBarraCommand()
        {
            var chain = new RecordNumberChain(
                new TagValueChain(
                    new TagValueChain(
                        null,
                        "20150", "<codigoBarra>", "formatado", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                    "20150", "<codigoBarra>", "codigo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeBoletoCodigoBarraCommand), chain);
        }

        /// <summary>
        /// Same three field names as the 20210 record, but under the codigoBarra2 tag with a
        /// trailing false on each link.
        /// </summary>
        private static void RegisterNFeBoletoCodigoBarra2Command()
        {
            var chain = new RecordNumberChain(
                new TagValueChain(
                    new TagValueChain(
                        new TagValueChain(
                            null,
                            "20160", "<codigoBarra2>", "tipo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                        "20160", "<codigoBarra2>", "codigo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                    "20160", "<codigoBarra2>", "campo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeBoletoCodigoBarra2Command), chain);
        }

        /// <summary>
        /// QR code content is one tag-value link named codigo on code 20170, bounded like the other
        /// boleto values.
        /// </summary>
        private static void RegisterNFeBoletoQrcodeCommand()
        {
            var chain = new RecordNumberChain(
                new TagValueChain(
                    null,
                    "20170", "<qrCode>", "codigo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeBoletoQrcodeCommand), chain);
        }

        /// <summary>
        /// Registers under NFeBoletoCamposCommand. It mirrors the controlled-printing record's
        /// tag/valor pairing but allows valor up to Length5000 and uses the boleto tag on code
        /// 20200.
        /// </summary>
        private static void RegisterNFeBoletoDadosCommand()
        {
            var chain = new RecordNumberChain(
                new TagChain(
                    new TagValueChain(
                        null,
                        "20200", "<boleto>", "valor", false, ChainsConstants.Length1, ChainsConstants.Length5000, true),
                    "20200", "<boleto>", "tag", false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(Commands.NFe400.Send.NFeBoletoCamposCommand), chain);
        }
    }
}
