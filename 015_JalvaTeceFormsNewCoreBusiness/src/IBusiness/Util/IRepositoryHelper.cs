/*
 * Declares repository file calls: AddFile hands in content with job, key and log document ids;
 * WriteFiles takes no arguments; WriteFilesOnFormsTemp takes content for an input connection name
 * and returns a string.
 */
using System.Collections.Generic;
using System.IO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Repository Helper, as RepositoryHelper (015) implements it.
    /// </summary>
    public interface IRepositoryHelper
    {
        void AddFile(string fileContent, string fileName, long jobId, string documentKey, long logDocumentId);
        void WriteFiles();
        string WriteFilesOnFormsTemp(string fileContent, string fileName, string inputConnectionName);
    }
}
