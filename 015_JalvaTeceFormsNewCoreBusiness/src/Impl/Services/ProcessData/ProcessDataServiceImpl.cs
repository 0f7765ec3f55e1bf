/*
 * Keeps the three XML payloads of a process data record, DocumentLegacy, ExtraDoc and RetXml, as
 * plain text in memory and compressed in the matching Compressed properties that are persisted.
 * Writes compress the plain text with the record's Encoding before delegating to ServiceBase.
 * Reads decompress the stored values back into the plain properties, so callers only handle
 * uncompressed XML. Update recompresses only RetXml, while Create, SaveOrUpdate and UpdateById
 * recompress all three.
 */
using System;
using System.Text;
using System.IO;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.Businesss.Exceptions;
using JalvaTec.eForms.New.Core.InputConnectors.Xml;
using System.Text.RegularExpressions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ProcessData;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.ProcessData;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.ProcessData
{
    public class ProcessDataServiceImpl : ServiceBase<ProcessDataVO>, IProcessDataService
    {

        private IProcessDataDAO dao = null;

        public ProcessDataServiceImpl(IProcessDataDAO processDao)
            : base(processDao)
        {
            dao = processDao;
        }

        /// <summary>
        /// Ids of zero or below return null without a query. A stored legacy document starting with
        /// "{0}" sets Encoding to UTF-8; DecompressXmls does not use it, but the compress helpers
        /// do when the record is saved again.
        /// </summary>
        public override ProcessDataVO GetById(long id)
        {
            ProcessDataVO processData = null;
            if (id > 0)
            {
                processData = base.GetById(id);
                if (processData == null)
                    return null;
                if (!string.IsNullOrWhiteSpace(processData.CompressedDocumentLegacy) && processData.CompressedDocumentLegacy.StartsWith("{0}"))
                    processData.Encoding = System.Text.Encoding.UTF8;
                DecompressXmls(processData);
            }
            return processData;
        }

        /// <summary>
        /// Same steps as GetById, but the record is loaded through the base HQL lookup.
        /// </summary>
        public override ProcessDataVO GetByIdHQL(long id)
        {
            ProcessDataVO processData = null;
            if (id > 0)
            {
                processData = base.GetByIdHQL(id);
                if (processData == null)
                    return null;
                if (!string.IsNullOrWhiteSpace(processData.CompressedDocumentLegacy) && processData.CompressedDocumentLegacy.StartsWith("{0}"))
                    processData.Encoding = System.Text.Encoding.UTF8;
                DecompressXmls(processData);
            }
            return processData;
        }

        /// <summary>
        /// Only RetXml is recompressed here, so CompressedDocumentLegacy and CompressedExtraDoc
        /// keep the values they already hold.
        /// </summary>
        public override ProcessDataVO Update(ProcessDataVO entity)
        {
            CompressRetXml(entity);

            base.Update(entity);

            return entity;
        }

        public override ProcessDataVO SaveOrUpdate(ProcessDataVO entity)
        {
            CompressDocumentLegacyXml(entity);
            CompressExtraDocXml(entity);
            CompressRetXml(entity);

            base.SaveOrUpdate(entity);

            return entity;
        }

        /// <summary>
        /// A file name ending in lowercase ".txt" whose legacy document starts with "&lt;" is
        /// renamed to ".xml", so "nota.txt" holding "&lt;doc&gt;" is stored as "nota.xml". EndsWith
        /// is case-sensitive, so "NOTA.TXT" is kept even though the regex ignores case.
        /// </summary>
        public override ProcessDataVO Create(ProcessDataVO entity)
        {
            if (!string.IsNullOrEmpty(entity.ProcessFileName))
            {
                if (entity.ProcessFileName.EndsWith(".txt") && !string.IsNullOrEmpty(entity.DocumentLegacy) && entity.DocumentLegacy.StartsWith("<"))
                    entity.ProcessFileName = Regex.Replace(entity.ProcessFileName, @"\.txt$", ".xml", RegexOptions.IgnoreCase);
            }

            CompressDocumentLegacyXml(entity);
            CompressExtraDocXml(entity);
            CompressRetXml(entity);

            base.Create(entity);

            return entity;
        }

        /// <summary>
        /// All three payloads are compressed first so that the compressed properties swapped into
        /// arguments hold current values. For example, a RetXml property in arguments is sent to
        /// the base as CompressedRetXml, and any other property passes through unchanged.
        /// </summary>
        public override void UpdateById(ProcessDataVO entity, params System.Reflection.PropertyInfo[] arguments)
        {
            CompressDocumentLegacyXml(entity);
            CompressExtraDocXml(entity);
            CompressRetXml(entity);
            // A plain document property names the compressed one the mapping stores.
            arguments = Array.ConvertAll(arguments, p => p.Name == "RetXml" || p.Name == "DocumentLegacy" || p.Name == "ExtraDoc" ? typeof(ProcessDataVO).GetProperty("Compressed" + p.Name) : p);
            base.UpdateById(entity, arguments);
        }




        /// <summary>
        /// Overwrites all three plain properties from the compressed ones, so any plain text set
        /// before this call is replaced.
        /// </summary>
        private void DecompressXmls(ProcessDataVO processData)
        {
            processData.ExtraDoc = CompressionHelper.DeCompress(processData.CompressedExtraDoc);
            processData.RetXml = CompressionHelper.DeCompress(processData.CompressedRetXml);
            processData.DocumentLegacy = CompressionHelper.DeCompress(processData.CompressedDocumentLegacy);
        }

        /// <summary>
        /// Each compress helper uses the record's Encoding, which GetById may have switched to
        /// UTF-8.
        /// </summary>
        private void CompressRetXml(ProcessDataVO processData)
        {
            processData.CompressedRetXml = CompressionHelper.Compress(processData.RetXml, processData.Encoding);
        }

        private void CompressDocumentLegacyXml(ProcessDataVO processData)
        {
            processData.CompressedDocumentLegacy = CompressionHelper.Compress(processData.DocumentLegacy, processData.Encoding);
        }
        private void CompressExtraDocXml(ProcessDataVO processData)
        {
            processData.CompressedExtraDoc = CompressionHelper.Compress(processData.ExtraDoc, processData.Encoding);
        }

        public string GetInputFileName(long ProcessDataId)
        {
            return dao.GetInputFileName(ProcessDataId);
        }

        /// <summary>
        /// Both GetProcessData overloads decompress the DAO result before returning it, so callers
        /// receive plain XML just as they do from GetById.
        /// </summary>
        public JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessDataVO GetProcessData(long logDocId, ProcessorEnum processEnum, LogDocumentStatusEnum statusEnum)
        {
            var processData = dao.GetProcessData(logDocId, processEnum, statusEnum);
            DecompressXmls(processData);
            return processData;
        }

        public JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessDataVO GetProcessData(long logDocId, ProcessorEnum processEnum)
        {
            var processData = dao.GetProcessData(logDocId, processEnum);
            DecompressXmls(processData);
            return processData;
        }

    }
}
