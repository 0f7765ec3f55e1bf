/*
 * Logging contract with four levels: debug, information, error and warning. Each level has a plain
 * message overload and an overload taking extra parameters, plus a flag saying whether that level
 * is enabled.
 */
namespace TORRELIO.Space.Base.Domain.Logs
{
    public interface ILogBase
    {
        void Depurar(string mensagem);
        void Depurar(string mensagem, params object[] parametros);
        void Informacao(string mensagem);
        void Informacao(string mensagem, params object[] parametros);
        void Erro(string mensagem);
        void Erro(string mensagem, params object[] parametros);
        void Aviso(string mensagem);
        void Aviso(string mensagem, params object[] parametros);
        bool DepurarEstaAtiva { get; }
        bool ErroEstaAtivo { get; }
        bool InformacaoEstaAtiva { get; }
        bool AvisoEstaAtivo { get; }
    }
}
