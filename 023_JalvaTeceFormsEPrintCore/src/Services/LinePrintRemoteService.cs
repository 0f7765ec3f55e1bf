/*
 * Prints a PDF by running lpr.exe from the system directory. The buffer is written to a temp file,
 * lpr runs with the printer name and parameters from the print file, and the temp file is then
 * deleted.
 */
using log4net;
using JalvaTec.eForms.EPrint.Core.Domain.PrintFiles;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using JalvaTec.eForms.Utilities.WindowsComponents;
using System;
using System.IO;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class LinePrintRemoteService
    {
        public IoService IoService { get; set; }
        public WindowsComponentsService ProcessService { get; set; }
        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.LinePrintRemoteService);
        public LinePrintRemoteService()
        {
            IoService = new IoService();
            ProcessService = new WindowsComponentsService();
        }

        public virtual void Send(LinePrintRemotePrintFile printFile)
        {
            var lprApplication = Path.Combine(IoService.GetSystemDirectory(), "lpr.exe");

            // Without lpr.exe the job is dropped with only a debug log entry; no exception reaches
            // the caller.
            if (!IoService.FileExists(lprApplication))
            {
                Log.Debug($"O executavel {lprApplication} não foi encontrado, o comando não será executado");
                return;
            }

            var lprParameters = printFile.GetPrintCommand();
            var pdfPath = Path.Combine(printFile.TempFolder, printFile.PrintName) + ".pdf";
            // The printer name and parameters are joined with no space, so the parameter string
            // has to bring its own leading separator.
            var commandLine = $"{printFile.PrinterName}{lprParameters} \"{pdfPath}\"";
            IoService.WriteFile(printFile.TempFolder, printFile.PrintName, "pdf", printFile.PdfBuffer);

            try
            {
                ProcessService.ExecuteProcess(lprApplication, commandLine);
            }
            catch (Exception e)
            {
                Log.Debug(
                    $"Erro ao tentar executar o arquivo {lprApplication} com o comando {commandLine}. Detalhes: {e.FormatExceptionMsg()}");
            }
            finally
            {
                // Runs whether or not lpr succeeded; a failed run is only logged at debug level.
                IoService.DeleteFile(pdfPath);
            }
        }
    }
}
