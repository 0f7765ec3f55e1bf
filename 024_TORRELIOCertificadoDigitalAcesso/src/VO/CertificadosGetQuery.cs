/*
 * Carries one list of numeric CNPJs and one list of name strings.
 */
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    internal class CertificadosGetQuery
    {
        public List<long> Cnpjs { get; set; }
        public List<string> Nomes { get; set; }
    }
}
