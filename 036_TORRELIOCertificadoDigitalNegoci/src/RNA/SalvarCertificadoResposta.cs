/*
 * Result of saving: the stored row's Id, the outcome, whether an existing row was updated, and the
 * certificate's names and full CNPJ.
 */
using System;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class SalvarCertificadoResposta
    {
        public Guid Id { get; set; }
        public EstadoSalvamentoEnum Estado { get; set; }
        public bool Atualizacao { get; set; }
        public string Nome { get; set; }
        public string NomeAmigavel { get; set; }
        public long Cnpj { get; set; }
    }
}
