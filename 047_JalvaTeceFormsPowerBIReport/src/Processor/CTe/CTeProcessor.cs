/*
 * Turns CTe records into compressed payloads and sends them to the Power BI API through an SDK
 * interface resolved from the service provider. Emission and reception each have a document method
 * and an event method, and PowerBICTeManager picks one by DocumentType. Each method builds or
 * reads the XML, compresses it to a Base64 string, resolves IInternalizarCTePowerBIApi, awaits the
 * matching Internalizar call and returns the SDK response. Errors while building or compressing
 * escape as a faulted task, while errors during resolution or sending are logged and give a null
 * response.
 */
using log4net;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeEmissao;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Envios.CTeRecepcao;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Internalizar;
using TORRELIO.PowerBI.CTe.Sdk.Api.Features.Respostas;
using JalvaTec.eForms.PowerBIReport.Log;
using JalvaTec.eForms.PowerBIReport.Domain.CTe;
using JalvaTec.eForms.PowerBIReport.Helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;

namespace JalvaTec.eForms.PowerBIReport.Processor.CTe
{

    // Classe com os métodos de processamento dos documentos do tipo CTe
    public class CTeProcessor
    {
        // atributo para controlar as mensagens de log
        private ILog _log;

        // atributo para armazenar o serviceProvider
        private ServiceProvider _serviceProvider;
        // Construtor da classe
        public CTeProcessor(ServiceProvider serviceProvider)
        {
            // The logger comes from the shared PowerBILog instance rather than from the
            // constructor, so every method here writes to the PowerBIReportService logger.
            _log = PowerBILog.Instance.GetLogger(PowerBILog.PowerBIReportService);
            // The provider is kept so the SDK interface can be resolved on each call rather than
            // once in the constructor.
            _serviceProvider = serviceProvider;
        }

        // método para processar documentos do tipo CTe de emissão
        public async Task<RespostaPowerBISdk> ProcessarCTeEmissao(CTeEmissionPowerBI cte)
        {
            _log.Debug($"CTe Emissão - Iniciando montagem do ProcCTe do documento {cte.DocumentKey}");
            // The XML is built from the legacy document plus the return XML; this call sits
            // outside the try, so an exception here faults the returned task instead of being
            // logged.
            string procCTe = HelperPowerBI.MontarProcCTe(cte.DocumentLegacy, cte.RetXml); // montando o proc cte

            _log.Debug($"CTe Emissão - Iniciando compactação do documento {cte.DocumentKey}");
            // The XML is compressed and encoded as text because the request's Documento field is a
            // string.
            string documentoCompactado = HelperPowerBI.CompactarParaBase64String(procCTe);

            // Starts as null and stays null if anything in the try throws, so a null return means
            // the send never produced a response.
            RespostaPowerBISdk resposta = null;
            // Only service resolution, the API call and the result logging are guarded; an
            // unregistered service makes GetService return null, and the call that follows throws
            // and is caught here.
            try
            {
                // buscamos a interface do sdk para enviar o documento
                var interfaceDeInternalizacao = _serviceProvider.GetService<IInternalizarCTePowerBIApi>();
                // The key logged here is the same one sent as ChaveDocumento, so log lines can be
                // matched to API requests.
                _log.Debug($"CTe Emissão - Enviando documento {cte.DocumentKey} para a API Power BI");

                // fazemos o envio da mensagem
                resposta = await interfaceDeInternalizacao.InternalizarCTeEmissaoEnvio(new InternalizarCTeEmissaoEnvio()
                {
                    ClientId = cte.ClientId,
                    ClientSecret = cte.ClientSecret,
                    ChaveDocumento = cte.DocumentKey,
                    Documento = documentoCompactado,
                    DataEmissao = cte.EmissionDate
                });

                // verificamos o retorno de sucesso
                if (resposta.Sucesso)
                    _log.Debug($"CTe Emissão - Retorno da API Power BI para o documento: {cte.DocumentKey}: Sucesso");
                else
                    _log.Debug($"CTe Emissão - Retorno da API Power BI para o documento {cte.DocumentKey}: Erro. Detalhes: {resposta.Erro}");
            }
            catch (Exception e)
            {
                // The message goes into the text, and the exception object is passed as well so
                // log4net can record the stack trace.
                _log.Error(string.Format("CTe Emissão - Ocorreu um erro durante o envio do documento {0} para a API Power BI. Detalhes: {1}", cte.DocumentKey, e.Message), e);
            }

            // Returns the API response whether it succeeded or not; the caller reads Sucesso to
            // decide if the record can be deleted.
            return resposta;
        }

        // método para processar documentos do tipo CTe de emissão evento
        public async Task<RespostaPowerBISdk> ProcessarCTeEmissaoEvento(CTeEmissionPowerBI cte)
        {
            _log.Debug($"CTe Emissão Evento - Iniciando montagem do ProcEventoCTe do documento {cte.DocumentKey}");
            // Event records use the event assembly helper on the same DocumentLegacy and RetXml
            // fields that the document method uses.
            string procEventoCTe = HelperPowerBI.MontarProcEventoCTe(cte.DocumentLegacy, cte.RetXml); // montando o proc evento cte

            _log.Debug($"CTe Emissão Evento - Iniciando compactação do documento {cte.DocumentKey}");
            // Same compression step as the document path; a failure here is not caught.
            string documentoCompactado = HelperPowerBI.CompactarParaBase64String(procEventoCTe);

            // Null unless the API call completes.
            RespostaPowerBISdk resposta = null;
            // The event type conversion also runs inside this try, so a value that Convert.ToInt32
            // rejects is logged and gives a null result.
            try
            {
                // buscamos a interface do sdk para enviar o documento
                var interfaceDeInternalizacao = _serviceProvider.GetService<IInternalizarCTePowerBIApi>();
                // Logged just before the event is sent.
                _log.Debug($"CTe Emissão Evento - Enviando documento {cte.DocumentKey} para a API Power BI");

                // fazemos o envio da mensagem
                resposta = await interfaceDeInternalizacao.InternalizarCTeEmissaoEvento(new InternalizarCTeEmissaoEvento()
                {
                    ClientId = cte.ClientId,
                    ClientSecret = cte.ClientSecret,
                    ChaveDocumento = cte.DocumentKey,
                    Documento = documentoCompactado,
                    DataEmissao = cte.EmissionDate,
                    TpEvento = Convert.ToInt32(cte.EventType)
                });

                // verificamos o retorno de sucesso
                if (resposta.Sucesso)
                    _log.Debug($"CTe Emissão Evento - Retorno da API Power BI para o documento: {cte.DocumentKey}: Sucesso");
                else
                    _log.Debug($"CTe Emissão Evento - Retorno da API Power BI para o documento {cte.DocumentKey}: Erro. Detalhes: {resposta.Erro}");
            }
            catch (Exception e)
            {
                // Same error handling as the emission document path.
                _log.Error(string.Format("CTe Emissão Evento - Ocorreu um erro durante o envio do documento {0} para a API Power BI. Detalhes: {1}", cte.DocumentKey, e.Message), e);
            }

            // Null after a caught exception, otherwise the SDK response.
            return resposta;
        }

        // método para processar documentos do tipo CTe de recepção
        public async Task<RespostaPowerBISdk> ProcessarCTeRecepcao(CTeReceptionPowerBI cte)
        {
            _log.Debug($"CTe Recepção - Iniciando extração de atores do documento {cte.DocumentKey}");
            // Reception records already hold the full ProcCTe, so no assembly is needed; the actor
            // CNPJs are pulled from it and sent with the request.
            List<string> CNPJAtores = HelperPowerBI.ExtrairAtoresCTe(cte.ProcCTe);

            _log.Debug($"CTe Recepção - Iniciando compactação do documento {cte.DocumentKey}");
            // The stored ProcCTe is compressed directly.
            string documentoCompactado = HelperPowerBI.CompactarParaBase64String(cte.ProcCTe);

            // Null unless the API call completes.
            RespostaPowerBISdk resposta = null;
            // Origin is sent as its GetHashCode value, computed inside this try.
            try
            {
                // buscamos a interface do sdk para enviar o documento
                var interfaceDeInternalizacao = _serviceProvider.GetService<IInternalizarCTePowerBIApi>();
                // Logged just before the reception document is sent.
                _log.Debug($"CTe Recepção - Enviando documento {cte.DocumentKey} para a API Power BI");

                // fazemos o envio da mensagem
                resposta = await interfaceDeInternalizacao.InternalizarCTeRecepcaoEnvio(new InternalizarCTeRecepcaoEnvio()
                {
                    ClientId = cte.ClientId,
                    ClientSecret = cte.ClientSecret,
                    ChaveDocumento = cte.DocumentKey,
                    Documento = documentoCompactado,
                    DataEmissao = cte.EmissionDate,
                    DataEntrada = cte.EntryDate,
                    Origem = cte.Origin.GetHashCode(),
                    CNPJAtores = CNPJAtores
                });

                // verificamos o retorno de sucesso
                if (resposta.Sucesso)
                    _log.Debug($"CTe Recepção - Retorno da API Power BI para o documento: {cte.DocumentKey}: Sucesso");
                else
                    _log.Debug($"CTe Recepção - Retorno da API Power BI para o documento {cte.DocumentKey}: Erro. Detalhes: {resposta.Erro}");
            }
            catch (Exception e)
            {
                // Same error handling as the other paths.
                _log.Error(string.Format("CTe Recepção - Ocorreu um erro durante o envio do documento {0} para a API Power BI. Detalhes: {1}", cte.DocumentKey, e.Message), e);
            }

            // Null after a caught exception.
            return resposta;
        }

        // método para processar documentos do tipo CTe de recepção evento
        public async Task<RespostaPowerBISdk> ProcessarCTeRecepcaoEvento(CTeReceptionPowerBI cte)
        {
            _log.Debug($"CTe Recepção Evento - Iniciando extração de atores do documento {cte.DocumentKey}");
            // Actors are taken from ProcCTe, not from the event XML, so this step needs ProcCTe to
            // be filled even for event records.
            List<string> CNPJAtores = HelperPowerBI.ExtrairAtoresCTe(cte.ProcCTe);

            _log.Debug($"CTe Recepção Evento - Iniciando compactação do documento {cte.DocumentKey}");
            // The payload is the event XML in ProcEventoCTe, while the actor list comes from
            // ProcCTe above.
            string documentoCompactado = HelperPowerBI.CompactarParaBase64String(cte.ProcEventoCTe);

            // Null unless the API call completes.
            RespostaPowerBISdk resposta = null;
            // Both the TpEvento conversion and the Origin value are computed inside this try.
            try
            {
                // buscamos a interface do sdk para enviar o documento
                var interfaceDeInternalizacao = _serviceProvider.GetService<IInternalizarCTePowerBIApi>();
                // Logged just before the reception event is sent.
                _log.Debug($"CTe Recepção Evento - Enviando documento {cte.DocumentKey} para a API Power BI");

                // fazemos o envio da mensagem
                resposta = await interfaceDeInternalizacao.InternalizarCTeRecepcaoEvento(new InternalizarCTeRecepcaoEvento()
                {
                    ClientId = cte.ClientId,
                    ClientSecret = cte.ClientSecret,
                    ChaveDocumento = cte.DocumentKey,
                    Documento = documentoCompactado,
                    DataEmissao = cte.EmissionDate,
                    DataEntrada = cte.EntryDate,
                    TpEvento = Convert.ToInt32(cte.EventType),
                    Origem = cte.Origin.GetHashCode(),
                    CNPJAtores = CNPJAtores
                });

                // verificamos o retorno de sucesso
                if (resposta.Sucesso)
                    _log.Debug($"CTe Recepção Evento - Retorno da API Power BI para o documento: {cte.DocumentKey}: Sucesso");
                else
                    _log.Debug($"CTe Recepção Evento - Retorno da API Power BI para o documento {cte.DocumentKey}: Erro. Detalhes: {resposta.Erro}");
            }
            catch (Exception e)
            {
                // Same error handling as the other paths.
                _log.Error(string.Format("CTe Recepção Evento - Ocorreu um erro durante o envio do documento {0} para a API Power BI. Detalhes: {1}", cte.DocumentKey, e.Message), e);
            }

            // Null after a caught exception, otherwise the SDK response.
            return resposta;
        }
    }
}
