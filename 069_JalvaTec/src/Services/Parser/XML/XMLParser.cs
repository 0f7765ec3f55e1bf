using System;
using System.Collections.Generic;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Job;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.Parser.XML
{
    /// <summary>
    /// Passes XML input through as text, without any field mapping.
    /// </summary>
    public class XMLParser : IParser
    {
        #region Properties

        private List<string> _xmlData = new List<string>();
        private string _Document;
        private string _DocumentPath;
        private string _DocumentUser;
        private string _DocumentData;
        private ProcessorEnum _ProcessorType;
        private TorrelioJobVO _TorrelioJob;

        /// <summary>
        /// Nome do Usuário, utilizado pelo Shared 
        /// </summary>
        public String DocumentUser
        {
            set { _DocumentUser = value; }
            get { return _DocumentUser; }
        }

        /// <summary>
        /// Informa a Data de Inicio da Impressão.
        /// </summary>
        public String DocumentData
        {
            set { _DocumentData = value; }
            get { return _DocumentData; }
        }

        /// <summary>
        /// Informa o caminho do que será convertido, caso DataBaseInputConnectionVO, informa o sql
        /// </summary>
        public string DocumentPath
        {
            set { _DocumentPath = value; }
            get { return _DocumentPath; }
        }

        /// <summary>
        /// Informa o conteúdo do relatório a ser convertido.
        /// </summary>
        public String Document
        {
            set { _Document = value; }
            get { return _Document; }
        }

        public TorrelioJobVO TorrelioJob
        {
            set { _TorrelioJob = value; }
            get { return _TorrelioJob; }
        }

        /// <summary>
        /// Permite o acesso a lista de XML
        /// </summary>
        public List<string> xmlData
        {
            get { return _xmlData; }
            set { _xmlData = value; }
        }

        /// <summary>
        /// Permite acessar o tipo de processo
        /// </summary>
        public ProcessorEnum ProcessorType
        {
            set { _ProcessorType = value; }
            get { return _ProcessorType; }
        }
        #endregion

        /// <summary>
        /// Inicia o processo de manipulação
        /// </summary>
        public void Parser()
        {
            // The processor type is always set to FilterSend here, overwriting any value assigned
            // before the call.
            _ProcessorType = ProcessorEnum.FilterSend;
            // Each call appends exactly one converted document. The list is never cleared, so
            // repeated calls accumulate.
            _xmlData.Add(HelperXml.ConvertXmlToTxt(_Document));
        }
    }
}
