/*
 * Extends the thread job settings with the entry instance this executor serves, kept both as an id
 * and as an object, and with a nested settings object whose DFe consult interval starts at 1. The
 * two entry links are set separately and nothing keeps them in step.
 */
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.ThreadJob;
using static JalvaTec.eForms.VO.Util.InitField;

namespace JalvaTec.eForms.VO.EntryExecutor
{
    public class EntryExecutorVO : ThreadTORRELIOJobVO
    {
        /// <summary>
        /// Initialised to InitField.iNumberOpt rather than 0.
        /// </summary>
        private long _entryInstanceId = iNumberOpt;
        private EntryInstanceVO _entryInstance;

        public EntryExecutorVO()
        {
            this.ExecutorConfigXml = new XmlEntryExecutorConfigVO();
        }

        public XmlEntryExecutorConfigVO ExecutorConfigXml { get; set; }

        public long EntryInstanceId
        {
            get { return _entryInstanceId; }
            set { _entryInstanceId = value; }
        }

        public EntryInstanceVO EntryInstance
        {
            get { return _entryInstance; }
            set { _entryInstance = value; }
        }

        public class XmlEntryExecutorConfigVO
        {
            public XmlEntryExecutorConfigVO()
            {
                this.DFeConsultInterval = 1;
            }

            public int DFeConsultInterval { get; set; }

        }


    }
}
