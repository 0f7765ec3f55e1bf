/*
 * Formats each log line as local time to milliseconds, a bracketed level and the message, then
 * writes it to the console, to a daily file, or to both, as OpcoesBaseLog says. Every level method
 * ends in Escrever, and debug is the only level that can be switched off, through DepurarAtivo,
 * which starts as true. InicializacaoSpaceLog builds one instance and registers it under both log
 * interfaces, so all consumers share one writer.
 */
using System;
using System.IO;
using Microsoft.Extensions.DependencyInjection;
using TORRELIO.Space.Base.Domain.Logs;

namespace TORRELIO.Space.Base.Logs
{
    /// <summary>Where the Space log writes.</summary>
    public enum TecnologiaLogEnum
    {
        Console = 1,
        File = 2,
        ConsoleFile = 3
    }

    public class OpcoesBaseLog
    {
        public TecnologiaLogEnum Tecnologia { get; }
        public bool DepurarAtivo { get; set; } = true;

        public OpcoesBaseLog(TecnologiaLogEnum tecnologia)
        {
            Tecnologia = tecnologia;
        }
    }

    /// <summary>
    /// Writes each line, with time and level, to the console and/or to a daily file in the log
    /// folder, as the options say.
    /// </summary>
    public class SpaceLog : ISpaceLog
    {
        /// <summary>
        /// Static, so the file appends of every SpaceLog instance in the process go through the
        /// same lock, not only those of one instance.
        /// </summary>
        private static readonly object Trava = new object();
        private readonly OpcoesBaseLog _opcoes;
        private readonly string _caminhoArquivoLog;

        public SpaceLog(OpcoesBaseLog opcoes, string caminhoArquivoLog)
        {
            _opcoes = opcoes;
            _caminhoArquivoLog = caminhoArquivoLog;
        }

        public bool DepurarEstaAtiva => _opcoes.DepurarAtivo;
        public bool ErroEstaAtivo => true;
        public bool InformacaoEstaAtiva => true;
        public bool AvisoEstaAtivo => true;

        public void Depurar(string mensagem) { if (DepurarEstaAtiva) Escrever("DEBUG", mensagem); }
        /// <summary>
        /// string.Format runs before Depurar checks DepurarEstaAtiva, so a placeholder that does
        /// not match its parameters throws FormatException even when debug is off.
        /// </summary>
        public void Depurar(string mensagem, params object[] parametros) => Depurar(string.Format(mensagem, parametros));
        public void Informacao(string mensagem) => Escrever("INFO", mensagem);
        public void Informacao(string mensagem, params object[] parametros) => Informacao(string.Format(mensagem, parametros));
        public void Erro(string mensagem) => Escrever("ERROR", mensagem);
        public void Erro(string mensagem, params object[] parametros) => Erro(string.Format(mensagem, parametros));
        public void Aviso(string mensagem) => Escrever("WARN", mensagem);
        public void Aviso(string mensagem, params object[] parametros) => Aviso(string.Format(mensagem, parametros));

        private void Escrever(string nivel, string mensagem)
        {
            var linha = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{nivel}] {mensagem}";

            // Console and ConsoleFile both reach the console, and so does any value other than
            // File.
            if (_opcoes.Tecnologia != TecnologiaLogEnum.File)
                Console.WriteLine(linha);

            // File and ConsoleFile write to a file only when a folder is given. With an empty or
            // whitespace path, ConsoleFile writes to the console alone and File writes nothing.
            if (_opcoes.Tecnologia != TecnologiaLogEnum.Console && !string.IsNullOrWhiteSpace(_caminhoArquivoLog))
            {
                lock (Trava)
                {
                    Directory.CreateDirectory(_caminhoArquivoLog);
                    // DateTime.Now is read again for the file name, apart from the line's
                    // timestamp, so the file is chosen anew on each write and lines after midnight
                    // go into the next day's file.
                    File.AppendAllText(Path.Combine(_caminhoArquivoLog, $"log-{DateTime.Now:yyyyMMdd}.txt"), linha + Environment.NewLine);
                }
            }
        }
    }

    public static class InicializacaoSpaceLog
    {
        /// <summary>Registers one SpaceLog as ISpaceLog (and ILogBase) for the whole service.</summary>
        public static IServiceCollection AdicionarServicosSpaceLog(this IServiceCollection services, OpcoesBaseLog opcoes, string caminhoArquivoLog)
        {
            var log = new SpaceLog(opcoes, caminhoArquivoLog);
            services.AddSingleton<ISpaceLog>(log);
            services.AddSingleton<ILogBase>(log);
            return services;
        }
    }
}
