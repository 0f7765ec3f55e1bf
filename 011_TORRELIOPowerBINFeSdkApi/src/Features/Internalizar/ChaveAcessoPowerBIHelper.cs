/*
 * Reads the CNPJ or CPF text from a ChaveAcesso: the CNPJ when the key reports one, otherwise the
 * CPF, otherwise null. A null key throws instead of returning.
 */
using TORRELIO.Space.Base.Domain.TiposDados;
using System;

namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Internalizar
{
    internal static class ChaveAcessoPowerBIHelper
    {
        public static string ObterCnpjCpf(ChaveAcesso chave)
        {
            if (chave == null)
            {
                throw new Exception("A chave do documento deve ser informada.");
            }

            var cnpjCpf = chave.CNPJCPF;
            if (cnpjCpf.IsCnpj)
            {
                return cnpjCpf.Cnpj?.CNPJ;
            }

            if (cnpjCpf.IsCpf)
            {
                return cnpjCpf.Cpf?.CpfTxt;
            }

            return null;
        }
    }
}
