/*
 * Base for adapters that turn an XML document into text. Parse removes namespaces, gets a
 * converter from the subclass, adds type information when the document holds an event, and stores
 * the single converted text in xmlData. Document is rewritten in place along the way, so callers
 * see the changed XML afterwards. xmlHelper must always be set, and eventsHelper must be set for
 * event documents.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.Util.Xml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Util;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.Impl.Adapters.Convert_Data.Abstract
{
    public abstract class AbstractConvertXMLAdapter : IConvertXMLAdapter
    {
        #region Properties

        public string Document { get; set; }

        private string _DocumentPath;
        public string DocumentPath
        {
            get
            {
                return this._DocumentPath;
            }
            set
            {
                this._DocumentPath = value;
            }
        }

        public List<string> xmlData { get; set; }

        public ProcessorEnum ProcessorType { get; set; }

        private TorrelioJobVO _TorrelioJobVO;
        public TorrelioJobVO TorrelioJob
        {
            get
            {
                return this._TorrelioJobVO;
            }
            set
            {
                this._TorrelioJobVO = value;
            }
        }

        #endregion

        #region Global Variables

        public IXmlHelper xmlHelper { get; set; }
        public IEventsHelper eventsHelper { get; set; }

        #endregion

        #region Parse

        public void Parse()
        {
            // Overwrites Document itself with the namespace-free version, which every later step
            // reads.
            Document = xmlHelper.RemoveNamespaceFromXml(Document);
            // Replaced on every call, so each Parse leaves exactly one converted entry.
            this.xmlData = new List<string>();

            // The converter is chosen from the XML before any event type information is inserted.
            AbstractTransformXmlToTxt converter = this.GetConvert(this.Document);
            
            #region Insert information if document is a event

            // A plain, case-sensitive substring test, so any tag name that starts with evento or
            // detEvento, such as an eventoCTe tag, counts as an event.
            bool isEvent = this.Document.Contains("<evento") || this.Document.Contains("<detEvento");
            if (isEvent)
            {
                // The two inserts run in order, the second on the output of the first.
                Document = eventsHelper.InsertInfEventoType(Document);
                Document = eventsHelper.InsertDetEventType(Document);
            }
            
            #endregion

            // Converts the document after the event inserts, so the text includes them.
            this.xmlData.Add(converter.ConvertXmlToTxt(this.Document));
        }

        /// <summary>
        /// Hook: returns the XML-to-text converter suited to the given namespace-free document.
        /// </summary>
        protected abstract AbstractTransformXmlToTxt GetConvert(string xml);

        #endregion
    }
}
