/*
 * Adapts log4net to the INDDLog and IGestorLog abstractions and registers it with dependency
 * injection. AdicionarLog4Net configures the log4net repository of the entry assembly, or of this
 * assembly when there is none. GestorLog4Net hands out loggers from that same repository, and each
 * one is wrapped in a Log4NetLog that passes every call through unchanged.
 * LogComIdentificadorUnico holds one request's log and can tag the logical call with a fresh
 * identifier. Each CriarLog that generates an identifier needs a matching LiberarLog to take it
 * out of the context.
 */
using System;
using System.Reflection;
using log4net;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.MicroServico.Base.Logs;

namespace TORRELIO.MicroServico.Base.Logs
{
    /// <summary>INDDLog over a log4net logger.</summary>
    public class Log4NetLog : INDDLog
    {
        private readonly ILog _log;

        public Log4NetLog(ILog log) { _log = log; }

        public void Debug(string mensagem) => _log.Debug(mensagem);
        public void Info(string mensagem) => _log.Info(mensagem);
        public void Warn(string mensagem) => _log.Warn(mensagem);
        public void Error(string mensagem) => _log.Error(mensagem);
        public void Error(string mensagem, Exception excecao) => _log.Error(mensagem, excecao);
        public void DebugFormat(string formato, params object[] parametros) => _log.DebugFormat(formato, parametros);
        public void InfoFormat(string formato, params object[] parametros) => _log.InfoFormat(formato, parametros);
        public void WarnFormat(string formato, params object[] parametros) => _log.WarnFormat(formato, parametros);
        public void ErrorFormat(string formato, params object[] parametros) => _log.ErrorFormat(formato, parametros);
    }

    /// <summary>Gives log4net loggers of the entry assembly's repository, by name.</summary>
    public class GestorLog4Net : IGestorLog
    {
        /// <summary>
        /// This is evaluated on each call. GetEntryAssembly returns null when the process is not
        /// started from a managed executable. The fallback matches the one in AdicionarLog4Net, so
        /// loggers come from the repository that was configured.
        /// </summary>
        private static Assembly Repositorio => Assembly.GetEntryAssembly() ?? typeof(GestorLog4Net).Assembly;

        public INDDLog GetLogger<T>() => GetLogger(typeof(T));
        public INDDLog GetLogger(Type tipo) => new Log4NetLog(LogManager.GetLogger(Repositorio, tipo));
        public INDDLog GetLogger(string nome) => new Log4NetLog(LogManager.GetLogger(Repositorio, nome));
    }

    /// <summary>
    /// Keeps the request's log; with an identifier asked for, a new one goes into log4net's
    /// logical thread context as "IdentificadorUnico" (for the layouts) until LiberarLog.
    /// </summary>
    public class LogComIdentificadorUnico : ILogComIdentificadorUnico
    {
        private readonly IGestorLog _gestor;

        public LogComIdentificadorUnico(IGestorLog gestor) { _gestor = gestor; }

        public INDDLog Log { get; private set; }
        public string IdentificadorUnico { get; private set; }

        public void CriarLog(Func<IGestorLog, INDDLog> criarLog, bool gerarIdentificadorUnico)
        {
            Log = criarLog(_gestor);
            if (gerarIdentificadorUnico)
            {
                // Format "N" gives 32 hex digits with no hyphens. Log lines written later in the
                // same logical call can print the value through the layout's IdentificadorUnico
                // property.
                IdentificadorUnico = Guid.NewGuid().ToString("N");
                LogicalThreadContext.Properties["IdentificadorUnico"] = IdentificadorUnico;
            }
        }

        public void LiberarLog()
        {
            // The entry is removed even when CriarLog generated none, so a later request on the
            // same flow does not carry an old identifier.
            LogicalThreadContext.Properties.Remove("IdentificadorUnico");
            IdentificadorUnico = null;
            Log = null;
        }
    }
}

namespace TORRELIO.MicroServico.Base
{
    public static class InicializacaoLog
    {
        /// <summary>Registers the log4net-backed IGestorLog and the per-request ILogComIdentificadorUnico.</summary>
        public static IServiceCollection AdicionarServicosBaseLog(this IServiceCollection services)
        {
            // One GestorLog4Net is shared by everyone. LogComIdentificadorUnico is transient, so
            // each resolution gets its own Log and IdentificadorUnico. The context property it
            // sets belongs to the logical call, not to the instance.
            services.AddSingleton<IGestorLog, GestorLog4Net>();
            services.AddTransient<ILogComIdentificadorUnico, LogComIdentificadorUnico>();
            return services;
        }
    }
}

namespace TORRELIO.MicroServico.Base.Log4Net
{
    public static class Inicializacao
    {
        /// <summary>Configures log4net from the XML file (when it exists) and registers the base logs.</summary>
        public static IServiceCollection AdicionarLog4Net(IServiceCollection services, string arquivoConfiguracao)
        {
            var arquivo = new System.IO.FileInfo(arquivoConfiguracao);
            var repositorio = LogManager.GetRepository(Assembly.GetEntryAssembly() ?? typeof(Inicializacao).Assembly);
            // ConfigureAndWatch also reloads the configuration when the file changes. Without the
            // file, BasicConfigurator sends output to the console with a default layout.
            if (arquivo.Exists)
                log4net.Config.XmlConfigurator.ConfigureAndWatch(repositorio, arquivo);
            else
                log4net.Config.BasicConfigurator.Configure(repositorio);

            return services.AdicionarServicosBaseLog();
        }
    }
}
