/*
 * Implements the certificate deactivation contract, but both operations, by CNPJ and by name,
 * unconditionally throw NotSupportedException.
 */
using System;
using System.Net.Http;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    internal class DesativarCertificadoImpl : Cliente.IDesativarCertificado
    {
        public void DesativarCertificadoPorCnpj(string cnpj)
        {
            throw new NotSupportedException();
        }

        public void DesativarCertificadoPorNome(string nome)
        {
            throw new NotSupportedException();
        }
    }
}
