/*
 * Builds the field-validation chains for the boleto/document, dynamic-item, Pix, cancellation,
 * inutilization, combined cancel/inutilization and Recopi record layouts, and registers each one
 * in ChainSingleton.Instance keyed by the Type of the command it belongs to. Each chain is
 * assembled inside-out: a link's constructor takes the next link as its first argument, the
 * innermost link gets null, and a RecordNumberChain wraps the whole. Every link in one chain
 * repeats the same record number and tag, and the field written first in the source ends up
 * deepest. The methods share no state except that registry, and none calls another here.
 */
using JalvaTec.eForms.DataServices.ConvertData.Chains.Generics;
using JalvaTec.eForms.DataServices.ConvertData.Chains.NFe;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Canc;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.CanInu;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send;

namespace JalvaTec.eForms.DataServices.ConvertData.Chains.Singletons
{
    public static partial class NFe400ChainSingleton
    {
        #region[Chains]
        /// <summary>
        /// Record 20300 (&lt;dadosPrimeiraVia&gt;) has two links. The inner TagValueChain covers
        /// "valor" with bounds Length1 to Length5000 and its trailing flag true. The TagChain
        /// around it covers "tag" with bounds Length1 to Length60.
        /// </summary>
        private static void RegisterNFeBoletoDadosPrimeiraViaCommand()
        {
            // Read from the outside in, the structure is RecordNumberChain, then TagChain on
            // "tag", then TagValueChain on "valor", then null. The result is stored under
            // NFeBoletoCamposPrimeiraViaCommand.
            IVerifyChain dados = new RecordNumberChain(new TagChain(new TagValueChain(null, "20300", "<dadosPrimeiraVia>", "valor", false, ChainsConstants.Length1, ChainsConstants.Length5000, true),
                                                                    "20300", "<dadosPrimeiraVia>", "tag", false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(NFeBoletoCamposPrimeiraViaCommand), dados);
        }

        /// <summary>
        /// Record 21100 carries one field, "formulario" under &lt;documento&gt;, so its chain is a
        /// single TagValueChain inside the RecordNumberChain, with bounds Length1 to Length5000 and
        /// both flags false.
        /// </summary>
        private static void RegisterNFeDocumentoFormularioCommand()
        {
            IVerifyChain formulario = new RecordNumberChain(new TagValueChain(null, "21100", "<documento>", "formulario", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));

            ChainSingleton.Instance.Register(typeof(NFeDocumentoFormularioCommand), formulario);
        }

        /// <summary>
        /// Record 21150 (&lt;codigoBarra&gt;) nests three TagValueChain links with identical bounds
        /// Length1 to Length5000 and false flags. Only the field name changes: "tipo" is innermost,
        /// then "codigo", then "campo" outermost.
        /// </summary>
        private static void RegisterNFeDocumentoCodigoBarraCommand()
        {
            // To add a field to this record, wrap one more link around the outermost TagValueChain
            // and pass the current chain as its first argument. The RecordNumberChain stays on the
            // outside.
            IVerifyChain codigoBarra = new RecordNumberChain(new TagValueChain(new TagValueChain(new TagValueChain(null, "21150", "<codigoBarra>", "tipo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                "21150", "<codigoBarra>", "codigo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                "21150", "<codigoBarra>", "campo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false));

            ChainSingleton.Instance.Register(typeof(NFeDocumentoCodigoBarraCommand), codigoBarra);
        }

        /// <summary>
        /// Record 21200 holds a document field: "tag" (1..60 characters) names the element and
        /// "valor" (1..5000 characters) is its value. Both rules report against record 21200.
        /// </summary>
        private static void RegisterNFeDocumentoDadosCommand()
        {
            // Apart from record number 21200 and tag <documento>, this chain is built link for
            // link like the one for record 20300. TagChain takes no trailing flag; the only
            // trailing true in this record is on the inner "valor" link.
            IVerifyChain dados = new RecordNumberChain(new TagChain(new TagValueChain(null, "21200", "<documento>", "valor", false, ChainsConstants.Length1, ChainsConstants.Length5000, true),
                                                                    "21200", "<documento>", "tag", false, ChainsConstants.Length1, ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(NFeDocumentoCamposCommand), dados);
        }

        /// <summary>
        /// Record 30100 (&lt;item&gt;) gives the field name "campo" to two links. The inner
        /// TagValueChain bounds it by Length1 to Length5000, and the NumericIntegerWithZeroChain
        /// one level out bounds it by Length1 to Length20. "valor" sits innermost with Length1 to
        /// Length5000.
        /// </summary>
        private static void RegisterNFeItensDinamicosItemCommand()
        {
            IVerifyChain itemSequencia = new RecordNumberChain(new NumericIntegerWithZeroChain(new TagValueChain(new TagValueChain(null, "30100", "<item>", "valor", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                                                 "30100", "<item>", "campo", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                                   "30100", "<item>", "campo", false, ChainsConstants.Length1, ChainsConstants.Length20));

            ChainSingleton.Instance.Register(typeof(NFeItensDinamicosItemCommand), itemSequencia);
        }

        /// <summary>
        /// Record 27100 (&lt;dados&gt;) has fourteen field links inside the RecordNumberChain, each
        /// with the fifth argument true, unlike most other records registered here. "total" and
        /// "precounitario" use NumericDecimalPlacesChain with Length50 and Length2. "quantidade"
        /// uses NumericIntegerWithoutZeroChain with Length5000 then Length1. "nrreferencia" is a
        /// CharactersChain given Length5000 then Length0. "telefone" goes to RegexPatternChain with
        /// ChainsConstants.TFoneNFe and msgTFoneNFe.
        /// </summary>
        private static void RegisterNFePixDadosGeraisHeaderCommand()
        {
            // From innermost to outermost the fields are total, pix, nrreferencia, precounitario,
            // skuitem, quantidade, nomeitem, ean, telefone, nome, email, cnpjcpfcomprador, caixa
            // and cnpjemissor. The argument lists that close the constructors run in reverse order
            // of the opening calls, so the last list, for "cnpjemissor", closes the CnpjChain
            // opened first. When editing, match each list to its constructor by counting outward
            // from the innermost NumericDecimalPlacesChain.
            IVerifyChain dadosGerais = new RecordNumberChain(new CnpjChain(new TagValueChain(new CnpjCpfChain(new CharactersChain(new CharactersChain(new RegexPatternChain(new CEanChain(new TagValueChain(new NumericIntegerWithoutZeroChain(new CharactersChain(
                                                                                                                                                                                                                          new NumericDecimalPlacesChain(new CharactersChain(new CharactersChain(new NumericDecimalPlacesChain(
                                                                                                                                                                                                                                                                                                null,
                                                                                                                                                                                                                                                                                                "27100",
                                                                                                                                                                                                                                                                                                "<dados>",
                                                                                                                                                                                                                                                                                                "total",
                                                                                                                                                                                                                                                                                                true,
                                                                                                                                                                                                                                                                                                ChainsConstants.Length50,
                                                                                                                                                                                                                                                                                                ChainsConstants.Length2,
                                                                                                                                                                                                                                                                                                true),
                                                                                                                                                                                                                                                      "27100",
                                                                                                                                                                                                                                                      "<dados>",
                                                                                                                                                                                                                                                      "pix",
                                                                                                                                                                                                                                                      true,
                                                                                                                                                                                                                                                      ChainsConstants.Length1,
                                                                                                                                                                                                                                                      ChainsConstants.Length5000,
                                                                                                                                                                                                                                                      true),
                                                                                                                                                                                                                                       "27100",
                                                                                                                                                                                                                                       "<dados>",
                                                                                                                                                                                                                                       "nrreferencia",
                                                                                                                                                                                                                                       true,
                                                                                                                                                                                                                                       ChainsConstants.Length5000,
                                                                                                                                                                                                                                       ChainsConstants.Length0,
                                                                                                                                                                                                                                       true),
                                                                                                                                                                                                "27100",
                                                                                                                                                                                                "<dados>",
                                                                                                                                                                                                "precounitario",
                                                                                                                                                                                                true,
                                                                                                                                                                                                ChainsConstants.Length50,
                                                                                                                                                                                                ChainsConstants.Length2,
                                                                                                                                                                                                true),
                                                                                                                                                     "27100",
                                                                                                                                                     "<dados>",
                                                                                                                                                     "skuitem",
                                                                                                                                                     true,
                                                                                                                                                     ChainsConstants.Length1,
                                                                                                                                                     ChainsConstants.Length5000,
                                                                                                                                                     true),
                                                                                                                                      "27100",
                                                                                                                                      "<dados>",
                                                                                                                                      "quantidade",
                                                                                                                                      true,
                                                                                                                                      ChainsConstants.Length5000,
                                                                                                                                      ChainsConstants.Length1,
                                                                                                                                      true),
                                                                                                                       "27100",
                                                                                                                       "<dados>",
                                                                                                                       "nomeitem",
                                                                                                                       true,
                                                                                                                       ChainsConstants.Length1,
                                                                                                                       ChainsConstants.Length100,
                                                                                                                       true),
                                                                                                        "27100", "<dados>", "ean", true),
                                                                                                        "27100", "<dados>", "telefone", true, ChainsConstants.TFoneNFe, ChainsConstants.msgTFoneNFe),
                                                                                                 "27100", "<dados>", "nome", true, ChainsConstants.Length1, ChainsConstants.Length100),
                                                                                                 "27100", "<dados>", "email", true, ChainsConstants.Length1, ChainsConstants.Length60),
                                                                                                 "27100", "<dados>", "cnpjcpfcomprador", true),
                                                                                                 "27100", "<dados>", "caixa", true, ChainsConstants.Length1, ChainsConstants.Length500, true),
                                                                                                 "27100", "<dados>", "cnpjemissor", true));

            // Only the outermost RecordNumberChain is passed to Register. The fourteen field links
            // are held inside it, so no separate registration per field is made.
            ChainSingleton.Instance.Register(typeof(NFePixDadosGeraisHeaderCommand), dadosGerais);
        }

        /// <summary>
        /// Record 27210 (&lt;desconto1&gt;) has an extra outer DateChain on "data" that records
        /// 27220 to 27250 lack. Its two inner links match theirs: a CharactersChain on "modalidade"
        /// (Length1 to Length5000) and a NumericDecimalPlacesChain on "valor" (Length50, Length2,
        /// trailing true).
        /// </summary>
        private static void RegisterNFePixAgendamentoDesc1HeaderCommand()
        {
            // DateChain takes only record, tag, field and flag, with no bounds. Because it is the
            // outermost field link, the "modalidade" and "valor" links sit inside it.
            IVerifyChain agendDesc1 = new RecordNumberChain(new DateChain(new NumericDecimalPlacesChain(new CharactersChain(null, "27210", "<desconto1>",
                                                                                                                             "modalidade", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                        "27210", "<desconto1>", "valor", false, ChainsConstants.Length50, ChainsConstants.Length2, true),
                                                                                                        "27210", "<desconto1>", "data", false));

            ChainSingleton.Instance.Register(typeof(NFePixInfAgendDesconto1HeaderCommand), agendDesc1);
        }

        /// <summary>
        /// Records 27220 (&lt;desconto2&gt;), 27230 (&lt;multa&gt;), 27240 (&lt;juros&gt;) and
        /// 27250 (&lt;abatimento&gt;) share one two-link shape. Only the record number, tag and
        /// command type differ. The limits are written out separately in each method, so changing
        /// one method does not change the others.
        /// </summary>
        private static void RegisterNFePixAgendamentoDesc2HeaderCommand()
        {
            IVerifyChain agendDesc2 = new RecordNumberChain(new NumericDecimalPlacesChain(new CharactersChain(null, "27220", "<desconto2>",
                                                                                                              "modalidade", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                              "27220", "<desconto2>", "valor", false, ChainsConstants.Length50, ChainsConstants.Length2, true));

            ChainSingleton.Instance.Register(typeof(NFePixInfAgendDesconto2HeaderCommand), agendDesc2);
        }

        /// <summary>
        /// Record 27230 under &lt;multa&gt; uses the same two links and limits as record 27220.
        /// </summary>
        private static void RegisterNFePixAgendamentoMultaHeaderCommand()
        {
            IVerifyChain agendMulta = new RecordNumberChain(new NumericDecimalPlacesChain(new CharactersChain(null, "27230", "<multa>",
                                                                                                              "modalidade", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                              "27230", "<multa>", "valor", false, ChainsConstants.Length50, ChainsConstants.Length2, true));

            ChainSingleton.Instance.Register(typeof(NFePixInfAgendMultaHeaderCommand), agendMulta);
        }

        /// <summary>
        /// Record 27240 under &lt;juros&gt; uses the same two links and limits as record 27220.
        /// </summary>
        private static void RegisterNFePixAgendamentoJurosHeaderCommand()
        {
            IVerifyChain agendJuros = new RecordNumberChain(new NumericDecimalPlacesChain(new CharactersChain(null, "27240", "<juros>",
                                                                                                              "modalidade", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                              "27240", "<juros>", "valor", false, ChainsConstants.Length50, ChainsConstants.Length2, true));

            ChainSingleton.Instance.Register(typeof(NFePixInfAgendJurosHeaderCommand), agendJuros);
        }

        /// <summary>
        /// Record 27250 under &lt;abatimento&gt; uses the same two links and limits as record
        /// 27220.
        /// </summary>
        private static void RegisterNFePixAgendamentoAbatimentoHeaderCommand()
        {
            IVerifyChain agendAbatimento = new RecordNumberChain(new NumericDecimalPlacesChain(new CharactersChain(null, "27250", "<abatimento>",
                                                                                                                    "modalidade", false, ChainsConstants.Length1, ChainsConstants.Length5000, false),
                                                                                                                   "27250", "<abatimento>", "valor", false, ChainsConstants.Length50, ChainsConstants.Length2, true));

            ChainSingleton.Instance.Register(typeof(NFePixInfAgendAbatimentoHeaderCommand), agendAbatimento);
        }

        /// <summary>
        /// Record 27260 (&lt;calendario&gt;) checks "datavencimento" with a DateChain innermost.
        /// "diasvalidade" uses a NumericIntegerWithoutZeroChain with Length5000 and Length1. These
        /// are the same link type and bounds as "quantidade" in record 27100, except that the
        /// trailing flag is false here.
        /// </summary>
        private static void RegisterNFePixAgendamentoCalendarioHeaderCommand()
        {
            IVerifyChain calendario = new RecordNumberChain(new NumericIntegerWithoutZeroChain(new DateChain(null,
                                                                                                            "27260", "<calendario>",
                                                                                                            "datavencimento", false),
                                                                                               "27260", "<calendario>", "diasvalidade", false, ChainsConstants.Length5000, ChainsConstants.Length1, false));

            ChainSingleton.Instance.Register(typeof(NFePixInfAgendCalendarioHeaderCommand), calendario);
        }

        /// <summary>
        /// The cancellation header, record 0000 under &lt;cancNFe&gt;, is two EnumChain links.
        /// "tpOperacao" is checked against ChainsConstants.EnumTpOperationCan innermost, and
        /// "cancNFe" against EnumVersionCancNfe outside it. Record 0000 is also used, with other
        /// tags, by the inutilization and combined headers, and each of those is registered under
        /// its own command type.
        /// </summary>
        private static void RegisterNFeCancHeaderCommand()
        {
            IVerifyChain header = new RecordNumberChain(new EnumChain(new EnumChain(null, "0000", "<cancNFe>", "tpOperacao", false, ChainsConstants.EnumTpOperationCan),
                                                                                     "0000", "<cancNFe>", "cancNFe", false, ChainsConstants.EnumVersionCancNfe));

            ChainSingleton.Instance.Register(typeof(NFeCancHeaderCommand), header);
        }

        /// <summary>
        /// Record 1000 under &lt;infCanc&gt; has one link, an NfeKeyChain on field "infCanc". The
        /// inutilization method further down builds the same shape with &lt;infInut&gt; and
        /// "infInut".
        /// </summary>
        private static void RegisterNFeCancInfHeaderCommand()
        {
            IVerifyChain infHeader = new RecordNumberChain(new NfeKeyChain(null, "1000", "<infCanc>", "infCanc", false));

            ChainSingleton.Instance.Register(typeof(NFeCancInfHeaderCommand), infHeader);
        }

        /// <summary>
        /// Record 1100 (&lt;infCanc&gt;) holds five fields. Innermost is "xJust", a CharactersChain
        /// with Length15 to Length255. Next is "nProt", a NumericIntegerWithZeroChain given
        /// Length15 for both bounds. Then come "chNFe" through NfeKeyChain and "xServ" through
        /// EnumChain against EnumXServCanc. Outermost is "tpAmb" through AutomaticFieldsChain,
        /// which takes no bounds.
        /// </summary>
        private static void RegisterNFeCancInfBodyCommand()
        {
            IVerifyChain infBody = new RecordNumberChain(new AutomaticFieldsChain(new EnumChain(new NfeKeyChain(new NumericIntegerWithZeroChain(new CharactersChain(null,
                                                                                                                                                  "1100", "<infCanc>", "xJust", false, ChainsConstants.Length15, ChainsConstants.Length255),
                                                                                                                                                  "1100", "<infCanc>", "nProt", false, ChainsConstants.Length15, ChainsConstants.Length15),
                                                                                                                 "1100", "<infCanc>", "chNFe", false),
                                                                                                                 "1100", "<infCanc>", "xServ", false, ChainsConstants.EnumXServCanc),
                                                                                                                 "1100", "<infCanc>", "tpAmb", false));

            ChainSingleton.Instance.Register(typeof(NFeCancInfBodyCommand), infBody);
        }

        /// <summary>
        /// "B2B" in record 10100 gets two links. An ObsChain with Length1 to Length5000 and fifth
        /// argument false is wrapped by a CharactersChain with Length1 to Length20 and fifth
        /// argument true. RegisterNFeCanInuDadosAdicB2BCommand builds an identical chain for the
        /// same NFeDadosAdicB2BCommand key.
        /// </summary>
        private static void RegisterNFeCancDadosAdicB2BCommand()
        {
            IVerifyChain b2b = new RecordNumberChain(new CharactersChain(new ObsChain(null, "10100", "<dadosAdic>", "B2B",
                                                                                      false, ChainsConstants.Length1, ChainsConstants.Length5000),
                                                                                      "10100", "<dadosAdic>", "B2B", true, ChainsConstants.Length1, ChainsConstants.Length20));

            // The key is shared with the CanInu method, so which registration is kept depends on
            // how ChainSingleton.Register handles a repeated type and on which method runs last.
            // The two chains are built from the same arguments, so either outcome yields the same
            // links.
            ChainSingleton.Instance.Register(typeof(NFeDadosAdicB2BCommand), b2b);
        }

        /// <summary>
        /// Record 10150 validates "B2BDirectory" with a single PathChain. Like "B2B", it is
        /// registered again under the same command type, with the same arguments, by the CanInu
        /// directory method.
        /// </summary>
        private static void RegisterNFeCancDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain b2bDirectory = new RecordNumberChain(new PathChain(null, "10150", "<dadosAdic>", "B2BDirectory", false));

            ChainSingleton.Instance.Register(typeof(NFeDadosAdicB2BDirectoryCommand), b2bDirectory);
        }

        /// <summary>
        /// Record 11000 checks "tempoLimite" with RegexPatternChain against
        /// ChainsConstants.TempoLimiteCancPattern and reports TempoLimiteCancMsg.
        /// RegisterNFeCanInuTempoLimiteCommand registers the same pattern under the same
        /// NFeCancTempoLimiteCommand key.
        /// </summary>
        private static void RegisterNFeCancTempoLimiteCommand()
        {
            IVerifyChain tempoLimite = new RecordNumberChain(new RegexPatternChain(null, "11000", "<tempoLimite>", "tempoLimite",
                                                                                   false, ChainsConstants.TempoLimiteCancPattern, ChainsConstants.TempoLimiteCancMsg));

            ChainSingleton.Instance.Register(typeof(NFeCancTempoLimiteCommand), tempoLimite);
        }

        /// <summary>
        /// The inutilization header (record 0000, &lt;inutNFe&gt;) wraps an EnumChain on
        /// "tpOperacao", checked against EnumTpOperationInu, in an AutomaticFieldsChain on
        /// "inutNFe". The cancellation header uses a second EnumChain in that position instead.
        /// </summary>
        private static void RegisterNFeInutHeaderCommand()
        {
            IVerifyChain header = new RecordNumberChain(new AutomaticFieldsChain(new EnumChain(null, "0000", "<inutNFe>", "tpOperacao",
                                                                                               false, ChainsConstants.EnumTpOperationInu), "0000", "<inutNFe>", "inutNFe", false));

            ChainSingleton.Instance.Register(typeof(NFeInutHeaderCommand), header);
        }

        private static void RegisterNFeInutInfHeaderCommand()
        {
            // This is the same single NfeKeyChain as cancellation record 1000, here for field
            // "infInut".
            IVerifyChain infHeader = new RecordNumberChain(new NfeKeyChain(null, "1000", "<infInut>", "infInut", false));

            ChainSingleton.Instance.Register(typeof(NFeInutInfHeaderCommand), infHeader);
        }

        /// <summary>
        /// Record 1100 (&lt;infInut&gt;) has ten field links. From innermost they are: "xJust"
        /// (CharactersChain, Length15 to Length255); "nNFFin" then "nNFIni"
        /// (NumericIntegerWithoutZeroChain, Length9, trailing false); "serie" (same type, Length3,
        /// trailing true); "mod" (AutomaticFieldsChain); "CNPJ" (CnpjChain); "ano"
        /// (NumericIntegerWithZeroChain, Length2 for both bounds); "cUF" (EnumChain, EnumCUf);
        /// "xServ" (EnumChain, EnumXServInut); and outermost "tpAmb" (AutomaticFieldsChain).
        /// </summary>
        private static void RegisterNFeInutInfBodyCommand()
        {
            // This NumericIntegerWithoutZeroChain overload takes one length constant and a flag
            // rather than two bounds. The argument lists close from the inside out, so a misplaced
            // parenthesis silently attaches a field to a different link type. Keep each list
            // beside its own constructor when reordering.
            IVerifyChain infBody = new RecordNumberChain(new AutomaticFieldsChain(new EnumChain(new EnumChain(new NumericIntegerWithZeroChain(new CnpjChain(new AutomaticFieldsChain(
                                                                                                               new NumericIntegerWithoutZeroChain(new NumericIntegerWithoutZeroChain(new NumericIntegerWithoutZeroChain(new CharactersChain(null, "1100",
                                                                                                                                                  "<infInut>", "xJust", false, ChainsConstants.Length15, ChainsConstants.Length255), "1100", "<infInut>",
                                                                                                                                                  "nNFFin", false, ChainsConstants.Length9, false), "1100", "<infInut>", "nNFIni", false, ChainsConstants.Length9, false), "1100", "<infInut>", "serie", false, ChainsConstants.Length3, true),
                                                                                                               "1100", "<infInut>", "mod", false), "1100", "<infInut>", "CNPJ", false), "1100", "<infInut>", "ano",
                                                                                                                                                  false, ChainsConstants.Length2, ChainsConstants.Length2), "1100", "<infInut>", "cUF", false, ChainsConstants.EnumCUf), "1100", "<infInut>",
                                                                                                                   "xServ", false, ChainsConstants.EnumXServInut), "1100", "<infInut>", "tpAmb", false));

            ChainSingleton.Instance.Register(typeof(NFeInutInfBodyCommand), infBody);
        }

        /// <summary>
        /// The combined header, record 0000 under &lt;nfeCancInut&gt;, checks both "xMotivoInut"
        /// and "xMotivoCanc" as CharactersChain with Length15 to Length255. They differ only in the
        /// fifth argument: true for xMotivoInut, false for xMotivoCanc. "chNFe" is then checked
        /// with NfeKeyChain, and outermost "tpOperacao" against EnumTpOperationCanInu.
        /// </summary>
        private static void RegisterNFeCanInuCommand()
        {
            IVerifyChain headerCanInu = new RecordNumberChain(new EnumChain(new NfeKeyChain(new CharactersChain(new CharactersChain(null, "0000", "<nfeCancInut>",
                                                                                                                            "xMotivoInut", true, ChainsConstants.Length15, ChainsConstants.Length255),
                                                                                                                            "0000", "<nfeCancInut>", "xMotivoCanc", false, ChainsConstants.Length15, ChainsConstants.Length255),
                                                                                                                "0000", "<nfeCancInut>", "chNFe", false),
                                                                                                            "0000", "<nfeCancInut>", "tpOperacao", false, ChainsConstants.EnumTpOperationCanInu));

            ChainSingleton.Instance.Register(typeof(NFeCanInuHeaderCommand), headerCanInu);
        }

        /// <summary>
        /// This method repeats RegisterNFeCancDadosAdicB2BCommand argument for argument, under the
        /// same NFeDadosAdicB2BCommand key. Keeping the two equal means any change to the "B2B"
        /// limits in one method has to be made in the other.
        /// </summary>
        private static void RegisterNFeCanInuDadosAdicB2BCommand()
        {
            IVerifyChain dadosAdicB2BCanInu = new RecordNumberChain(new CharactersChain(new ObsChain(null, "10100", "<dadosAdic>", "B2B",
                                                                                               false, ChainsConstants.Length1, ChainsConstants.Length5000),
                                                                                               "10100", "<dadosAdic>", "B2B", true, ChainsConstants.Length1, ChainsConstants.Length20));

            ChainSingleton.Instance.Register(typeof(NFeDadosAdicB2BCommand), dadosAdicB2BCanInu);
        }

        /// <summary>
        /// This is the same PathChain on "B2BDirectory" as in
        /// RegisterNFeCancDadosAdicB2BDirectoryCommand, registered under the same
        /// NFeDadosAdicB2BDirectoryCommand key.
        /// </summary>
        private static void RegisterNFeCanInuDadosAdicB2BDirectoryCommand()
        {
            IVerifyChain infoDirectoryB2BCanInu = new RecordNumberChain(new PathChain(null, "10150", "<dadosAdic>", "B2BDirectory", false));

            ChainSingleton.Instance.Register(typeof(NFeDadosAdicB2BDirectoryCommand), infoDirectoryB2BCanInu);
        }

        /// <summary>
        /// This uses the cancellation pattern and message constants and the cancellation command
        /// type NFeCancTempoLimiteCommand. As a result, record 11000 is set up the same way here as
        /// in RegisterNFeCancTempoLimiteCommand.
        /// </summary>
        private static void RegisterNFeCanInuTempoLimiteCommand()
        {
            IVerifyChain tempoLimite = new RecordNumberChain(new RegexPatternChain(null, "11000", "<tempoLimite>",
                                                                                       "tempoLimite", false, ChainsConstants.TempoLimiteCancPattern, ChainsConstants.TempoLimiteCancMsg));

            ChainSingleton.Instance.Register(typeof(NFeCancTempoLimiteCommand), tempoLimite);
        }

        /// <summary>
        /// The Recopi request header, record 1000 under &lt;Solicitacao&gt;, has seven links.
        /// Innermost, "CFOP" goes to RegexPatternChain with CFOPPattern and CFOPMsg. Destination,
        /// then origin, each get a CharactersChain on the UF field, with Length2 for both bounds,
        /// and a CnpjChain on the CNPJ field. Outermost are "TipoOperacao" and "IdInterno", both
        /// CharactersChain with Length1 to Length60.
        /// </summary>
        private static void RegisterNFeRecopiHeaderCommand()
        {
            // Each argument block below closes one constructor opened on these first lines, in
            // reverse order. The first block belongs to RegexPatternChain on "CFOP", and the last
            // to the outermost CharactersChain on "IdInterno".
            IVerifyChain recopiHeader = new RecordNumberChain(
                    new CharactersChain(new CharactersChain(new CnpjChain(new CharactersChain(
                                                                                               new CnpjChain(new CharactersChain(
                                                                                                                                                 new RegexPatternChain(null,
                                                                                                                                                 "1000",
                                                                                                                                                 "<Solicitacao>",
                                                                                                                                                 "CFOP",
                                                                                                                                                 false,
                                                                                                                                                 ChainsConstants.CFOPPattern,
                                                                                                                                                 ChainsConstants.CFOPMsg),
                                                                                                                                                 "1000",
                                                                                                                                                 "<Solicitacao>",
                                                                                                                                                 "CNPJDestinoUF",
                                                                                                                                                 false,
                                                                                                                                                 ChainsConstants.Length2,
                                                                                                                                                 ChainsConstants.Length2),
                                                                                                                                                 "1000",
                                                                                                                                                 "<Solicitacao>",
                                                                                                                                                 "CNPJDestino",
                                                                                                                                                 false),
                                                                                                                     "1000",
                                                                                                                     "<Solicitacao>",
                                                                                                                     "CNPJOrigemUF",
                                                                                                                     false,
                                                                                                                     ChainsConstants.Length2,
                                                                                                                     ChainsConstants.Length2),
                                                                                                                     "1000",
                                                                                                                     "<Solicitacao>",
                                                                                                                     "CNPJOrigem",
                                                                                                                     false),
                                                                        "1000",
                                                                        "<Solicitacao>",
                                                                        "TipoOperacao",
                                                                        false,
                                                                        ChainsConstants.Length1,
                                                                        ChainsConstants.Length60),
                                                                        "1000",
                                                                        "<Solicitacao>",
                                                                        "IdInterno",
                                                                        false,
                                                                        ChainsConstants.Length1,
                                                                        ChainsConstants.Length60));

            ChainSingleton.Instance.Register(typeof(NFeRecopiRequestHeaderCommand), recopiHeader);
        }

        /// <summary>
        /// Record 1110 (&lt;ItemPapel&gt;) has "Quantidade" innermost as a
        /// NumericDecimalPlacesChain with Length15 and Length2. It is wrapped by a
        /// NumericIntegerWithoutZeroChain on "CodigoPapel" using the single-length overload,
        /// Length9 with trailing false, the same form used for "nNFIni" and "nNFFin" in record 1100
        /// under &lt;infInut&gt;.
        /// </summary>
        private static void RegisterNFeRecopiRequestItemCommand()
        {
            IVerifyChain recopiItem = new RecordNumberChain(new NumericIntegerWithoutZeroChain(new NumericDecimalPlacesChain(null, "1110", "<ItemPapel>",
                                                                                                        "Quantidade", false, ChainsConstants.Length15, ChainsConstants.Length2),
                                                                                                        "1110", "<ItemPapel>", "CodigoPapel", false, ChainsConstants.Length9, false));

            ChainSingleton.Instance.Register(typeof(NFeRecopiRequestItemCommand), recopiItem);
        }
        #endregion
    }
}
