using System;

namespace TORRELIO.MicroServico.Base.ProvedorServicos
{
    /// <summary>Hands out the registered services; an unregistered one comes back null.</summary>
    public interface IProvedorServico
    {
        T RetornarServico<T>();
        object RetornarServico(Type tipoServico);
    }
}
