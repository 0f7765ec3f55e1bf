/*
 * Writes copies of file contents into folders under the configured work folder. One WriteFile
 * overload files inbound documents by job id, then year and month, taken from the document key or
 * else from the log document's emission date. Those writes can be deferred by queuing their
 * arguments with AddWriteFileMethod and replaying them with WriteFiles. The other overload stores
 * temporary forms files per input connection.
 */
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.Services.Util
{
    public sealed class Repository
    {
        public static string WriteFile(string fileContent, string fileName, long jobId, string documentKey, long logDocId)
        {
            // With KeepRepository off, nothing is written and the empty string is returned.
            if (!GeneralSettings.Instance.GeneralSettingsConfig.KeepRepository)
                return string.Empty;

            string year = null;
            string month = null;

            if (!string.IsNullOrEmpty(documentKey))
            {
                documentKey = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(documentKey);

                // Only a 44-character key, after prefix removal, supplies the date; for a key
                // beginning 352403, the year is 24 and the month 03.
                if (documentKey.Length == 44)
                {
                    year = documentKey.Substring(2, 2);
                    month = documentKey.Substring(4, 2);
                }
            }

            // Otherwise the date comes from the log document found by logDocId.
            if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
            {
                ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                LogDocumentVO logDocumentVo = logDocumentService.FindLogDocumentById(logDocId);

                year = logDocumentVo.EmissionDate.ToString("yy");
                month = logDocumentVo.EmissionDate.ToString("MM");
            }

            // For example, job 12, year 24 and month 03 give Repositorio\Entradas\12\24\03 under
            // PathWorkFolder; the folder is created if needed.
            string folder = JalvaTec.Util.uIO.VerifyAndCreateFolder(Path.Combine(RegConfig.Instance.PathWorkFolder, @"Repositorio\Entradas\" + jobId + @"\" + year + @"\" + month));

            JalvaTec.Util.uIO.WriteFile(folder + "\\" + fileName, fileContent);

            // Returns the folder, not the file path, unlike the overload below.
            return folder;
        }
        /// <summary>
        /// Argument order must match the casts at indices 0 to 4 in WriteFiles.
        /// </summary>
        public static void AddWriteFileMethod(string fileContent, string fileName, long jobId, string documentKey, long logDocId, List<MethodInvocationItem> writeRepositoryFilesMethods)
        {
            writeRepositoryFilesMethods.Add(new MethodInvocationItem(new object[] { fileContent, fileName, jobId, documentKey, logDocId}));
        }
        public static void WriteFiles(List<MethodInvocationItem> writeRepositoryFilesMethods)
        {
            foreach (MethodInvocationItem repositoryWrite in writeRepositoryFilesMethods)
            {
                WriteFile((string)repositoryWrite.Parameters[0], (string)repositoryWrite.Parameters[1], (long)repositoryWrite.Parameters[2], (string)repositoryWrite.Parameters[3], (long)repositoryWrite.Parameters[4]);
            }
            // Cleared only after every write succeeds; if one throws, the list keeps all items,
            // including those already written.
            writeRepositoryFilesMethods.Clear();
        }
        /// <summary>
        /// Writes without checking KeepRepository, under Repositorio\FormsTemp plus the sanitized
        /// connection name, and returns the full file path.
        /// </summary>
        public static string WriteFile(string fileContent, string fileName, string inputConnectionName)
        {
            string folder = JalvaTec.Util.uIO.VerifyAndCreateFolder(Path.Combine(RegConfig.Instance.PathWorkFolder, @"Repositorio\FormsTemp\" + JalvaTec.Util.uUtil.Sanitize(inputConnectionName)));

            JalvaTec.Util.uIO.WriteFile(folder + "\\" + fileName, fileContent);

            return folder + "\\" + fileName;
        }
    }
}
