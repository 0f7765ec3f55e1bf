/*
 * Base for adapters that turn a text document into XML. Parse is a template method. It resets the
 * output list, optionally strips special and accented characters, and asks the subclass to build a
 * transform engine for the text. It then runs the conversion through the subclass and collects the
 * engine's errors. Subclasses supply only the engine creation and the conversion step, and
 * Document, TorrelioJob and, when stripping applies, xmlHelper must be set before Parse is called.
 */
using System;
using System.Runtime.CompilerServices;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;

namespace JalvaTec.eForms.New.Core.Business.Impl.Adapters.Convert_Data.Abstract
{
    public abstract class AbstractConvertTXTAdapter : IConvertTXTAdapter
    {
        #region Properties

        public string Document { get; set; }
        public List<string> xmlData { get; set; }
        public TorrelioJobVO TorrelioJob { get; set; }
        public string DocumentPath { get; set; }
        public ProcessorEnum ProcessorType { get; set; }
        public bool ValidateSendDocuments { get; set; }

        #endregion

        #region Global Variables

        public List<IErrorDTO> ConversionErrors { get; set; }
        public IXmlHelper xmlHelper { get; set; }

        #endregion

        #region Parse

        public void Parse()
        {
            // Replaced with a new empty list on every call, so results from an earlier Parse are
            // dropped.
            this.xmlData = new List<string>();

            string txt = this.Document;

            // Stripping runs when either the global conversion setting or the job's own field asks
            // for it; TorrelioJob must be set or this line throws.
            if (GeneralSettingsCache.ConversionConfig.XmlObject.RemoveSpecialCharEnabled
                || TorrelioJob.JobConfigXmlObject.Fields.RemoveSpecialAndAccentedCharacters)
            {
                try
                {
                    // Works on a local copy, so Document itself keeps the original text.
                    txt = this.xmlHelper.RemoveSpecialCaracters(txt);
                }
                catch (Exception ex)
                {
                    // The helper's failure is wrapped as the inner exception of a
                    // BusinessException, so the original cause stays reachable.
                    throw new JalvaTec.eForms.VO.BusinessException("Não foi possível remover os caracteres de acentuação e pontuação do arquivo texto", ex);
                }
            }

            // The engine gets the possibly stripped text, not Document.
            AbstractTransformToXmlEngine transformEngine = this.CreateTransformEngine(txt);

            this.ConvertUsingEngine(transformEngine);

            // If the conversion throws, this line is not reached and ConversionErrors keeps its
            // value from any earlier call.
            this.ConversionErrors = transformEngine.ListError.ToErrorDTOList();
        }

        /// <summary>
        /// Hook: builds the engine for the given, possibly stripped, text.
        /// </summary>
        protected abstract AbstractTransformToXmlEngine CreateTransformEngine(string dataFile);

        /// <summary>
        /// Hook: runs the conversion on the engine that CreateTransformEngine returned.
        /// </summary>
        protected abstract void ConvertUsingEngine(AbstractTransformToXmlEngine engine);
        #endregion
    }
}
