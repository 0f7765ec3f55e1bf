/*
 * Sends NF-e documents, their events and related XML to two remote APIs resolved from the
 * dependency container, and returns the API's response. Each public method follows the same path:
 * it builds or picks the XML, compresses it to a Base64 string through HelperPowerBI, resolves the
 * API interface, sends one request, logs the outcome and returns the response. Emission and
 * reception documents go to the internalization API. The CFF variants go to the import API, tagged
 * with a TipoDocumentoEnum value and a file name. The only shared state is the service provider
 * and logger set in the constructor, and no method changes either, so calls do not depend on each
 * other's order.
 */
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.ImportarNFe;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeEmissao;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Envios.NFeRecepcao;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Internalizar;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.InternalizarImportacaoNFeEnvio;
using TORRELIO.PowerBI.NFe.Sdk.Api.Features.Respostas;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.PowerBIReport.Domain.NFe;
using JalvaTec.eForms.PowerBIReport.Helper;
using JalvaTec.eForms.PowerBIReport.Log;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JalvaTec.eForms.PowerBIReport.Processor.NFe
{
    /// <summary>
    /// Stateless between calls: every method takes all its input from its argument, and a failed
    /// send shows up to the caller as a null response rather than an exception.
    /// </summary>
    public class NFeProcessor
    {
        /// <summary>
        /// Held as the concrete ServiceProvider and queried on every call, so each request resolves
        /// the API implementation registered at that moment.
        /// </summary>
        private ServiceProvider _serviceProvider;
        /// <summary>
        /// Logger obtained once in the constructor and used for the Debug progress messages and the
        /// Error message of every method.
        /// </summary>
        private log4net.ILog _log;

        public NFeProcessor(ServiceProvider serviceProvider)
        {
            // The logger is looked up by the PowerBIReportService name from the PowerBILog
            // singleton, so all messages from this class share that logger.
            _log = PowerBILog.Instance.GetLogger(PowerBILog.PowerBIReportService);
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Emission flow: the stored document and the return XML are joined into a procNFe,
        /// compressed, and sent with the document key, emission date and client credentials.
        /// </summary>
        public async Task<RespostaPowerBISdk> ProcessarNFeEmissao(NFeEmissionPowerBI nfe)
        {
            _log.Debug($"NFe Emissão - Iniciando montagem do ProcNFe do documento {nfe.DocumentKey}");
            // This step and the compression are outside the try block, so an exception from
            // HelperPowerBI reaches the caller instead of becoming a null response.
            var procNFe = HelperPowerBI.MontarProcNFe(nfe.DocumentLegacy, nfe.RetXml);

            _log.Debug($"NFe Emissão - Iniciando compactação do documento {nfe.DocumentKey}");
            var documentoCompactado = HelperPowerBI.CompactarParaBase64String(procNFe);

            // Stays null when anything inside the try throws, and that null is what the caller
            // receives.
            RespostaPowerBISdk respostaSdk = null;
            try
            {
                // GetService returns null when the interface is not registered; the call on the
                // next line then throws inside the try, so the method logs an error and returns
                // null.
                var interfaceDeInternalizacao = _serviceProvider.GetService<IInternalizarNFePowerBIApi>();
                _log.Debug($"NFe Emissão - Enviando documento {nfe.DocumentKey} para a API Power BI");

                respostaSdk = await interfaceDeInternalizacao.InternalizarNFeEmissaoEnvio(new InternalizarNFeEmissaoEnvio
                {
                    ClientId = nfe.ClientId,
                    ClientSecret = nfe.ClientSecret,
                    ChaveDocumento = nfe.DocumentKey,
                    Documento = documentoCompactado,
                    DataEmissao = nfe.EmissionDate
                });

                // Sucesso and Erro are only logged here. The response is returned unchanged
                // whether it reports success or failure.
                if (respostaSdk.Sucesso)
                    _log.Debug($"NFe Emissão - Retorno da API Power BI para o documento: {nfe.DocumentKey}: Sucesso");
                else
                    _log.Debug($"NFe Emissão - Retorno da API Power BI para o documento {nfe.DocumentKey}: Erro. Detalhes: {respostaSdk.Erro}");
            }
            catch (Exception ex)
            {
                // The exception object is passed to the logger as its exception argument, and the
                // method then continues and returns the still-null response.
                this._log.Error($"NFe Emissão - Ocorreu um erro durante o envio do documento {nfe.DocumentKey} para a API Power BI. Detalhes: {0}", ex);
            }

            return respostaSdk;
        }

        /// <summary>
        /// Event emission flow: one of two XML builders is chosen by the event type, and the event
        /// type is also sent as an integer.
        /// </summary>
        public async Task<RespostaPowerBISdk> ProcessarNFeEmissaoEvento(NFeEmissionPowerBI nfe)
        {
            // An exact, case-sensitive comparison with no trimming: only the string "990999" takes
            // the ProcInutNFe path, and any other value, including null, builds a ProcEventoNFe.
            bool isInut = nfe.EventType == "990999";

            // Both branches below overwrite this value, so the empty string is never sent.
            string documentoCompactado = "";
            if (isInut)
            {
                _log.Debug($"NFe Emissão Evento - Iniciando montagem do ProcInutNFe do documento {nfe.DocumentKey}");
                var procInutNFe = HelperPowerBI.MontarProcInutNFe(nfe.DocumentLegacy, nfe.RetXml);

                _log.Debug($"NFe Emissão Evento - Iniciando compactação do documento {nfe.DocumentKey}");
                documentoCompactado = HelperPowerBI.CompactarParaBase64String(procInutNFe);
            }
            else
            {
                _log.Debug($"NFe Emissão Evento - Iniciando montagem do ProcEventoNFe do documento {nfe.DocumentKey}");
                var procEventoNFe = HelperPowerBI.MontarProcEventoNFe(nfe.DocumentLegacy, nfe.RetXml);

                _log.Debug($"NFe Emissão Evento - Iniciando compactação do documento {nfe.DocumentKey}");
                documentoCompactado = HelperPowerBI.CompactarParaBase64String(procEventoNFe);
            }

            RespostaPowerBISdk respostaSdk = null;
            try
            {
                var interfaceDeInternalizacao = _serviceProvider.GetService<IInternalizarNFePowerBIApi>();
                _log.Debug($"NFe Emissão Evento - Enviando documento {nfe.DocumentKey} para a API Power BI");

                // TpEvento is converted inside the try. A non-numeric EventType raises a
                // FormatException that is caught, so the method returns null, while a null
                // EventType converts to 0 and is sent.
                respostaSdk = await interfaceDeInternalizacao.InternalizarNFeEmissaoEvento(new InternalizarNFeEmissaoEvento
                {
                    ClientId = nfe.ClientId,
                    ClientSecret = nfe.ClientSecret,
                    ChaveDocumento = nfe.DocumentKey,
                    Documento = documentoCompactado,
                    DataEmissao = nfe.EmissionDate,
                    TpEvento = Convert.ToInt32(nfe.EventType)
                });

                if (respostaSdk.Sucesso)
                    _log.Debug($"NFe Emissão Evento - Retorno da API Power BI para o documento: {nfe.DocumentKey}: Sucesso");
                else
                    _log.Debug($"NFe Emissão Evento - Retorno da API Power BI para o documento {nfe.DocumentKey}: Erro. Detalhes: {respostaSdk.Erro}");
            }
            catch (Exception ex)
            {
                this._log.Error($"NFe Emissão Evento - Ocorreu um erro durante o envio do documento {nfe.DocumentKey} para a API Power BI. Detalhes: {0}", ex);
            }

            return respostaSdk;
        }

        /// <summary>
        /// Reception flow: the received procNFe is already complete and is compressed as is.
        /// Alongside it go the actor CNPJs read from it, the entry date and the origin.
        /// </summary>
        public async Task<RespostaPowerBISdk> ProcessarNFeRecepcao(NFeReceptionPowerBI nfe)
        {
            _log.Debug($"NFe Recepção - Iniciando extração de atores do documento {nfe.DocumentKey}");
            // The actors are read from the same ProcNFe that is compressed below, and any
            // exception here is outside the try and reaches the caller.
            List<string> CNPJAtores = HelperPowerBI.ExtrairAtoresNFe(nfe.ProcNFe);

            _log.Debug($"NFe Recepção - Iniciando compactação do documento {nfe.DocumentKey}");
            var documentoCompactado = HelperPowerBI.CompactarParaBase64String(nfe.ProcNFe);

            RespostaPowerBISdk respostaSdk = null;
            try
            {
                var interfaceDeInternalizacao = _serviceProvider.GetService<IInternalizarNFePowerBIApi>();
                _log.Debug($"NFe Recepção - Enviando documento {nfe.DocumentKey} para a API Power BI");

                // Origem is sent as the integer returned by Origin.GetHashCode(), and DataEntrada
                // carries the entry date, which is absent from the emission requests.
                respostaSdk = await interfaceDeInternalizacao.InternalizarNFeRecepcaoEnvio(new InternalizarNFeRecepcaoEnvio
                {
                    ClientId = nfe.ClientId,
                    ClientSecret = nfe.ClientSecret,
                    ChaveDocumento = nfe.DocumentKey,
                    Documento = documentoCompactado,
                    DataEmissao = nfe.EmissionDate,
                    DataEntrada = nfe.EntryDate,
                    Origem = nfe.Origin.GetHashCode(),
                    CNPJAtores = CNPJAtores
                });

                if (respostaSdk.Sucesso)
                    _log.Debug($"NFe Recepção - Retorno da API Power BI para o documento: {nfe.DocumentKey}: Sucesso");
                else
                    _log.Debug($"NFe Recepção - Retorno da API Power BI para o documento {nfe.DocumentKey}: Erro. Detalhes: {respostaSdk.Erro}");
            }
            catch (Exception ex)
            {
                this._log.Error($"NFe Recepção - Ocorreu um erro durante o envio do documento {nfe.DocumentKey} para a API Power BI. Detalhes: {0}", ex);
            }

            return respostaSdk;
        }

        /// <summary>
        /// Reception event flow: the actors come from the NF-e, but the document sent is the event
        /// XML, so both ProcNFe and ProcEventoNFe must be filled.
        /// </summary>
        public async Task<RespostaPowerBISdk> ProcessarNFeRecepcaoEvento(NFeReceptionPowerBI nfe)
        {
            _log.Debug($"NFe Recepção Evento - Iniciando extração de atores do documento {nfe.DocumentKey}");
            // ExtrairAtoresNFe is called on ProcNFe with no emptiness check, unlike the CFF
            // reception event method, which skips extraction when its NF-e XML is empty.
            List<string> CNPJAtores = HelperPowerBI.ExtrairAtoresNFe(nfe.ProcNFe);

            _log.Debug($"NFe Recepção Evento - Iniciando compactação do documento {nfe.DocumentKey}");
            // Only the event XML is compressed and sent. ProcNFe is used solely for the CNPJ list.
            var documentoCompactado = HelperPowerBI.CompactarParaBase64String(nfe.ProcEventoNFe);

            RespostaPowerBISdk respostaSdk = null;
            try
            {
                var interfaceDeInternalizacao = _serviceProvider.GetService<IInternalizarNFePowerBIApi>();
                _log.Debug($"NFe Recepção Evento - Enviando documento {nfe.DocumentKey} para a API Power BI");

                respostaSdk = await interfaceDeInternalizacao.InternalizarNFeRecepcaoEvento(new InternalizarNFeRecepcaoEvento
                {
                    ClientId = nfe.ClientId,
                    ClientSecret = nfe.ClientSecret,
                    ChaveDocumento = nfe.DocumentKey,
                    Documento = documentoCompactado,
                    DataEmissao = nfe.EmissionDate,
                    DataEntrada = nfe.EntryDate,
                    TpEvento = Convert.ToInt32(nfe.EventType),
                    Origem = nfe.Origin.GetHashCode(),
                    CNPJAtores = CNPJAtores
                });

                if (respostaSdk.Sucesso)
                    _log.Debug($"NFe Recepção Evento - Retorno da API Power BI para o documento: {nfe.DocumentKey}: Sucesso");
                else
                    _log.Debug($"NFe Recepção Evento - Retorno da API Power BI para o documento {nfe.DocumentKey}: Erro. Detalhes: {respostaSdk.Erro}");
            }
            catch (Exception ex)
            {
                this._log.Error($"NFe Recepção Evento - Ocorreu um erro durante o envio do documento {nfe.DocumentKey} para a API Power BI. Detalhes: {0}", ex);
            }

            return respostaSdk;
        }

        /// <summary>
        /// CFF emission: a procNFe is built from DocXml and RetXml and sent to the import API
        /// tagged as NFeEmissao, with no actor list.
        /// </summary>
        public async Task<RespostaPowerBISdk> ProcessarNFeEmissaoCFF(NFeEmissionCFF nfe)
        {
            _log.Debug($"NFe Emissão CFF - Iniciando montagem do ProcNFe do documento {nfe.DocKey}");
            var procNFe = HelperPowerBI.MontarProcNFe(nfe.DocXml, nfe.RetXml);

            _log.Debug($"NFe Emissão CFF - Iniciando compactação do documento {nfe.DocKey}");
            var documentoCompactado = HelperPowerBI.CompactarParaBase64String(procNFe);

            RespostaPowerBISdk respostaSdk = null;
            try
            {
                // This path uses the import interface rather than the internalization interface,
                // and the same null-on-unregistered behaviour applies.
                var interfaceDeInternalizacaoImportacao = _serviceProvider.GetService<IInternalizarImportacaoNFePowerBIApi>();
                _log.Debug($"NFe Emissão CFF - Enviando documento {nfe.DocKey} para a Importação");

                // NomeArquivo appends "_procNFe.xml" to the key, so a key K gives "K_procNFe.xml".
                // CnpjAtores is explicitly null for emissions.
                respostaSdk = await interfaceDeInternalizacaoImportacao.ImportarNFeEnvio(new ImportarNFeEnvio
                {
                    CnpjAtores = null,
                    ClientId = nfe.ClientId,
                    ClientSecret = nfe.ClientSecret,
                    TipoDeFilial = TipoDocumentoEnum.NFeEmissao,
                    ChaveDocumento = nfe.DocKey,
                    Documento = documentoCompactado,
                    NomeArquivo = $"{nfe.DocKey}_procNFe.xml"
                });

                if (respostaSdk.Sucesso)
                    _log.Debug($"NFe Emissão CFF - Retorno da API Importação para o documento: {nfe.DocKey}: Sucesso");
                else
                    _log.Debug($"NFe Emissão CFF - Retorno da API Importação para o documento {nfe.DocKey}: Erro. Detalhes: {respostaSdk.Erro}");
            }
            catch (Exception ex)
            {
                this._log.Error($"NFe Emissão CFF - Ocorreu um erro durante o envio do documento {nfe.DocKey} para a API Importação. Detalhes: {0}", ex);
            }

            return respostaSdk;
        }

        /// <summary>
        /// CFF emission event: every event type is built as a ProcEventoNFe. This method has no
        /// ProcInutNFe branch and does not send an event type.
        /// </summary>
        public async Task<RespostaPowerBISdk> ProcessarNFeEmissaoEventoCFF(NFeEmissionCFF nfe)
        {
            string documentoCompactado = "";

            _log.Debug($"NFe Emissão Evento CFF - Iniciando montagem do ProcEventoNFe do documento {nfe.DocKey}");
            // MontarProcEventoNFe receives DocXml and RetXml, the same pair that the emission CFF
            // method passes to MontarProcNFe.
            var procEventoNFe = HelperPowerBI.MontarProcEventoNFe(nfe.DocXml, nfe.RetXml);

            _log.Debug($"NFe Emissão Evento CFF - Iniciando compactação do documento {nfe.DocKey}");
            documentoCompactado = HelperPowerBI.CompactarParaBase64String(procEventoNFe);

            RespostaPowerBISdk respostaSdk = null;
            try
            {
                var interfaceDeInternalizacaoImportacao = _serviceProvider.GetService<IInternalizarImportacaoNFePowerBIApi>();
                _log.Debug($"NFe Emissão Evento CFF - Enviando documento {nfe.DocKey} para a API Importação");

                // The request is tagged NFeEmissaoEventos, and the file name is the key followed
                // directly by "procEventoNFe.xml", so a key K gives "KprocEventoNFe.xml".
                respostaSdk = await interfaceDeInternalizacaoImportacao.ImportarNFeEnvio(new ImportarNFeEnvio
                {
                    CnpjAtores = null,
                    ClientId = nfe.ClientId,
                    ClientSecret = nfe.ClientSecret,
                    TipoDeFilial = TipoDocumentoEnum.NFeEmissaoEventos,
                    ChaveDocumento = nfe.DocKey,
                    Documento = documentoCompactado,
                    NomeArquivo = $"{nfe.DocKey}procEventoNFe.xml"
                });

                if (respostaSdk.Sucesso)
                    _log.Debug($"NFe Emissão Evento CFF - Retorno da API Importação para o documento: {nfe.DocKey}: Sucesso");
                else
                    _log.Debug($"NFe Emissão Evento CFF - Retorno da API Importação para o documento {nfe.DocKey}: Erro. Detalhes: {respostaSdk.Erro}");
            }
            catch (Exception ex)
            {
                this._log.Error($"NFe Emissão Evento CFF - Ocorreu um erro durante o envio do documento {nfe.DocKey} para a API Importação. Detalhes: {0}", ex);
            }

            return respostaSdk;
        }

        /// <summary>
        /// CFF reception: DocXml is already a complete document. It serves both as the source of
        /// the actor CNPJs and as the compressed payload, tagged NFeEntrada.
        /// </summary>
        public async Task<RespostaPowerBISdk> ProcessarNFeRecepcaoCFF(NFeReceptionCFF nfe)
        {
            _log.Debug($"NFe Recepção CFF - Iniciando extração de atores do documento {nfe.DocKey}");
            // DocXml is not checked here, so an empty or invalid document fails before the try and
            // the exception reaches the caller.
            List<string> CNPJAtores = HelperPowerBI.ExtrairAtoresNFe(nfe.DocXml);

            _log.Debug($"NFe Recepção CFF - Iniciando compactação do documento {nfe.DocKey}");
            var documentoCompactado = HelperPowerBI.CompactarParaBase64String(nfe.DocXml);

            RespostaPowerBISdk respostaSdk = null;
            try
            {
                var interfaceDeInternalizacaoImportacao = _serviceProvider.GetService<IInternalizarImportacaoNFePowerBIApi>();
                _log.Debug($"NFe Recepção CFF - Enviando documento {nfe.DocKey} para API Importação");

                // Unlike the CFF emission requests, this request carries the extracted CNPJ list
                // in CnpjAtores.
                respostaSdk = await interfaceDeInternalizacaoImportacao.ImportarNFeEnvio(new ImportarNFeEnvio
                {
                    CnpjAtores = CNPJAtores,
                    ClientId = nfe.ClientId,
                    ClientSecret = nfe.ClientSecret,
                    TipoDeFilial = TipoDocumentoEnum.NFeEntrada,
                    ChaveDocumento = nfe.DocKey,
                    Documento = documentoCompactado,
                    NomeArquivo = $"{nfe.DocKey}_procNFe.xml"
                });

                if (respostaSdk.Sucesso)
                    _log.Debug($"NFe Recepção CFF - Retorno da API Importação para o documento: {nfe.DocKey}: Sucesso");
                else
                    _log.Debug($"NFe Recepção CFF - Retorno da API Importação para o documento {nfe.DocKey}: Erro. Detalhes: {respostaSdk.Erro}");
            }
            catch (Exception ex)
            {
                this._log.Error($"NFe Recepção CFF - Ocorreu um erro durante o envio do documento {nfe.DocKey} para a API Importação. Detalhes: {0}", ex);
            }

            return respostaSdk;
        }

        /// <summary>
        /// CFF reception event: the optional NF-e XML supplies the actors, while EventXml is the
        /// document sent, tagged NFeEntradaEventos.
        /// </summary>
        public async Task<RespostaPowerBISdk> ProcessarNFeRecepcaoEventoCFF(NFeReceptionCFF nfe)
        {
            // Starts as an empty list, not null, so an event without NF-e XML is sent with an
            // empty actor list.
            List<string> CNPJAtores = new List<string>();

            // Extraction runs only when DocXml has content, so a missing or empty NF-e XML does
            // not stop the event from being sent.
            if (!string.IsNullOrEmpty(nfe.DocXml))
            {
                _log.Debug($"NFe Recepção Evento CFF - Iniciando extração de atores do documento {nfe.DocKey}");
                CNPJAtores = HelperPowerBI.ExtrairAtoresNFe(nfe.DocXml);
            }

            _log.Debug($"NFe Recepção Evento CFF - Iniciando compactação do documento {nfe.DocKey}");
            // EventXml is compressed without a check, so it must be present even when DocXml is
            // empty.
            var documentoCompactado = HelperPowerBI.CompactarParaBase64String(nfe.EventXml);

            RespostaPowerBISdk respostaSdk = null;
            try
            {
                var interfaceDeInternalizacaoImportacao = _serviceProvider.GetService<IInternalizarImportacaoNFePowerBIApi>();
                _log.Debug($"NFe Recepção Evento CFF - Enviando documento {nfe.DocKey} para a API Importação");

                respostaSdk = await interfaceDeInternalizacaoImportacao.ImportarNFeEnvio(new ImportarNFeEnvio
                {
                    CnpjAtores = CNPJAtores,
                    ClientId = nfe.ClientId,
                    ClientSecret = nfe.ClientSecret,
                    TipoDeFilial = TipoDocumentoEnum.NFeEntradaEventos,
                    ChaveDocumento = nfe.DocKey,
                    Documento = documentoCompactado,
                    NomeArquivo = $"{nfe.DocKey}procEventoNFe.xml"
                });

                if (respostaSdk.Sucesso)
                    _log.Debug($"NFe Recepção Evento CFF - Retorno da API Importação para o documento: {nfe.DocKey}: Sucesso");
                else
                    _log.Debug($"NFe Recepção Evento CFF - Retorno da API Importação para o documento {nfe.DocKey}: Erro. Detalhes: {respostaSdk.Erro}");
            }
            catch (Exception ex)
            {
                // This error message names the Power BI API, although the request on this path
                // goes to the import interface.
                this._log.Error($"NFe Recepção Evento CFF - Ocorreu um erro durante o envio do documento {nfe.DocKey} para a API Power BI. Detalhes: {0}", ex);
            }

            return respostaSdk;
        }
    }
}
