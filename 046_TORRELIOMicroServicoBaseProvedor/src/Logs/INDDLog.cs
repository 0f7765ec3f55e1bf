using System;

namespace TORRELIO.MicroServico.Base.Logs
{
    /// <summary>A named log of the micro-services and SDKs.</summary>
    public interface INDDLog
    {
        void Debug(string mensagem);
        void Info(string mensagem);
        void Warn(string mensagem);
        void Error(string mensagem);
        void Error(string mensagem, Exception excecao);
        void DebugFormat(string formato, params object[] parametros);
        void InfoFormat(string formato, params object[] parametros);
        void WarnFormat(string formato, params object[] parametros);
        void ErrorFormat(string formato, params object[] parametros);
    }

    /// <summary>Gives the log of a name (or of a type's name).</summary>
    public interface IGestorLog
    {
        INDDLog GetLogger<T>();
        INDDLog GetLogger(Type tipo);
        INDDLog GetLogger(string nome);
    }

    /// <summary>
    /// A log opened for one request, whose lines carry one unique identifier until it is released.
    /// </summary>
    public interface ILogComIdentificadorUnico
    {
        INDDLog Log { get; }
        string IdentificadorUnico { get; }
        void CriarLog(Func<IGestorLog, INDDLog> criarLog, bool gerarIdentificadorUnico);
        void LiberarLog();
    }
}
