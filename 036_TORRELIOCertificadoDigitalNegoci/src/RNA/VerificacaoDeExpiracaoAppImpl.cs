/*
 * Turns a list of expiry-check requests into one response each, in the same order. Each response
 * gets the four alert dates and a state code computed against today's date. It also copies the
 * CNPJ, key name, Id and expiry date from its request. An empty list returns an empty list. A null
 * list throws inside the try and is logged and rethrown.
 */
using TORRELIO.CertificadoDigital.Negocio.DTO;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.MicroServico.Base.Logs;
using TORRELIO.MicroServico.Base.Negocio;
using System;
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    internal class VerificacaoDeExpiracaoAppImpl : IVerificacaoDeExpiracaoApp
    {
        private readonly ICertificadoRepositorio _repositorio;
        private readonly INDDLog _log;

        public VerificacaoDeExpiracaoAppImpl(ICertificadoRepositorio repositorio, IGestorLog log)
        {
            _repositorio = repositorio;
            _log = log.GetLogger("VerificacaoDeExpiracao");
        }

        public List<VerificacaoDeExpiracaoResposta> Processar(List<VerificacaoDeExpiracaoRequisicao> requisicao)
        {
            try
            {
                _log.DebugFormat("Tentando validar expiração de certificado. ");
                var respostas = new List<VerificacaoDeExpiracaoResposta>();

                foreach (var ver in requisicao)
                {
                    var resposta = new VerificacaoDeExpiracaoResposta();
                    // CriarAlertaDeExpiracao must run before CalcularEstadoAtual, which walks the
                    // alert list; the reverse order would hit a null list unless the date has
                    // already passed.
                    resposta.CriarAlertaDeExpiracao(ver.DataExpiracao);
                    resposta.CalcularEstadoAtual(ver.DataExpiracao);
                    resposta.DataExpiracao = ver.DataExpiracao;
                    resposta.Cnpj = ver.Cnpj;
                    resposta.ChaveCertificado = ver.ChaveCertificado;
                    resposta.Id = ver.Id;

                    respostas.Add(resposta);
                }

                return respostas;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao validar expiração de certificado. Erro: {0}. Local: {1}", ex.Message, ex.StackTrace);
                throw ex;
            }
        }
    }
}
