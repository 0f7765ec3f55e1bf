/*
 * Holds four expiry-alert dates and turns a date into a state code. The code is 999 when the given
 * date is before today; otherwise it is the list index of the alert that falls on today, or -1
 * when none does.
 */
using System;
using System.Collections.Generic;
using TORRELIO.CertificadoDigital.Negocio.DTO;

namespace TORRELIO.CertificadoDigital.Negocio.RNE
{
    public class CertificadoDigitalExpiracaoEntity
    {
        public Guid Id { get; private set; }
        public List<AlertaDeExpiracao> AlertaDeExpiracao { get; set; }
        public int EstadoAtual { get; private set; }

        private CertificadoDigitalExpiracaoEntity()
        {
        }

        public static CertificadoDigitalExpiracaoEntity CriarEntidade(
            Guid id,
            DateTime alerta45Dias,
            DateTime alerta30Dias,
            DateTime Alerta15Dias,
            DateTime alerta7Dias)
        {
            var lista = new List<AlertaDeExpiracao>();
            lista.Add(new AlertaDeExpiracao { Dias = 7, Data = alerta7Dias });
            lista.Add(new AlertaDeExpiracao { Dias = 15, Data = Alerta15Dias });
            lista.Add(new AlertaDeExpiracao { Dias = 30, Data = alerta30Dias });
            lista.Add(new AlertaDeExpiracao { Dias = 45, Data = alerta45Dias });

            return new CertificadoDigitalExpiracaoEntity
            {
                Id = id,
                AlertaDeExpiracao = lista,
                EstadoAtual = -1
            };
        }

        /// <summary>
        /// The argument only decides the 999 case; each alert is compared with DateTime.Now.Date,
        /// not with the argument. Example: if today is exactly 15 days before expiry, the 15-day
        /// alert at index 1 matches and EstadoAtual becomes 1. If two alerts fell on today's date,
        /// the later one in the list would win.
        /// </summary>
        public void CalcularEstadoAtual(DateTime dataExpiracao)
        {
            if(dataExpiracao.Date < DateTime.Now.Date)
            {
                EstadoAtual = 999;
                return;
            }    

            if (dataExpiracao.Date >= DateTime.Now.Date)
                EstadoAtual = -1;

            foreach (var alerta in AlertaDeExpiracao)
            {
                if (alerta.Data.Date == DateTime.Now.Date)
                    EstadoAtual = AlertaDeExpiracao.IndexOf(alerta);
            }
        }
    }
}
