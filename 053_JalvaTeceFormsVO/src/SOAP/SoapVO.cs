/*
 * Records one SOAP exchange: CNPJ, branch type, envelope sent, reply, XML, key and status, tagged
 * by process type. A new instance starts pending, with an unknown process, an empty key and the
 * current local time.
 */
using System;

namespace JalvaTec.eForms.VO.SOAP
{
    public class SoapVO
    {
        public SoapVO()
        {
            this.Chave = string.Empty;
            this.Data = DateTime.Now;
            this.Status = StatusSoap.Pendente;
            this.TipoProcesso = TipoProcessoSoap.Desconhecido;
        }

        /// <summary>
        /// Pending until sent, with separate success and failure values for the sending step and
        /// for the return.
        /// </summary>
        public enum StatusSoap
        {
            Pendente = 0,
            SucessoEnvio = 1,
            SucessoRetorno = 2,
            FalhaEnvio = 3,
            FalhaRetorno = 4
        }

        /// <summary>
        /// Values are numbered explicitly, so stored codes keep their meaning even if the entries
        /// are reordered.
        /// </summary>
        public enum TipoProcessoSoap
        {
            Desconhecido = 0,
            Autorizacao = 1,
            RetornoAutorizacao = 2,
            Consulta = 3,
            Inutilizacao = 4,
            Evento = 5,
            DFe = 6,
            RegistroSaida = 7,
            CancRegistroSaida = 8,
            ConsultaDocNaoEncerrados = 9,
            AutorizacaoSinc = 10,
            RetornoAutorizacaoSinc = 11
        }

        public long Id { get; set; }
        public string Cnpj { get; set; }
        public short TipoFilial { get; set; }
        public DateTime Data { get; set; }
        public string Envelope { get; set; }
        public string Retorno { get; set; }
        public StatusSoap Status { get; set; }
        public string Chave { get; set; }
        public TipoProcessoSoap TipoProcesso { get; set; }
        public string Xml { get; set; }
    }
}
