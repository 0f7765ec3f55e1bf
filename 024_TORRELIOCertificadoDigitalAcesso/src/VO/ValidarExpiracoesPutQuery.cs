/*
 * Wraps a list of certificate expiry entries in a single object.
 */
using System.Collections.Generic;

namespace TORRELIO.CertificadoDigital.AcessoApi.VO
{
    public class ValidarExpiracoesPutQuery
    {
        public List<ValidarExpiracaoQuery> ValidarExpiracaoQuery { get; set; }
    }
}
