/*
 * Converts a simplified CT-e processing document (an XML with a cteSimpProc element) into a
 * cteProc layout marked versao 4.00 and returns it as a string. Processar passes one
 * ContextoTransformacao, which holds the request, through a chain of steps: a check of the
 * request, a check for a non-empty document, a parse with a test for cteSimpProc, and then the
 * conversion. The conversion builds the whole target tree from the source by element-name lookups,
 * prunes the elements that came out empty, and writes the text to the context's
 * DocumentoTransformado. Processar copies that text into a RespostaTransformacao. Any failed step
 * instead yields a RespostaDeRequisicao built from one of the RetornoBase error codes.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.Space.Base.CTe.Conversao.Contexto;
using TORRELIO.Space.Base.CTe.Conversao.Requisicao;
using TORRELIO.Space.Base.CTe.Conversao.Resposta;
using TORRELIO.MicroServico.Base.Extensoes;
using TORRELIO.Space.Base.Domain;
using TORRELIO.Space.Base.Domain.Resposta;
using TORRELIO.Space.Base.Domain.Validadores;

namespace TORRELIO.Space.Base.CTe.Conversao.Features.TransformacaoCTeSimplificado
{
    /// <summary>
    /// Holds no per-request state. The only field is the logger, and each call to Processar creates
    /// its own ContextoTransformacao.
    /// </summary>
    class TranformarLayoutImpl : ITranformarLayout
    {
        /// <summary>
        /// Every use goes through ?., so a null logger from GetLogger turns logging off instead of
        /// throwing.
        /// </summary>
        private readonly INDDLog _log;

        public TranformarLayoutImpl(IGestorLog log)
        {
            // The logger is requested under a fixed name. GetLogger is called directly on the
            // argument, so log itself must not be null.
            _log = log.GetLogger("CTeSimplificadoTransformacao");
        }

        /// <summary>
        /// Returns either the failure response from the first step that failed, or a
        /// RespostaTransformacao that holds only the converted XML string. Both outcomes are logged
        /// at Info with the request's IdentificadorConversao.
        /// </summary>
        public Result<RespostaDeRequisicao, RespostaTransformacao> Processar(RequisicaoTransformacao requisicao)
        {
            // This context is the single object passed through every step. ConverterDocumento
            // fills DocumentoTransformado on this same instance, and the success branch below
            // reads it from there.
            var contexto = new ContextoTransformacao()
            {
                Requisicao = requisicao
            };

            // The request may still be null at this point, because ValidaRequisicao checks it only
            // afterwards, hence the ?. on Requisicao.
            _log?.Info($"Iniciando transformacao de layout Proc CTe Simplificado em um Proc CTe 4.0 para o arquivo: {contexto?.Requisicao?.IdentificadorConversao}");

            // Bind hands the context to the next step only when the previous step succeeded, so
            // the order matters. ValidarTipoDocumento relies on ValidarRequisicaoDocumento having
            // already rejected a null or empty document. ConverterDocumento relies on the document
            // already being parseable and containing cteSimpProc.
            return
                ValidaRequisicao(contexto)
                    .Bind(ValidarRequisicaoDocumento)
                    .Bind(ValidarTipoDocumento)
                    .Bind(ConverterDocumento)
                    .Match<Result<RespostaDeRequisicao, RespostaTransformacao>>(
                        falha =>
                        {
                            // Only the fact of failure is logged here; the specific error travels
                            // back to the caller inside falha.
                            _log?.Info(
                                $"Transformacao de layout Proc CTe Simplificado em um Proc CTe 4.0 para o arquivo: {contexto?.Requisicao?.IdentificadorConversao} finalizada com erro");

                            // falha is a RespostaDeRequisicao. Returning it relies on its
                            // conversion to the Result type named in Match, and it reaches the
                            // caller unchanged.
                            return falha;
                        },
                        sucesso =>
                        {
                            _log?.Info(
                                $"Iniciando transformacao de layout Proc CTe Simplificado em um Proc CTe 4.0 para o arquivo: {contexto?.Requisicao?.IdentificadorConversao} finalizada com sucesso");

                            // Only DocumentoTransformado is carried into the response; the rest of
                            // the context is dropped.
                            return new RespostaTransformacao()
                            {
                                DocumentoTransformado = sucesso.DocumentoTransformado
                            };
                        });
        }

        /// <summary>
        /// Delegates the request check to the shared ValidacaoRequisicao. When that check fails,
        /// the response comes from RetornoBase.Erro500 and the later steps are skipped.
        /// </summary>
        private Result<RespostaDeRequisicao, ContextoTransformacao> ValidaRequisicao(ContextoTransformacao contexto)
        {
            _log?.Debug($"Validando se requisicao esta nula.");

            return new ValidacaoRequisicao<RespostaDeRequisicao, ContextoTransformacao>()
                .CapturaInfo(info => info)
                .RetornoFalha((info, req) => RetornoBase.Erro500.CriarResposta())
                .Validar(contexto);
        }

        private Result<RespostaDeRequisicao, ContextoTransformacao> ValidarRequisicaoDocumento(
            ContextoTransformacao contexto)
        {
            _log?.Debug($"Validando se o campo Documento e valido. Nome Arquivo {contexto?.Requisicao?.IdentificadorConversao}");

            // Null and empty strings are rejected here. A string of only whitespace passes this
            // test and is turned away by the next step as Erro502, because it does not parse.
            if (string.IsNullOrEmpty(contexto?.Requisicao?.DocumentoOriginalDescompactado))
            {
                // The argument names the field reported as invalid.
                return RetornoBase.Erro501.CriarResposta("Documento");
            }

            // Returning the context converts it to the success side, so the chain continues with
            // the same object.
            return contexto;
        }

        private Result<RespostaDeRequisicao, ContextoTransformacao> ValidarTipoDocumento(
            ContextoTransformacao contexto)
        {
            _log?.Debug($"Validando se o campo Documento e um Proc CTe Simplificado. Nome Arquivo {contexto?.Requisicao?.IdentificadorConversao}");

            // Malformed XML is reported the same way as a document that is not a cteSimpProc.
            // ConverterDocumento parses the same string again later.
            XDocument documentoXml;
            try
            {
                // The previous step guarantees a non-empty string, so Parse receives text here,
                // never null.
                documentoXml = XDocument.Parse(contexto?.Requisicao?.DocumentoOriginalDescompactado);
            }
            catch (System.Xml.XmlException)
            {
                // XmlException covers any text that is not well-formed XML, including
                // whitespace-only input that got past ValidarRequisicaoDocumento.
                return RetornoBase.Erro502.CriarResposta();
            }

            // The parsed tree serves only this test and is discarded when the method returns.
            if (!documentoXml.ElementoExiste("cteSimpProc"))
            {
                return RetornoBase.Erro502.CriarResposta();
            }

            return contexto;
        }

        /// <summary>
        /// Adapts the conversion to the Result chain. The conversion reports its output by filling
        /// the context, so the value TransformarCTeSimplificadoParaCTe returns is ignored and the
        /// context itself is passed on.
        /// </summary>
        private Result<RespostaDeRequisicao, ContextoTransformacao> ConverterDocumento(
            ContextoTransformacao contexto)
        {
            // Every exception is caught, including ones raised while reading source nodes that the
            // mapping does not guard with ?. or while re-parsing infModal. A document that got
            // past validation but cannot be mapped therefore ends as Erro999 instead of escaping
            // Processar.
            try
            {
                _log?.Debug($"Iniciando conversao Proc CTe Simplificado em um Proc CTe 4.0 do arquivo: {contexto?.Requisicao?.IdentificadorConversao}.");

                TransformarCTeSimplificadoParaCTe(contexto);

                return contexto;
            }
            catch (Exception ex)
            {
                // The log line carries the stack trace, while the Erro999 response below carries
                // only ex.Message.
                _log?.Error($"Ocorreu um erro inesperado na transformacao do arquivo:{contexto?.Requisicao?.IdentificadorConversao}. {ex.Message} - {ex.StackTrace}");

                return RetornoBase.Erro999.CriarResposta($"Ocorreu um erro inesperado na transformacao do arquivo:{contexto?.Requisicao?.IdentificadorConversao}. {ex.Message}");
            }
        }

        /// <summary>
        /// Public, but it validates nothing: it expects DocumentoOriginalDescompactado to hold
        /// well-formed XML and throws otherwise. On success it sets DocumentoTransformado and
        /// returns the same context it was given.
        /// </summary>
        public Result<Exception, ContextoTransformacao> TransformarCTeSimplificadoParaCTe(ContextoTransformacao contexto)
        {
            // The ?. only shields this read. A null context or document still reaches
            // XDocument.Parse, which throws ArgumentNullException.
            string cteXml = contexto?.Requisicao?.DocumentoOriginalDescompactado;
            // A fresh parse of the same string; nothing from the tree built in
            // ValidarTipoDocumento is reused.
            var xDoc = XDocument.Parse(cteXml);

            // All CTe content is read from the element FindElementByName returns for CTeSimp. The
            // versao and Id attributes of its infCte are read with .Value and no ?., unlike nearly
            // every other field, so they are required. Some names change on the way: total/vTRec
            // becomes vPrest/vRec, infNFe/chNFe becomes infNFe/chave, and under imp/ICMS only the
            // ICMS00 group is copied.
            var cteSimpProc = xDoc?.FindElementByName("CTeSimp");
            // Supplies only the protCTe part of the output. The infProt and infFisco fields are
            // copied by name under a new protCTe whose versao is fixed at 4.00 rather than taken
            // from the source.
            var protCTe = xDoc?.FindElementByName("protCTe");
            // The start municipality (cMunIni, xMunIni) comes from the first det and the end
            // municipality (cMunFim, xMunFim) from the last, while UFIni and UFFim still come from
            // ide. With a single det both variables point to the same element; with none both are
            // null and the four fields come out empty and are pruned.
            var infoProcessoDetalhadoEntrega = cteSimpProc.FindElementByName("infCte").FindElementsByName("det").FirstOrDefault();
            // The det elements also feed infDoc below: each infNFe under each det becomes one
            // output infNFe, in the order FindElementsByName yields them. If there are none,
            // infDoc stays empty and is pruned.
            var infoProcessoDetalhadoRetorno = cteSimpProc.FindElementByName("infCte").FindElementsByName("det").LastOrDefault();

            // The target is built as a full template. Every optional field is created whether or
            // not the source has it, and ?.Value turns a missing source node into null content,
            // which XElement ignores, leaving an empty element for the pruning passes to remove.
            // No output element gets a namespace. infModal is copied whole rather than field by
            // field: its first node is turned to text, stripped by RemoverNamespaces and parsed
            // back, so if that parse throws, ConverterDocumento reports Erro999.
            var retorno =
            new XElement("cteProc", new XAttribute("versao", "4.00"),
                new XElement("CTe",
                    new XElement("infCte",
                        new XAttribute("versao", cteSimpProc.FindElementByName("infCte").FindAttributeByName("versao").Value),
                        new XAttribute("Id", cteSimpProc.FindElementByName("infCte").FindAttributeByName("Id").Value),
                        new XElement("ide",
                            new XElement("cUF", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("cUF")?.Value),
                            new XElement("cCT", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("cCT")?.Value),
                            new XElement("CFOP", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("CFOP")?.Value),
                            new XElement("natOp", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("natOp")?.Value),
                            new XElement("mod", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("mod")?.Value),
                            new XElement("serie", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("serie")?.Value),
                            new XElement("nCT", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("nCT")?.Value),
                            new XElement("dhEmi", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("dhEmi")?.Value),
                            new XElement("tpImp", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("tpImp")?.Value),
                            new XElement("tpEmis", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("tpEmis")?.Value),
                            new XElement("cDV", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("cDV")?.Value),
                            new XElement("tpAmb", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("tpAmb")?.Value),
                            new XElement("tpCTe", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("tpCTe")?.Value),
                            new XElement("procEmi", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("procEmi")?.Value),
                            new XElement("verProc", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("verProc")?.Value),
                            new XElement("cMunEnv", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("cMunEnv")?.Value),
                            new XElement("xMunEnv", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("xMunEnv")?.Value),
                            new XElement("UFEnv", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("UFEnv")?.Value),
                            new XElement("modal", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("modal")?.Value),
                            new XElement("tpServ", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("tpServ")?.Value),
                            new XElement("cMunIni", infoProcessoDetalhadoEntrega?.FindElementByName("cMunIni")?.Value),
                            new XElement("xMunIni", infoProcessoDetalhadoEntrega?.FindElementByName("xMunIni")?.Value),
                            new XElement("UFIni", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("UFIni")?.Value),
                            new XElement("cMunFim", infoProcessoDetalhadoRetorno?.FindElementByName("cMunFim")?.Value),
                            new XElement("xMunFim", infoProcessoDetalhadoRetorno?.FindElementByName("xMunFim")?.Value),
                            new XElement("UFFim", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("UFFim")?.Value),
                            new XElement("retira", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("retira")?.Value),
                            new XElement("xDetRetira", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("xDetRetira")?.Value),
                            new XElement("indIEToma", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("indIEToma")?.Value),
                            new XElement("toma4",
                                new XElement("toma", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("toma")?.Value),
                                new XElement("CNPJ", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("CNPJ")?.Value),
                                new XElement("IE", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("IE")?.Value),
                                new XElement("xNome", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("xNome")?.Value),
                                new XElement("fone", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("fone")?.Value),
                                new XElement("enderToma",
                                    new XElement("xLgr", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("xLgr")?.Value),
                                    new XElement("nro", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("nro")?.Value),
                                    new XElement("xCpl", cteSimpProc.FindElementByName("infCte").FindElementByName("toma").FindElementByName("enderToma")?.FindElementByName("xCpl")?.Value),
                                    new XElement("xBairro", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("xBairro")?.Value),
                                    new XElement("cMun", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("cMun")?.Value),
                                    new XElement("xMun", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("xMun")?.Value),
                                    new XElement("CEP", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("CEP")?.Value),
                                    new XElement("UF", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("UF")?.Value),
                                    new XElement("cPais", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("cPais")?.Value),
                                    new XElement("xPais", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("enderToma")?.FindElementByName("xPais")?.Value)),
                                new XElement("email", cteSimpProc.FindElementByName("infCte").FindElementByName("toma")?.FindElementByName("email")?.Value)),
                            new XElement("dhCont", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("dhCont")?.Value),
                            new XElement("xJust", cteSimpProc.FindElementByName("infCte").FindElementByName("ide").FindElementByName("xJust")?.Value)
                            ),
                        new XElement("compl",
                            new XElement("xCaracAd", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("xCaracAd")?.Value),
                            new XElement("xCaracSer", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("xCaracSer")?.Value),
                            new XElement("fluxo",
                                new XElement("xOrig", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("fluxo")?.FindElementByName("xOrig")?.Value),
                                new XElement("pass",
                                    new XElement("xPass", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("fluxo")?.FindElementByName("pass")?.FindElementByName("xPass")?.Value)),
                                new XElement("xDest", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("fluxo")?.FindElementByName("xDest")?.Value),
                                new XElement("xRota", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("fluxo")?.FindElementByName("xRota")?.Value)
                                ),
                            new XElement("xObs", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("xObs")?.Value),
                            new XElement("ObsCont",
                                CriarAtributoOpcional("xCampo", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("ObsCont")?.FindAttributeByName("xCampo")?.Value),
                                new XElement("xTexto", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("ObsCont")?.FindElementByName("xTexto")?.Value)),
                            new XElement("ObsFisco",
                                CriarAtributoOpcional("xCampo", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("ObsFisco")?.FindAttributeByName("xCampo")?.Value),
                                new XElement("xTexto", cteSimpProc.FindElementByName("infCte").FindElementByName("compl")?.FindElementByName("ObsFisco")?.FindElementByName("xTexto")?.Value))),
                        new XElement("emit",
                            new XElement("CNPJ", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("CNPJ")?.Value),
                            new XElement("IE", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("IE")?.Value),
                            new XElement("IEST", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("IEST")?.Value),
                            new XElement("xNome", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("xNome")?.Value),
                            new XElement("xFant", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("xFant")?.Value),
                            new XElement("enderEmit",
                                new XElement("xLgr", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("xLgr")?.Value),
                                new XElement("nro", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("nro")?.Value),
                                new XElement("xCpl", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("xCpl")?.Value),
                                new XElement("xBairro", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("xBairro")?.Value),
                                new XElement("cMun", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("cMun")?.Value),
                                new XElement("xMun", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("xMun")?.Value),
                                new XElement("CEP", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("CEP")?.Value),
                                new XElement("UF", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("UF")?.Value),
                                new XElement("fone", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("enderEmit")?.FindElementByName("fone")?.Value)),
                            new XElement("CRT", cteSimpProc.FindElementByName("infCte").FindElementByName("emit")?.FindElementByName("CRT")?.Value)
                            ),
                        new XElement("vPrest",
                            new XElement("vTPrest", cteSimpProc.FindElementByName("infCte").FindElementByName("total")?.FindElementByName("vTPrest")?.Value),
                            new XElement("vRec", cteSimpProc.FindElementByName("infCte").FindElementByName("total")?.FindElementByName("vTRec")?.Value),
                            new XElement("Comp",
                                new XElement("xNome", cteSimpProc.FindElementByName("infCte").FindElementByName("det")?.FindElementByName("Comp")?.FindElementByName("xNome")?.Value),
                                new XElement("vComp", cteSimpProc.FindElementByName("infCte").FindElementByName("det")?.FindElementByName("Comp")?.FindElementByName("vComp")?.Value))),
                        new XElement("imp",
                            new XElement("ICMS",
                                new XElement("ICMS00",
                                    new XElement("CST", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMS")?.FindElementByName("ICMS00")?.FindElementByName("CST")?.Value),
                                    new XElement("vBC", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMS")?.FindElementByName("ICMS00")?.FindElementByName("vBC")?.Value),
                                    new XElement("pICMS", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMS")?.FindElementByName("ICMS00")?.FindElementByName("pICMS")?.Value),
                                    new XElement("vICMS", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMS")?.FindElementByName("ICMS00")?.FindElementByName("vICMS")?.Value)
                                )
                            ),
                            new XElement("vTotTrib", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("vTotTrib")?.Value),
                            new XElement("infAdFisco", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("infAdFisco")?.Value),
                            new XElement("ICMSUFFim",
                                new XElement("vBCUFFim", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMSUFFim")?.FindElementByName("vBCUFFim")?.Value),
                                new XElement("pFCPUFFim", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMSUFFim")?.FindElementByName("pFCPUFFim")?.Value),
                                new XElement("pICMSUFFim", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMSUFFim")?.FindElementByName("pICMSUFFim")?.Value),
                                new XElement("pICMSInter", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMSUFFim")?.FindElementByName("pICMSInter")?.Value),
                                new XElement("vFCPUFFim", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMSUFFim")?.FindElementByName("vFCPUFFim")?.Value),
                                new XElement("vICMSUFFim", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMSUFFim")?.FindElementByName("vICMSUFFim")?.Value),
                                new XElement("vICMSUFIni", cteSimpProc.FindElementByName("infCte").FindElementByName("imp")?.FindElementByName("ICMSUFFim")?.FindElementByName("vICMSUFIni")?.Value)
                            )
                        ),
                        new XElement("infCTeNorm",
                            new XElement("infCarga",
                                new XElement("vCarga", cteSimpProc.FindElementByName("infCte").FindElementByName("infCarga")?.FindElementByName("vCarga")?.Value),
                                new XElement("proPred", cteSimpProc.FindElementByName("infCte").FindElementByName("infCarga")?.FindElementByName("proPred")?.Value),
                                new XElement("xOutCat", cteSimpProc.FindElementByName("infCte").FindElementByName("infCarga")?.FindElementByName("xOutCat")?.Value),
                                new XElement("infQ",
                                    new XElement("cUnid", cteSimpProc.FindElementByName("infCte").FindElementByName("infCarga")?.FindElementByName("infQ")?.FindElementByName("cUnid")?.Value),
                                    new XElement("tpMed", cteSimpProc.FindElementByName("infCte").FindElementByName("infCarga")?.FindElementByName("infQ")?.FindElementByName("tpMed")?.Value),
                                    new XElement("qCarga", cteSimpProc.FindElementByName("infCte").FindElementByName("infCarga")?.FindElementByName("infQ")?.FindElementByName("qCarga")?.Value)),
                                new XElement("vCargaAverb", cteSimpProc.FindElementByName("infCte").FindElementByName("infCarga")?.FindElementByName("vCargaAverb")?.Value)),
                            new XElement("infDoc",
                                cteSimpProc.FindElementByName("infCte").FindElementsByName("det").SelectMany(det => det.FindElementsByName("infNFe")).Select(infNFe =>
                                new XElement("infNFe",
                                    new XElement("chave", infNFe.FindElementByName("chNFe")?.Value),
                                    new XElement("PIN", infNFe.FindElementByName("PIN")?.Value),
                                    new XElement("dPrev", infNFe.FindElementByName("dPrev")?.Value),
                                    new XElement("infUnidCarga",
                                        new XElement("tpUnidCarga", infNFe.FindElementByName("infUnidCarga")?.FindElementByName("tpUnidCarga")?.Value),
                                        new XElement("idUnidCarga", infNFe.FindElementByName("infUnidCarga")?.FindElementByName("idUnidCarga")?.Value),
                                        new XElement("lacUnidCarga",
                                            new XElement("nLacre", infNFe.FindElementByName("infUnidCarga")?.FindElementByName("lacUnidCarga")?.FindElementByName("nLacre")?.Value)),
                                        new XElement("qtdRat", infNFe.FindElementByName("infUnidCarga")?.FindElementByName("qtdRat")?.Value)
                                        )
                                    ))),
                            new XElement("infModal",
                                XElement.Parse(cteSimpProc.FindElementByName("infCte").FindElementByName("infModal")?.FirstNode?.ToString()?.RemoverNamespaces()),
                                new XAttribute("versaoModal", cteSimpProc.FindElementByName("infCte").FindElementByName("infModal")?.FindAttributeByName("versaoModal")?.Value ?? "0")
                                ),
                            new XElement("cobr",
                                new XElement("fat",
                                    new XElement("nFat", cteSimpProc.FindElementByName("infCte").FindElementByName("cobr")?.FindElementByName("fat")?.FindElementByName("nFat")?.Value),
                                    new XElement("vOrig", cteSimpProc.FindElementByName("infCte").FindElementByName("cobr")?.FindElementByName("fat")?.FindElementByName("vOrig")?.Value),
                                    new XElement("vDesc", cteSimpProc.FindElementByName("infCte").FindElementByName("cobr")?.FindElementByName("fat")?.FindElementByName("vDesc")?.Value),
                                    new XElement("vLiq", cteSimpProc.FindElementByName("infCte").FindElementByName("cobr")?.FindElementByName("fat")?.FindElementByName("vLiq")?.Value)),
                                new XElement("dup",
                                    new XElement("nDup", cteSimpProc.FindElementByName("infCte").FindElementByName("cobr")?.FindElementByName("dup")?.FindElementByName("nDup")?.Value),
                                    new XElement("dVenc", cteSimpProc.FindElementByName("infCte").FindElementByName("cobr")?.FindElementByName("dup")?.FindElementByName("dVenc")?.Value),
                                    new XElement("vDup", cteSimpProc.FindElementByName("infCte").FindElementByName("cobr")?.FindElementByName("dup")?.FindElementByName("vDup")?.Value))),
                            new XElement("infCteSub",
                                new XElement("chCte", cteSimpProc.FindElementByName("infCte").FindElementByName("infCteSub")?.FindElementByName("chCte")?.Value),
                                new XElement("indAlteraToma", cteSimpProc.FindElementByName("infCte").FindElementByName("infCteSub")?.FindElementByName("indAlteraToma")?.Value))),
                        new XElement("autXML",
                            new XElement("CNPJ", cteSimpProc.FindElementByName("infCte").FindElementByName("autXML")?.FindElementByName("CNPJ")?.Value)),
                        new XElement("infRespTec",
                            new XElement("CNPJ", cteSimpProc.FindElementByName("infCte").FindElementByName("infRespTec")?.FindElementByName("CNPJ")?.Value),
                            new XElement("xContato", cteSimpProc.FindElementByName("infCte").FindElementByName("infRespTec")?.FindElementByName("xContato")?.Value),
                            new XElement("email", cteSimpProc.FindElementByName("infCte").FindElementByName("infRespTec")?.FindElementByName("email")?.Value),
                            new XElement("fone", cteSimpProc.FindElementByName("infCte").FindElementByName("infRespTec")?.FindElementByName("fone")?.Value),
                            new XElement("idCSRT", cteSimpProc.FindElementByName("infCte").FindElementByName("infRespTec")?.FindElementByName("idCSRT")?.Value),
                            new XElement("hashCSRT", cteSimpProc.FindElementByName("infCte").FindElementByName("infRespTec")?.FindElementByName("hashCSRT")?.Value)),
                        new XElement("infSolicNFF",
                            new XElement("xSolic", cteSimpProc.FindElementByName("infCte").FindElementByName("infSolicNFF")?.FindElementByName("xSolic")?.Value)),
                        new XElement("infPAA",
                            new XElement("CNPJPAA", cteSimpProc.FindElementByName("infCte").FindElementByName("infPAA")?.FindElementByName("CNPJPAA")?.Value),
                            new XElement("PAASignature",
                                new XElement("SignatureValue", cteSimpProc.FindElementByName("infCte").FindElementByName("infPAA")?.FindElementByName("PAASignature")?.FindElementByName("SignatureValue")?.Value),
                                new XElement("RSAKeyValue",
                                    new XElement("Modulus", cteSimpProc.FindElementByName("infCte").FindElementByName("infPAA")?.FindElementByName("PAASignature")?.FindElementByName("RSAKeyValue")?.FindElementByName("Modulus")?.Value),
                                    new XElement("Exponent", cteSimpProc.FindElementByName("infCte").FindElementByName("infPAA")?.FindElementByName("PAASignature")?.FindElementByName("RSAKeyValue")?.FindElementByName("Exponent")?.Value))))
                    ),
                    new XElement("infCTeSupl",
                        new XElement("qrCodCTe", cteSimpProc.FindElementByName("infCTeSupl")?.FindElementByName("qrCodCTe")?.Value)
                    )
                ),
            new XElement("protCTe", new XAttribute("versao", "4.00"),
                new XElement("infProt",
                    new XElement("tpAmb", protCTe.FindElementByName("infProt")?.FindElementByName("tpAmb")?.Value),
                    new XElement("verAplic", protCTe.FindElementByName("infProt")?.FindElementByName("verAplic")?.Value),
                    new XElement("chCTe", protCTe.FindElementByName("infProt")?.FindElementByName("chCTe")?.Value),
                    new XElement("dhRecbto", protCTe.FindElementByName("infProt")?.FindElementByName("dhRecbto")?.Value),
                    new XElement("nProt", protCTe.FindElementByName("infProt")?.FindElementByName("nProt")?.Value),
                    new XElement("digVal", protCTe.FindElementByName("infProt")?.FindElementByName("digVal")?.Value),
                    new XElement("cStat", protCTe.FindElementByName("infProt")?.FindElementByName("cStat")?.Value),
                    new XElement("xMotivo", protCTe.FindElementByName("infProt")?.FindElementByName("xMotivo")?.Value)
                    ),
                new XElement("infFisco",
                    new XElement("cMsg", protCTe.FindElementByName("infFisco")?.FindElementByName("cMsg")?.Value),
                    new XElement("xMsg", protCTe.FindElementByName("infFisco")?.FindElementByName("xMsg")?.Value)
                )
                )
            );

            // Runs only once the tree is complete, so each element is judged by its final content.
            // Example: if the source compl has no fluxo, then xOrig, xPass, xDest and xRota are
            // created empty and removed first, after which pass and then fluxo have no children
            // left and are removed as well.
            RemoverElementosVazios(retorno);
            // Applies the same removal test a second time, to the tree the first pass has already
            // pruned.
            RemoverElementosPaiSemFilhos(retorno);
            // This string is what Processar later returns in
            // RespostaTransformacao.DocumentoTransformado.
            contexto.DocumentoTransformado = new XDocument(new XDeclaration("1.0", "UTF-8", "yes"), retorno).ToString();

            return contexto;
        }

        /// <summary>
        /// Walks the tree depth-first and bottom-up. Children are handled before the test on their
        /// parent, so removals cascade upward within a single pass. The element passed in is never
        /// removed itself, only its descendants.
        /// </summary>
        private void RemoverElementosVazios(XElement elemento)
        {
            // ToList takes a snapshot because child.Remove() below changes the collection that
            // Elements() is walking.
            foreach (var child in elemento.Elements().ToList())
            {
                // Recursing first means that by the time the test runs, child has already lost any
                // empty descendants.
                RemoverElementosVazios(child);

                // An element that has any attribute is kept even when it is empty. Because of
                // this, infModal always survives: it always gets an attribute, with "0" as the
                // fallback.
                if (string.IsNullOrEmpty(child.Value) && !child.HasElements && !child.HasAttributes)
                {
                    // Reached only when child has no text at all. Text made only of spaces counts
                    // as content for IsNullOrEmpty and keeps the element.
                    child.Remove();
                }
            }
        }

        /// <summary>
        /// Returns null when the source has no such attribute, and XElement skips null content, so
        /// ObsCont and ObsFisco then get no xCampo attribute instead of an empty one. An attribute
        /// that is present but empty is still copied, and it then keeps its element from being
        /// pruned.
        /// </summary>
        private static XAttribute CriarAtributoOpcional(string nome, string valor)
        {
            return valor == null ? null : new XAttribute(nome, valor);
        }

        /// <summary>
        /// Uses the same post-order walk and the same removal test as RemoverElementosVazios: no
        /// child elements, no text and no attributes.
        /// </summary>
        private void RemoverElementosPaiSemFilhos(XElement elemento)
        {
            // Snapshot for the same reason as in RemoverElementosVazios: removing elements during
            // the walk changes the collection.
            foreach (var child in elemento.Elements().ToList())
            {
                RemoverElementosPaiSemFilhos(child);

                // child.Value joins the text of all descendants, but because HasElements is false
                // the test only ever removes leaf elements with no text.
                if (!child.HasElements && string.IsNullOrEmpty(child.Value) && !child.HasAttributes)
                {
                    child.Remove();
                }
            }
        }
    }
}
