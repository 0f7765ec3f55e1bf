using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceProcess;
using System.Linq;
using System.Text;
using System.Drawing.Printing;

namespace JalvaTec.eForms.Utilities.WindowsComponents
{
    /// <summary>
    /// Resultado detalhado da execução de um processo externo.
    /// </summary>
    public class ProcessExecutionResult
    {
        /// <summary>
        /// Indica se o processo iniciou e terminou sem exceção.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// PID real do processo executado.
        /// </summary>
        public int? ProcessId { get; set; }

        /// <summary>
        /// Código de saída do processo, quando disponível.
        /// </summary>
        public int? ExitCode { get; set; }

        /// <summary>
        /// Indica se o processo excedeu o timeout configurado.
        /// </summary>
        public bool TimedOut { get; set; }

        /// <summary>
        /// Indica se houve tentativa de encerrar o processo após timeout.
        /// </summary>
        public bool WasKilled { get; set; }

        /// <summary>
        /// Duração do processo em milissegundos.
        /// </summary>
        public long DurationMs { get; set; }

        /// <summary>
        /// Saída padrão capturada do processo.
        /// </summary>
        public string StandardOutput { get; set; }

        /// <summary>
        /// Erro padrão capturado do processo.
        /// </summary>
        public string StandardError { get; set; }

        /// <summary>
        /// Mensagem de erro para falhas de inicialização, timeout ou exceção.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Serviço utilitário para operações de componentes Windows.
    /// </summary>
    public class WindowsComponentsService
    {
        /// <summary>
        /// Timeout padrão aplicado ao processo externo, em milissegundos.
        /// </summary>
        private const int DefaultProcessTimeoutMs = 120000;

        /// <summary>
        /// Limite máximo de caracteres salvos para stdout/stderr.
        /// </summary>
        private const int MaxCapturedOutputLength = 4000;

        /// <summary>
        /// Para um serviço do Windows por nome.
        /// </summary>
        /// <param name="serviceName">Nome do serviço.</param>
        public virtual void StopService(string serviceName)
        {
            // Any failure, including an unknown service name or a service that is already stopped,
            // is swallowed, so callers get no signal that the stop did not happen.
            try
            {
                var serviceController = new ServiceController(serviceName);
                serviceController.Stop();
            }
            catch
            {
                // Falhas ao parar o serviço são ignoradas.
            }
        }

        /// <summary>
        /// Executa um processo externo.
        /// </summary>
        /// <param name="executablePath">Caminho do executável.</param>
        /// <param name="command">Argumentos do processo.</param>
        /// <returns>Verdadeiro quando o processo termina dentro do timeout; falso quando ocorre falha.</returns>
        public virtual bool ExecuteProcess(string executablePath, string command)
        {
            // Success is true whenever the process exits within the timeout, even with a non-zero
            // exit code. Callers that care about the exit code need ExecuteProcessWithDetails.
            var result = ExecuteProcessWithDetails(executablePath, command);
            return result.Success;
        }

        /// <summary>
        /// Executa um processo externo e retorna detalhes do resultado.
        /// </summary>
        /// <param name="executablePath">Caminho do executável.</param>
        /// <param name="command">Argumentos do processo.</param>
        /// <returns>Resumo detalhado da execução.</returns>
        public virtual ProcessExecutionResult ExecuteProcessWithDetails(string executablePath, string command)
        {
            // Uses the 120000 ms default, so a hung child blocks the caller for up to two minutes.
            return ExecuteProcessWithDetails(executablePath, command, DefaultProcessTimeoutMs);
        }

        /// <summary>
        /// Executa um processo externo e retorna detalhes do resultado.
        /// </summary>
        /// <param name="executablePath">Caminho do executável.</param>
        /// <param name="command">Argumentos do processo.</param>
        /// <param name="timeoutMs">Timeout máximo, em milissegundos.</param>
        /// <returns>Resumo detalhado da execução.</returns>
        public virtual ProcessExecutionResult ExecuteProcessWithDetails(string executablePath, string command, int timeoutMs)
        {
            var result = new ProcessExecutionResult();
            var stopwatch = Stopwatch.StartNew();
            // UseShellExecute must be false for stdout/stderr redirection. CreateNoWindow keeps
            // services from opening a console.
            var processStartInfo = new ProcessStartInfo
            {
                Arguments = command,
                FileName = executablePath,
                UseShellExecute = false,
                WindowStyle = ProcessWindowStyle.Hidden,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            Process process = null;

            try
            {
                process = Process.Start(processStartInfo);

                // Process.Start can return null without throwing. The result then keeps Success
                // false and no ProcessId.
                if (process == null)
                {
                    result.ErrorMessage = "Process.Start retornou null.";
                    return result;
                }

                result.ProcessId = process.Id;

                var standardOutput = new StringBuilder();
                var standardError = new StringBuilder();

                // Both streams are read asynchronously. If the child fills one pipe buffer while
                // nobody reads it, the child blocks and the timed wait below can never succeed.
                process.OutputDataReceived += (sender, args) =>
                {
                    if (args.Data != null)
                        standardOutput.AppendLine(args.Data);
                };

                process.ErrorDataReceived += (sender, args) =>
                {
                    if (args.Data != null)
                        standardError.AppendLine(args.Data);
                };

                // Reading must start before the wait. Otherwise the wait can time out only because
                // the output pipes are full.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();

                // A zero or small timeoutMs reports a timeout for almost any real process. A value
                // of -1 waits forever.
                if (!process.WaitForExit(timeoutMs))
                {
                    result.TimedOut = true;
                    // WasKilled is set before Kill runs. It means a kill was attempted, not that
                    // it succeeded; a failed kill is appended to ErrorMessage.
                    result.WasKilled = true;
                    result.ErrorMessage = string.Format("Processo nao encerrou em {0}ms.", timeoutMs);

                    try
                    {
                        process.Kill();
                        // The 5000 ms wait after Kill is bounded, so a process that resists
                        // termination cannot hold this call indefinitely.
                        process.WaitForExit(5000);
                    }
                    catch (Exception exceptionKill)
                    {
                        result.ErrorMessage += " Falha ao finalizar processo: " + exceptionKill.Message;
                    }
                }
                else
                {
                    // Garante que o stdout/stderr assíncronos tenham sido finalizados.
                    process.WaitForExit();
                    result.Success = true;
                    result.ExitCode = process.ExitCode;
                }

                // Output is captured on both paths, so a timed-out process still reports what it
                // wrote before being killed.
                result.StandardOutput = TruncateOutput(standardOutput.ToString());
                result.StandardError = TruncateOutput(standardError.ToString());
            }
            catch (Exception exception)
            {
                // Exceptions from Start, for example a missing executable, leave Success false.
                // The exception message becomes the only diagnosis.
                result.ErrorMessage = exception.Message;
            }
            finally
            {
                // DurationMs covers start, wait, kill and capture, and it is recorded even when an
                // exception occurred.
                stopwatch.Stop();
                result.DurationMs = stopwatch.ElapsedMilliseconds;

                if (process != null)
                {
                    process.Dispose();
                }
            }

            return result;
        }

        /// <summary>
        /// Limita o tamanho do texto capturado para evitar logs excessivos.
        /// </summary>
        /// <param name="value">Texto original.</param>
        /// <returns>Texto truncado, quando necessário.</returns>
        private static string TruncateOutput(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            if (value.Length <= MaxCapturedOutputLength)
                return value;

            // Output is cut to 4000 characters plus a marker. For example, a 10000-character
            // output keeps its first 4000 characters followed by "... [truncado]".
            return value.Substring(0, MaxCapturedOutputLength) + "... [truncado]";
        }

        /// <summary>
        /// Obtém as impressoras instaladas no sistema.
        /// </summary>
        /// <returns>Nomes das impressoras instaladas.</returns>
        public virtual List<string> GetInstaledPrinters()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        /// <summary>
        /// Encerra o processo atual com o código retornado pelo ambiente.
        /// </summary>
        public virtual void SystemExit()
        {
            // This ends the whole host process, not only the caller. Code after this call does not
            // run.
            Environment.Exit(Environment.ExitCode);
        }
    }
}
