/*
 * Holds the settings for a database export: the destination connection, the export type, a day
 * count, flags that choose which job and cold names, outputs, tables and metadata get replaced, an
 * old/new literal pair, and flags for uncompiled cold and instance items. Each property reads and
 * writes its backing field directly, with no validation and no side effects, so any value is kept
 * exactly as given, including null or a negative day count. Until a caller sets them, fields keep
 * the language defaults: null references, zero and false.
 */
using System;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.Config;

namespace JalvaTec.eForms.Services.Business.ExportDatabaseConfig
{
    /// <summary>
    /// This class holds the settings for the database exporting
    /// </summary>
    public class ExportDatabaseConfigVO
    {

        #region fields
        /// <summary>
        /// Null until assigned, and nothing in this class checks it.
        /// </summary>
        private ConfigDatabaseConnectionVO _destDBConnection;
        private ExportType _type;
        /// <summary>
        /// Stored as given with no range check, and it defaults to 0.
        /// </summary>
        private int _days;
        /// <summary>
        /// False by default, and independent of the Replace flags below.
        /// </summary>
        private bool _convertJob;
        /// <summary>
        /// OldLiteral and NewLiteral are separate fields, and nothing here requires both of them to
        /// be set together.
        /// </summary>
        private String _oldLiteral;
        private String _newLiteral;
        /// <summary>
        /// Each Replace flag defaults to false and is stored independently of the others.
        /// </summary>
        private bool _replaceJobName;
        private bool _replaceJobKey;
        private bool _replaceColdOutput;
        private bool _replaceColdTable;
        private bool _replaceColdMetadata;
        /// <summary>
        /// The two uncompiled flags default to false.
        /// </summary>
        private bool _uncompiledCold;
        private bool _uncompiledInstance;
        #endregion
        #region properties

        // ! Propriedades que podem ser exportadas
        public ConfigDatabaseConnectionVO DestDBConnection
        {
            get
            {
                return _destDBConnection;
            }
            set
            {
                _destDBConnection = value;
            }
        }

        /// <summary>
        /// Type has no default set here and keeps whatever default the ExportType type has.
        /// </summary>
        public ExportType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public int Days
        {
            get
            {
                return _days;
            }
            set
            {
                _days = value;
            }
        }

        public bool ReplaceJobName
        {
            get
            {
                return _replaceJobName;
            }
            set
            {
                _replaceJobName = value;
            }
        }

        public bool ReplaceJobKey
        {
            get
            {
                return _replaceJobKey;
            }
            set
            {
                _replaceJobKey = value;
            }
        }

        public bool ReplaceColdOutput
        {
            get
            {
                return _replaceColdOutput;
            }
            set
            {
                _replaceColdOutput = value;
            }
        }

        public bool ReplaceColdTable
        {
            get
            {
                return _replaceColdTable;
            }
            set
            {
                _replaceColdTable = value;
            }
        }

        public bool ReplaceColdMetadata
        {
            get
            {
                return _replaceColdMetadata;
            }
            set
            {
                _replaceColdMetadata = value;
            }
        }

        public bool ConvertJob
        {
            get { return _convertJob; }
            set
            {
                _convertJob = value;
            }
        }

        public String OldLiteral
        {
            get { return _oldLiteral; }
            set
            {
                _oldLiteral = value;
            }
        }

        public String NewLiteral
        {
            get { return _newLiteral; }
            set
            {
                _newLiteral = value;
            }
        }

        public bool UncompiledCold
        {
            get
            {
                return _uncompiledCold;
            }
            set
            {
                _uncompiledCold = value;
            }
        }
        public bool UncompiledInstance
        {
            get
            {
                return _uncompiledInstance;
            }
            set
            {
                _uncompiledInstance = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its default, so no setting is required at construction time.
        /// </summary>
        public ExportDatabaseConfigVO()
        {
        }

        #endregion

    }
}
