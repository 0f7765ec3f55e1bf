/*
 * Lists stored certificate summaries: all of them, those for one CNPJ, or those matching lists of
 * CNPJs and names.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    using System.Collections.Generic;
    using VO;

    public interface IBuscarTodosCertificados
    {
        IEnumerable<CertificadoVO> BuscarTodosCertificados(List<long> cnpjs, List<string> nomes);

        IEnumerable<CertificadoVO> BuscarTodosCertificados();

        IEnumerable<CertificadoVO> BuscarTodosCertificados(long cnpj);
    }
}
