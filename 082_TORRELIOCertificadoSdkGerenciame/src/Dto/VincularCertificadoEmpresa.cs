/*
 * JSON body posted to link a head-office CNPJ's certificate to branch CNPJs.
 */
using System.Collections.Generic;

namespace TORRELIO.Certificado.Sdk.Gerenciamento.Dto
{
    internal class VincularCertificadoEmpresa
    {
        public string CnpjMatriz { get; set; }

        public List<string> CnpjsFiliais { get; set; }
    }
}
