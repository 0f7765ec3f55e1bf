/*
 * Validates and stores file naming configurations. Check throws BusinessException with a user
 * message when the name is empty, or when any of the five naming patterns is empty or has a
 * forbidden character. It also throws when the name is already in use. The other methods each open
 * a connection from the shared provider, fetch the export file format DAO, delegate one call and
 * dispose the connection. Delete refuses configurations that CanDelete rejects, and Update
 * refreshes the outgoing and incoming document caches after saving. Insert and Update do not call
 * Check, so callers must run it first.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.Services.DAO;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.ExportFileFormat
{
    public class ExportFileFormatServiceImpl : IExportFileFormatService, JalvaTec.Core.Service.IBusinessService
    {
        /// <summary>
        /// Config is dereferenced without a null test. A null Config therefore throws
        /// NullReferenceException after the Name check, rather than a BusinessException.
        /// </summary>
        public void Check(ExportFileFormatVO exportFile)
        {
            if (string.IsNullOrWhiteSpace(exportFile.Name))
                throw new BusinessException("O nome da configuração não pode ser vazio.");

            if (string.IsNullOrWhiteSpace(exportFile.Config.AuthorizationName))
                throw new BusinessException("A nomenclatura de arquivos de autorização não pode ser vazia.");

            if (string.IsNullOrWhiteSpace(exportFile.Config.CancellationName))
                throw new BusinessException("A nomenclatura de arquivos de cancelamento não pode ser vazia.");

            if (string.IsNullOrWhiteSpace(exportFile.Config.NullifyName))
                throw new BusinessException("A nomenclatura de arquivos de inutilização não pode ser vazia.");

            if (string.IsNullOrWhiteSpace(exportFile.Config.EventName))
                throw new BusinessException("A nomenclatura de arquivos de eventos não pode ser vazia.");

            if (string.IsNullOrWhiteSpace(exportFile.Config.DocsName))
                throw new BusinessException("A nomenclatura de arquivos de documentos associados não pode ser vazia.");

            // execpt lists the characters forbidden in the naming patterns, and msg shows the same
            // set in the error text.
            string[] execpt = new string[] { "/", "\\", ":", "*", "?", "%", "\"", "<", ">", "|" };
            string msg = " \\ / : * ? \" < > | %";

            // The patterns are tested in the same order as the emptiness checks, and the first
            // pattern with a forbidden character decides the message. For example, an
            // authorization pattern containing "?" fails here before the other patterns are looked
            // at.
            if (exportFile.Config.AuthorizationName.Contains(execpt))
                throw new BusinessException("A nomenclatura de arquivos de autorização não pode conter os seguintes caracteres " + msg + ".");

            if (exportFile.Config.CancellationName.Contains(execpt))
                throw new BusinessException("A nomenclatura de arquivos de cancelamento não pode conter os seguintes caracteres " + msg + ".");

            if (exportFile.Config.NullifyName.Contains(execpt))
                throw new BusinessException("A nomenclatura de arquivos de inutilização não pode conter os seguintes caracteres " + msg + ".");

            if (exportFile.Config.EventName.Contains(execpt))
                throw new BusinessException("A nomenclatura de arquivos de eventos não pode conter os seguintes caracteres " + msg + ".");

            if (exportFile.Config.DocsName.Contains(execpt))
                throw new BusinessException("A nomenclatura de arquivos de documentos associados não pode conter os seguintes caracteres " + msg + ".");

           
            // The database lookup runs last, only after every in-memory check has passed. The
            // configuration's own Id is passed along with its Name.
            if (ExistByName(exportFile.Id, exportFile.Name))
                throw new BusinessException("Já existe uma configuração de nomenclatura com este nome.");
        }

        /// <summary>
        /// Opens and disposes its own connection, and the answer comes from the DAO.
        /// </summary>
        public bool ExistByName(long id, string name)
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                IExportFileFormatDAO dao = (IExportFileFormatDAO)prov.GetDAO(DAOConst.ExportFileFormatDAO, conn);
                return dao.ExistByName(id, name);
            }
        }

        public bool CanDelete(long id)
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                IExportFileFormatDAO dao = (IExportFileFormatDAO)prov.GetDAO(DAOConst.ExportFileFormatDAO, conn);
                return dao.CanDelete(id);
            }
        }

        public void Delete(long id)
        {
            // CanDelete opens a separate connection, so the check and the delete below run one
            // after the other on two different connections.
            if (!CanDelete(id))
                throw new BusinessException("Não é possível excluir está configuração de nomenclatura, pois está vinculada a Jobs e/ou Conexões de Cold.");

            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                IExportFileFormatDAO dao = (IExportFileFormatDAO)prov.GetDAO(DAOConst.ExportFileFormatDAO, conn);
                dao.Delete(id);
            }
        }

        /// <summary>
        /// The list is returned from inside the using block, so it is built before the connection
        /// is disposed.
        /// </summary>
        public List<ExportFileFormatVO> GetAll()
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                IExportFileFormatDAO dao = (IExportFileFormatDAO)prov.GetDAO(DAOConst.ExportFileFormatDAO, conn);
                return dao.GetAll();
            }
        }

        public ExportFileFormatVO GetById(long id)
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                IExportFileFormatDAO dao = (IExportFileFormatDAO)prov.GetDAO(DAOConst.ExportFileFormatDAO, conn);
                return dao.GetById(id);
            }
        }

        public ExportFileFormatVO GetByJobId(long jobId)
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                IExportFileFormatDAO dao = (IExportFileFormatDAO)prov.GetDAO(DAOConst.ExportFileFormatDAO, conn);
                return dao.GetByJobId(jobId);
            }
        }

        public void Insert(ExportFileFormatVO exportFile)
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                IExportFileFormatDAO dao = (IExportFileFormatDAO)prov.GetDAO(DAOConst.ExportFileFormatDAO, conn);
                dao.Insert(exportFile);
            }
        }

        public void Update(ExportFileFormatVO exportFile)
        {
            IProvider prov = DatabaseContext.Instance.Provider;

            using (var conn = prov.CreateConnection())
            {
                IExportFileFormatDAO dao = (IExportFileFormatDAO)prov.GetDAO(DAOConst.ExportFileFormatDAO, conn);
                dao.Update(exportFile);
            }

            // The caches are refreshed only after dao.Update returns without throwing and the
            // connection has been disposed. Insert and Delete do not touch these caches.
            OutCacheUpdater.UpdateExportFileFormat(exportFile);
            EntryCacheUpdater.UpdateExportFileFormat(exportFile);
        }
    }
}
