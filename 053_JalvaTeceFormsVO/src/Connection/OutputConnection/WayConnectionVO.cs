/*
 * WayConnectionVO is an output connection of type Way. It holds master and child table names, the
 * field list and SQL command texts, each kept as given. Its only logic is GetSequenceField, which
 * searches the field list. The Compiled flag and the SQL strings are plain stored values for other
 * code to fill and read.
 */
using JalvaTec.eForms.VO.Job;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.Connection.OutputConnection
{
    public class WayConnectionVO : OutputConnectionVO
    {
        private string _masterTableName;
        private string _childTableName;
        private string _xmlData;
        private string _insertMasterSQLData;
        private string _insertChildSQLData;
        private string _updateChildSQLData;
        private string _sqlFindWayByHashCode;
        private string _sqlUpdateMasterTableTotalDocuments;

        /// <summary>
        /// Starts as an empty list, so GetSequenceField can scan it before any fields are assigned.
        /// </summary>
        private List<TORRELIOWayFieldVO> _wayFields = new List<TORRELIOWayFieldVO>();
        private bool compiled = false;

        public WayConnectionVO()
        {
            // Tags the instance as Way, so code that branches on ConnectionType recognizes it.
            ConnectionType = OutputConnectionType.Way;
        }

        public bool Compiled
        {
            get { return compiled; }
            set { compiled = value; }
        }

        public string MasterTableName
        {
            get { return _masterTableName; }
            set { _masterTableName = value; }
        }

        public string ChildTableName
        {
            get { return _childTableName; }
            set { _childTableName = value; }
        }

        public List<TORRELIOWayFieldVO> WayFields
        {
            get { return _wayFields; }
            set { _wayFields = value; }
        }

        /// <summary>
        /// Scans the fields in list order and returns the first whose FieldType is PrintSequence.
        /// For example, with fields [A, B, C] where B and C are both PrintSequence, it returns B.
        /// Returns null when no field matches, so callers must handle null.
        /// </summary>
        public TORRELIOWayFieldVO GetSequenceField()
        {
            foreach (var item in _wayFields)
            {
                if (item.FieldType == WayFieldType.PrintSequence)
                    return item;
            }
            return null;
        }

        public string XmlData
        {
            get { return _xmlData; }
            set { _xmlData = value; }
        }

        #region [properti

        public string InsertMasterSQLData
        {
            get { return _insertMasterSQLData; }
            set
            {
                // Stored exactly as given. No parsing or validation happens here, so the text must
                // already be valid SQL for the target tables.
                _insertMasterSQLData = value;
            }
        }

        /// <summary>
        /// Comando de insert children parametrizado para execução com INonClosedCommand
        /// </summary>
        public string InsertChildSQLData
        {
            get { return _insertChildSQLData; }
            set
            {
                _insertChildSQLData = value;
            }
        }

        /// <summary>
        /// Comando de update children parametrizado para execução com INonClosedCommand
        /// </summary>
        public string UpdateChildSQLData
        {
            get { return _updateChildSQLData; }
            set
            {
                _updateChildSQLData = value;
            }
        }

        /// <summary>
        /// SQL text that looks up a way by hash code. It is stored, not built or checked, by this
        /// class.
        /// </summary>
        public string SqlFindWayByHashCode
        {
            get { return _sqlFindWayByHashCode; }
            set { _sqlFindWayByHashCode = value; }
        }

        /// <summary>
        /// SQL text that updates the master table's document total. It is stored unchanged for
        /// other code to execute.
        /// </summary>
        public string SqlUpdateMasterTableTotalDocuments
        {
            get { return _sqlUpdateMasterTableTotalDocuments; }
            set { _sqlUpdateMasterTableTotalDocuments = value; }
        }

        #endregion [properti
        /// <summary>
        /// Dias para pesquisar os documentos do evento, Obtem o ultimo x dias.
        /// </summary>
        public string eMonitorPoolerDays { get; set; }
    }
}
