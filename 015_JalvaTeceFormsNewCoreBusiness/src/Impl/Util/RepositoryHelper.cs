using System.Collections.Generic;
using System.IO;
using JalvaTec.eForms.New.Core.Business.DTO.Repository;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    /// <summary>
    /// Classe utilitária para escrita de arquivos no repositorio.
    /// </summary>
    public class RepositoryHelper : IRepositoryHelper
    {
        /// <summary>
        /// Toda instancia que implemente slava algo no repositorio deve ter isso por padrão.
        /// </summary>
        private IServicesPool _pool = null;

        /// <summary>
        /// Queued files stay here from AddFile until WriteFiles clears them. Writing is deferred so
        /// that a file is not opened for every call. Every processor shares this helper, so the list
        /// is locked while a file is queued or the queue is written.
        /// </summary>
        private List<RepositoryDTO> filesToWrite = new List<RepositoryDTO>();
        private IDatabaseAccessFacade _databaseAccessFacade = null;

        /// <summary>
        /// Armazena um arquivo para escrita posterior no repositorio, este metodo armazena um arquivo em uma lista que deve ser gravada posteriormente pois a cada chamada a este metodo um arquivo eh aberto para
        /// gravacao e estoura a quantidade de arquivos abertos.
        /// </summary>
        /// <param name="fileContent">Conteudo do arquivo.</param>
        /// <param name="fileName">Nome do arquivo a ser gravado no repositorio.</param>
        /// <param name="jobId">Id do job que criou o arquivo, necessario para criar a pasta onde sera gravado dentro do repositorio.</param>
        /// <param name="documentKey">Chave da NFe eh necessária para organizar a hierarquia de pastas onde o arquivo eh armazenado.</param>
        /// <param name="logDocumentId">Id do logdocumento que esta sendo processado.</param>
        public void AddFile(string fileContent, string fileName, long jobId, string documentKey, long logDocumentId)
        {
            RepositoryDTO file = new RepositoryDTO();

            file.FileContent = fileContent;
            file.FileName = fileName;
            file.JobId = jobId;
            file.DocumentKey = documentKey;
            file.LogDocumentId = logDocumentId;
            lock (this.filesToWrite)
                this.filesToWrite.Add(file);
        }

        /// <summary>
        /// Escreve os arquivos que foram adicionados previamente pelo metodo AddFile. Quando usar este metodo é sempre garantido que estara
        /// gravado corretamente evitando o bug de esgotar a quantidade de arquivos abertos.
        /// </summary>
        public void WriteFiles()
        {
            // RNG_EF_REPOSITORIO_001: Ativar a gravação de arquivos repositório de acordo com a parametrização desta opção na tela de configurações gerais
            if (!GeneralSettingsCache.GeneralSettingsConfig.XmlObject.KeepRepository)
                return;

            lock (this.filesToWrite)
            {
                foreach (RepositoryDTO file in this.filesToWrite)
                {

                    string yearDocFolderName = null;
                    string monthDocFolderName = null;

                    // FIX: Devido a erros na realização de todas as operações necessárias para compor o caminho do documento de remessa, este trecho foi implementado.
                    // Ou seja, quando algum problema ocorrer que não seja possível definir os nomes das pastas, pelo menos, o documento será exportado
                    if (!string.IsNullOrEmpty(file.DocumentKey))
                    {
                        // The prefix is stripped before the length check, and the stripped key is
                        // stored back into the queued entry.
                        file.DocumentKey = file.DocumentKey.RemoveDocumentKeyPrefix();

                        // Only a 44-character key yields folder names: characters 2-3 give the year
                        // and 4-5 the month, so a key starting 352403 goes to folder 24\03.
                        if (file.DocumentKey.Length == 44)
                        {
                            yearDocFolderName = file.DocumentKey.Substring(2, 2);
                            monthDocFolderName = file.DocumentKey.Substring(4, 2);
                        }
                    }

                    // Any other key, or none at all, falls back to the log document's emission date as
                    // yy and MM. This path needs _pool and _databaseAccessFacade assigned, since both
                    // start null.
                    if (string.IsNullOrEmpty(yearDocFolderName) || string.IsNullOrEmpty(monthDocFolderName))
                    {
                        LogDocumentVO logDocument = this._databaseAccessFacade.InvokeSingleMethod<LogDocumentVO>(() => this._pool.LogDocumentService.GetById(file.LogDocumentId));

                        yearDocFolderName = logDocument.EmissionDate.ToString("yy");
                        monthDocFolderName = logDocument.EmissionDate.ToString("MM");                    
                    }

                    // Target is PathWorkFolder\Repositorio\Entradas\<jobId>\<yy>\<MM>, for example
                    // ...\Entradas\7\24\03 for job 7 with a March 2024 document.
                    string strWorkFolder = IOHelper.VerifyAndCreateFolder(Path.Combine(RegistryConfiguration.Instance.PathWorkFolder, @"Repositorio\Entradas\" + file.JobId + "\\" + yearDocFolderName + "\\" + monthDocFolderName + ""));
                    // An existing file with the same name is overwritten.
                    File.WriteAllText(strWorkFolder + "\\" + file.FileName, file.FileContent);
                }

                // The queue is emptied only after every file is written. If one write throws, all
                // entries remain, including those already written.
                this.filesToWrite.Clear();
            }
        }


        /// <summary>
        /// Writes at once, without queueing and regardless of KeepRepository. Only the connection
        /// name is sanitized for the folder, and the full file path is returned.
        /// </summary>
        public string WriteFilesOnFormsTemp(string fileContent, string fileName, string inputConnectionName)
        {
            string strWorkFolder = IOHelper.VerifyAndCreateFolder(Path.Combine(RegistryConfiguration.Instance.PathWorkFolder, @"Repositorio\FormsTemp\" + JalvaTec.Util.uUtil.Sanitize(inputConnectionName)));
            File.WriteAllText(strWorkFolder + "\\" + fileName, fileContent);

            return strWorkFolder + "\\" + fileName;
        }
    }
}
