/*
 * Runs the GhostScript executable as an external process to print PDFs, compress them and convert
 * them to PCL. Each operation reads the executable path from RegistryService and checks it with
 * VerifyGsPath; a failed check writes an event-viewer warning and makes the caller return early
 * instead of throwing. The PDF is written to a folder as name + ".pdf", GhostScript runs on that
 * path, and the temporary files are deleted afterwards. Print and compression runs are serialized
 * by a shared static lock.
 */
using log4net;
using JalvaTec.eForms.EPrint.Core.Domain.Pcls;
using JalvaTec.eForms.EPrint.Core.Domain.Pdfs;
using JalvaTec.eForms.EPrint.Core.Domain.PrintFiles;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using JalvaTec.eForms.Utilities.WindowsComponents;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class GhostScriptService
    {
        /// <summary>
        /// Static, so across all instances only one print or compression process runs at a time;
        /// PCL conversion does not take this lock.
        /// </summary>
        public static object LockGhostScriptProcess { get; } = new object();
        public GeneratePclService PclService { get; set; }

        public WindowsRegistryService RegistryService { get; set; }

        public IoService IoService { get; set; }

        public EventViewerService EventViewer { get; set; }

        public WindowsComponentsService ProcessService { get; set; }

        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.GhostScriptService);

        public GhostScriptService()
        {
            RegistryService = new WindowsRegistryService();
            IoService = new IoService();
            EventViewer = new EventViewerService();
            PclService = new GeneratePclService();
            ProcessService = new WindowsComponentsService();
        }

        /// <summary>
        /// Uses WindowsRegistryServiceFake, so GsPath returns the given path instead of the
        /// registry value; the other registry calls still come from the base class.
        /// </summary>
        public GhostScriptService(string gsPath)
        {
            RegistryService = new WindowsRegistryServiceFake(gsPath);
            IoService = new IoService();
            EventViewer = new EventViewerService();
            PclService = new GeneratePclService();
            ProcessService = new WindowsComponentsService();
        }


        /// <summary>
        /// Both the GhostScript path and the printer must pass verification; otherwise the method
        /// returns without printing and without throwing. A failed run is logged and then thrown as
        /// an Exception whose text comes from BuildGhostScriptFailureMessage.
        /// </summary>
        public virtual void SendPdfToPrinter(GhostScriptPrintFile gsPrint)
        {
            RegistryService.RegistryPrinter(gsPrint.PrinterName);
            var gsPath = RegistryService.GsPath();
            var printerVerificationsPassed = VerifyGsPath(gsPath) && VerifyPrinter(gsPrint.PrinterName);
            if (!printerVerificationsPassed)
                return;

            var tempPdfFileName = gsPrint.GetTemporaryPdfFileName();
            IoService.WriteFile(gsPrint.TempFolder, tempPdfFileName, "pdf", gsPrint.PdfBuffer);
            var inputPdfFilePath = Path.Combine(gsPrint.TempFolder, tempPdfFileName) + ".pdf";
            var command = gsPrint.GetCommandToPrint(inputPdfFilePath);

            Log.Debug(
                $"[GhostScript] Iniciando impressao direta. Impressora={gsPrint.PrinterName}; PdfPath={inputPdfFilePath}; PdfSizeBytes={gsPrint.PdfBuffer?.Length ?? 0}; GsPath={gsPath}; Landscape={gsPrint.Landscape}; PageSize={gsPrint.PdfWidth}x{gsPrint.PdfHeight}; Comando={command}");

            ProcessExecutionResult executionResult;
            lock (LockGhostScriptProcess)
            {
                executionResult = ProcessService.ExecuteProcessWithDetails(gsPath, command);
            }

            Log.Debug(
                $"[GhostScript] Processo finalizado. PID={executionResult.ProcessId}; DuracaoMs={executionResult.DurationMs}; ExitCode={executionResult.ExitCode}; TimedOut={executionResult.TimedOut}; WasKilled={executionResult.WasKilled}; Sucesso={executionResult.Success}; StdOut={executionResult.StandardOutput}; StdErr={executionResult.StandardError}; Erro={executionResult.ErrorMessage}");

            // The temp PDF is deleted before Success is checked, so it is also removed after a
            // failed run.
            IoService.DeleteFile(inputPdfFilePath);
            if (!executionResult.Success)
            {
                var errorMessage = BuildGhostScriptFailureMessage(gsPrint.PrinterName, inputPdfFilePath, gsPath,
                    executionResult);
                Log.Error(errorMessage);
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Picks one message by precedence: timeout first, then a process error message, and
        /// otherwise the exit code with both output streams.
        /// </summary>
        private string BuildGhostScriptFailureMessage(string printerName, string pdfPath, string gsPath,
            ProcessExecutionResult executionResult)
        {
            if (executionResult.TimedOut)
            {
                return
                    $"Nao foi possivel realizar a impressao atravez do GhostScript. O tempo limite foi atingido. Impressora={printerName}; PdfPath={pdfPath}; GsPath={gsPath}; PID={executionResult.ProcessId}; DuracaoMs={executionResult.DurationMs}; StdErr={executionResult.StandardError}";
            }

            if (!string.IsNullOrWhiteSpace(executionResult.ErrorMessage))
            {
                return
                    $"Não foi possível realizar a impressão através do GhostScript. Erro ao executar processo. Impressora={printerName}; PdfPath={pdfPath}; GsPath={gsPath}; Detalhes={executionResult.ErrorMessage}; StdErr={executionResult.StandardError}";
            }

            return
                $"Não foi possível realizar a impressão através do GhostScript. ExitCode={executionResult.ExitCode}. Impressora={printerName}; PdfPath={pdfPath}; GsPath={gsPath}; DuracaoMs={executionResult.DurationMs}; StdOut={executionResult.StandardOutput}; StdErr={executionResult.StandardError}";
        }

        /// <summary>
        /// Compresses the PDF and returns the bytes. For example, the name "abc" reads
        /// workfolder/abc.pdf and writes pdfRepository/abctemp.pdf. The distinct output name keeps
        /// GhostScript from writing over its input when both folders are the same. Returns null if
        /// the path check fails.
        /// </summary>
        public virtual byte[] CompressPdf(string pdfRepository, string workfolder, PdfFile pdfFile)
        {
            var pdfFileName = pdfFile.GetTemporaryPdfFileName();
            var auxPdfFileName = pdfFileName + "temp";
            return CompressPdf(pdfRepository, workfolder, pdfFileName, auxPdfFileName, pdfFile, true);
        }
        /// <summary>
        /// Writes pdfFile into workfolder and compresses it into pdfRepository under the same name;
        /// returns nothing, and the input is deleted in the background.
        /// </summary>
        public virtual void CompressPdf(string pdfRepository, string workfolder, string pdfFileName, PdfFile pdfFile)
        {
            CompressPdf(pdfRepository, workfolder, pdfFileName, string.Empty, pdfFile, false);
        }
        /// <summary>
        /// Expects the PDF already at workfolder/pdfFileName.pdf. Unlike the other overloads, it
        /// writes no input and deletes the input synchronously.
        /// </summary>
        public virtual void CompressPdf(string pdfRepository, string workfolder, string pdfFileName)
        {
            CompressPdf(pdfRepository, workfolder, pdfFileName, string.Empty);
        }

        /// <summary>
        /// Converts a PDF to PCL text. A failed path check returns an empty string, while an empty
        /// result after all retries throws.
        /// </summary>
        public virtual string GeneratePcl(PclGeneratorParameters parameters)
        {
            string result = string.Empty;
            var gsPath = RegistryService.GsPath();
            if (!VerifyGsPath(gsPath)) return result;
            var tempPdfFileName = parameters.GetTemporaryPdfFileName();
            var inputPdfFilePath = Path.Combine(parameters.WorkFolder, tempPdfFileName) + ".pdf";
            var command = GetCommandConvertToPcl(inputPdfFilePath, parameters.Device, parameters.Resolution, parameters.Landscape);
            IoService.WriteFile(parameters.WorkFolder, tempPdfFileName, "pdf", parameters.PdfBuffer);

            Log.DebugFormat("Chamando a dll BytePdfToPcl para gerar o pcl. GsPath {0}. Comando {1}", gsPath, command);
            // Up to three attempts, one second apart, each catching GetPclBytes' exception. Only a
            // success breaks out, and only a success deletes the input file. For example, two
            // failures and then a success wait about two seconds.
            for (int i = 1; i <= 3; i++)
            {
                try
                {
                    byte[] _result = PclService.GetPclBytes(gsPath, command);
                    Log.DebugFormat("Dll BytePdfToPcl para gerar o pcl. GsPath {0}. Comando {1} - Foi chamada com Sucesso", gsPath, command);

                    result = _result.ConvertToString();
                    IoService.DeleteFile(inputPdfFilePath);
                }
                catch (Exception ex)
                {
                    Log.DebugFormat("Dll BytePdfToPcl para gerar o pcl. GsPath {0}. Comando {1} - Erro de violação de acesso {2}", gsPath, command, ex);
                    Log.DebugFormat("Tentativa {0} para acessar a Dll BytePdfToPcl para gerar o pcl.", i);
                    Thread.Sleep(1000);
                    continue;
                }
                break;
            }

            if (result.NotEmptyNullOrWhiteSpace())
            {
                return result;
            }
            else
            {
                throw new Exception("Falha na geração do arquivo PCL o mesmo se encontra vazio");
            }
        }

        /// <summary>
        /// The output file "-" sends the device output to standard output. A blank resolution
        /// leaves out -r. Landscape adds a -c PostScript setpagedevice block that fixes the page
        /// size and input attributes. For example, device "ljet4" and resolution "300" in portrait
        /// give -sDEVICE=ljet4 -r300, then the fixed flags and the quoted path.
        /// </summary>
        public virtual string GetCommandConvertToPcl(string pdfFilePath, string device, string resolution, bool landscape)
        {
            var finalResolution = resolution.EmptyNullOrWhiteSpace() ? string.Empty : "-r" + resolution;
            string acrossPageMediaSizeCommand = string.Empty;
            if (landscape)
                acrossPageMediaSizeCommand = "-c \"<< /Policies << /PageSize 5 >> /PageSize [595 842]" +
                                             "/InputAttributes currentpagedevice /InputAttributes get mark exch {1 index /Priority eq not  {pop << /PageSize [595 842] >>} if } forall >> >> setpagedevice\"";

            return
                $" -sDEVICE={device} {finalResolution} -sOutputFile=- -q {acrossPageMediaSizeCommand} -dBATCH -dSAFER -dNOPAUSE \"{pdfFilePath}\"";
        }
        /// <summary>
        /// Shared worker for the buffer-based overloads, where an empty auxPdfFileName falls back
        /// to pdfFileName. If no output file appears it throws, and the input written here is left
        /// on disk.
        /// </summary>
        private byte[] CompressPdf(string pdfRepository, string workfolder, string pdfFileName, string auxPdfFileName,  PdfFile pdfFile, bool returnBuffer)
        {
            auxPdfFileName = auxPdfFileName.EmptyNullOrWhiteSpace() ? pdfFileName : auxPdfFileName;
            byte[] result = null;
            var gsPath = RegistryService.GsPath();
            if (!VerifyGsPath(gsPath)) return result;
            IoService.CreateFolder(pdfRepository);
            IoService.WriteFile(workfolder, pdfFileName, "pdf", pdfFile.Value);

            var pdfFilePath = Path.Combine(workfolder, pdfFileName) + ".pdf";
            var outputPdfFilePath = Path.Combine(pdfRepository, auxPdfFileName) + ".pdf";
            var command = GetCommandToCompress(pdfRepository, auxPdfFileName, pdfFilePath);

            lock (LockGhostScriptProcess)
            {
                Log.Debug($"Executando o GhostScript {gsPath} para comprimir o pdf. Comando {command}");
                ProcessService.ExecuteProcess(gsPath, command);
            }

            if (!IoService.FileExists(outputPdfFilePath))
                throw new Exception("Falha ao utilizar o GhostScript para comprimir o pdf.");

            if (returnBuffer)
            {
                result = IoService.ReadBytes(outputPdfFilePath);
                // Deletions run as fire-and-forget tasks, so the method returns before the files
                // are gone and a deletion failure never reaches the caller; the output is read
                // into memory first.
                Task.Factory.StartNew(() => DeletePDF(outputPdfFilePath));
            }
            Task.Factory.StartNew(() => DeletePDF(pdfFilePath));
            return result;
        }
        /// <summary>
        /// Up to three tries, waiting 500 ms after each failure; TryDelete reports each failure,
        /// and after the third one the file is left in place.
        /// </summary>
        private void DeletePDF(string pdfFilePath)
        {
            for (int i = 0; i < 3; i++)
            {
                if (TryDelete(pdfFilePath, i))
                {
                    break;
                } else
                {
                    Thread.Sleep(500);
                }
            }
        }
        private bool TryDelete(string pdfFilePath, int i)
        {
            try
            {
                Log.Debug($"Deletando arquivo PDF tentativa {i + 1} {pdfFilePath}");
                IoService.DeleteFile(pdfFilePath);
                Log.Debug($"Arquivo PDF {pdfFilePath} excluido");
                return true;
            }
            catch (Exception ex)
            {
                var message = $"Erro ao excluir PDF {pdfFilePath} na tentativa {i + 1}. Detalhes: {ex.FormatExceptionMsg()}";
                EventViewer.WriteWarningOnEventViewer(message);
                Log.Error(message);
                return false;
            }
        }
        /// <summary>
        /// Same flow as the buffer-based worker but writes no input; the direct DeleteFile means a
        /// deletion error is thrown to the caller.
        /// </summary>
        private void CompressPdf(string pdfRepository, string workfolder, string pdfFileName, string auxPdfFileName)
        {
            auxPdfFileName = auxPdfFileName.EmptyNullOrWhiteSpace() ? pdfFileName : auxPdfFileName;
            var gsPath = RegistryService.GsPath();
            if (!VerifyGsPath(gsPath)) return;

            IoService.CreateFolder(pdfRepository);
            var pdfFilePath = Path.Combine(workfolder, pdfFileName) + ".pdf";
            var outputPdfFilePath = Path.Combine(pdfRepository, auxPdfFileName) + ".pdf";
            var command = GetCommandToCompress(pdfRepository, auxPdfFileName, pdfFilePath);

            lock (LockGhostScriptProcess)
            {
                Log.Debug($"Executando o GhostScript {gsPath} para comprimir o pdf. Comando {command}");
                ProcessService.ExecuteProcess(gsPath, command);
            }

            if (!IoService.FileExists(outputPdfFilePath))
                throw new Exception("Falha ao utilizar o GhostScript para comprimir o pdf.");

            IoService.DeleteFile(pdfFilePath);
        }


        /// <summary>
        /// Both failure cases write an event-viewer warning and return false; nothing is thrown.
        /// </summary>
        public virtual bool VerifyGsPath(string gsPath)
        {
            if (gsPath.EmptyNullOrWhiteSpace())
            {
                EventViewer.WriteWarningOnEventViewer(
                    "A chave de registro do GhostScript não existe. Verifique a instalação do GhostScript ou a chave HKEY_LOCAL_MACHINE\\SOFTWARE\\JalvaTec\\eForms\\gslib\\gs_path. Efetuar os ajustes necessários e reiniciar o serviço do e-Print");
                return false;
            }

            if (!IoService.FileExists(gsPath))
            {
                EventViewer.WriteWarningOnEventViewer(
                    $"O arquivo: {gsPath} não foi encontrado. Possivelmente aconteceu algum problema na instalação. Contate a prestadora de suporte ao sistema para maiores esclarecimentos");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Case-insensitive exact match against the installed printer names; a missing printer is
        /// only logged as an error.
        /// </summary>
        public virtual bool VerifyPrinter(string printerName)
        {
            var printers = ProcessService.GetInstaledPrinters();
            if (!printers.Exists(x => x.ToLower() == printerName.ToLower()))
            {
                Log.Error($"A impressão para a impressora {printerName} não será realizada, a impressora não foi encontrada.");
                return false;
            }

            return true;
        }
        /// <summary>
        /// Builds pdfwrite arguments at 100 dpi that write to pdfRepositoryPath/outputFileName.pdf.
        /// Fonts are not embedded by default, and the registry value is placed in
        /// setdistillerparams' AlwaysEmbed array so that the fonts it lists are still embedded.
        /// </summary>
        public virtual string GetCommandToCompress(string pdfRepositoryPath, string outputFileName, string pdfFilePath)
        {
            var outputPdfFilePath = Path.Combine(pdfRepositoryPath, outputFileName) + ".pdf";
            var embedAllFonts = RegistryService.GhostScriptEmbedFonts();
            return $"-dNOPAUSE -dBATCH -q -r100 -sDEVICE=pdfwrite -dEmbedAllFonts=false -dOptimize=true -sOutputFile=\"{outputPdfFilePath}\" -c \".setpdfwrite <</AlwaysEmbed[{embedAllFonts}]>> setdistillerparams\" -f \"{pdfFilePath}\"";
        }
    }
}
