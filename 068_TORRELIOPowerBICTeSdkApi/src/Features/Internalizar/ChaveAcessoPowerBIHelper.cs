/*
 * Returns the CNPJ or CPF text held in a ChaveAcesso's CNPJCPF, or null when it holds neither. A
 * null key throws, and the callers turn that into an error response.
 */
using TORRELIO.Space.Base.Domain.TiposDados;
using System;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Internalizar
{
    internal static class ChaveAcessoPowerBIHelper
    {
        public static string ObterCnpjCpf(ChaveAcesso chave)
        {
            if (chave == null)
                throw new Exception("A chave do documento deve ser informada.");

            CnpjCpf cnpjCpf = chave.CNPJCPF;

            if (cnpjCpf.IsCnpj)
                return cnpjCpf.Cnpj?.CNPJ;

            if (cnpjCpf.IsCpf)
                return cnpjCpf.Cpf?.CpfTxt;

            return null;
        }
    }
}
