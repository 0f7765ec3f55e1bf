/*
 * Holds one certificate's expiry-check result, with alerts at 7, 15, 30 and 45 days before expiry
 * and a numeric state.
 */
using TORRELIO.CertificadoDigital.Negocio.DTO;
using System;
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class VerificacaoDeExpiracaoResposta
    {
        public VerificacaoDeExpiracaoResposta()
        {

        }

        public string Nome { get; set; }
        public DateTime DataExpiracao { get; set; }
        /// <summary>
        /// Null until CriarAlertaDeExpiracao runs. The order 7, 15, 30, 45 matters because
        /// EstadoAtual stores an index into this list.
        /// </summary>
        public List<AlertaDeExpiracao> AlertaDeExpiracao { get; private set; }
        public long Cnpj { get; set; }
        public string ChaveCertificado { get; set; }
        public Guid Id { get; set; }
        public int EstadoAtual { get; set; }

        public void CriarAlertaDeExpiracao(DateTime dataExpiracao)
        {
            AlertaDeExpiracao = new List<AlertaDeExpiracao>();
            AlertaDeExpiracao.Add(new DTO.AlertaDeExpiracao()
            {
                Dias = 7,
                Data = dataExpiracao.AddDays(-7),
            });
            AlertaDeExpiracao.Add(new DTO.AlertaDeExpiracao()
            {
                Dias = 15,
                Data = dataExpiracao.AddDays(-15),
            });
            AlertaDeExpiracao.Add(new DTO.AlertaDeExpiracao()
            {
                Dias = 30,
                Data = dataExpiracao.AddDays(-30),
            });
            AlertaDeExpiracao.Add(new DTO.AlertaDeExpiracao()
            {
                Dias = 45,
                Data = dataExpiracao.AddDays(-45),
            });

        }

        /// <summary>
        /// Sets EstadoAtual to 999 when expiry is before today. When today is exactly an alert day,
        /// it sets the alert's index, 0 for 7 days up to 3 for 45 days; otherwise it sets -1. Only
        /// dates are compared, not times. For example, expiry 30 days from today gives 2, and
        /// expiry today gives -1.
        /// </summary>
        public void CalcularEstadoAtual(DateTime dataExpiracao)
        {
            if (dataExpiracao.Date < DateTime.Now.Date)
            {
                EstadoAtual = 999;
                return;

            }

            if (dataExpiracao.Date >= DateTime.Now.Date)
            {
                EstadoAtual = -1;
            }

            foreach (var alerta in AlertaDeExpiracao)
            {
                // At most one alert can match, because the four dates all differ.
                if (alerta.Data.Date == DateTime.Now.Date)
                {
                    EstadoAtual = AlertaDeExpiracao.IndexOf(alerta);
                }
            }
        }

    }
}
