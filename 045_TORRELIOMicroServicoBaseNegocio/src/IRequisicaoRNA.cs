/*
 * Declares request-processing contracts that differ only in how input arrives and how the result
 * leaves: returned directly, handed to a callback, or signalled by a bare Task.
 */
using System.Threading.Tasks;
using System;

namespace TORRELIO.MicroServico.Base.Negocio
{
    public interface IRequisicaoRNA
    {
        Task Processar();
    }

    public interface IRequisicaoRNAComRespostaSemContexto<K>
    {
        K Processar();
    }

    public interface IRequisicaoRNAComResposta<T, K>
    {
        K Processar(T contexto);
    }

    public interface IRequisicaoRNAComRespostaeAcao<T, K>
    {
        K Processar(T requisicao, Action<T, K> acaoCustomizada);
    }

    public interface IRequisicaoRNASemResposta<T>
    {
        Task Processar(T requisicao);
    }

    public interface IRequisicaoRNASomenteResposta<T>
    {
        Task Processar(Action<T> processarResposta);
    }

    public interface IRequisicaoRNA<T,K>
    {
        /// <summary>
        /// K is delivered only through processarResposta, never through the returned Task.
        /// </summary>
        Task Processar(T requisicao, Action<K> processarResposta);
    }
}
