/*
 * Describes the tables a database export works on. ExportTableVO holds one table's name, primary
 * key column, sequence name, four flags, a loaded DataSet, a long-to-long id map and its foreign
 * keys keyed by column name. ForeignKeyVO links a column to a referenced table and column and
 * records whether null is allowed. DataTableToSelect bundles the SQL text for counting, min/max
 * and range queries together with a per-select row limit. Every ExportTableVO constructor goes
 * through the three-argument one, which sets the shared defaults before each overload overrides
 * its own fields.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.ExportDatabaseConfig
{
    public class ExportTableVO
    {

        #region Fields
        private String _tableName;
        private String _primaryKeyColumn;
        private String _sequenceName;
        /// <summary>
        /// All four flags start as true. Only the base constructor turns IsSequence off, and only
        /// when primaryKey is null.
        /// </summary>
        private bool _autoIncrementPK = true;
        private bool _selectNewId = true;
        private bool _isConfigTable = true;
        private bool _sequence = true;
        /// <summary>
        /// Null until assigned, since no constructor loads it.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Starts empty and is never filled by this class.
        /// </summary>
        private IDictionary<long, long> _ids = new Dictionary<long, long>();
        /// <summary>
        /// Keyed by ForeignKeyColumn, so each column holds at most one foreign key.
        /// </summary>
        private IDictionary<String, ForeignKeyVO> _foreignKeys = new Dictionary<String, ForeignKeyVO>();
        #endregion

        #region Properties
        
        public bool IsConfigTable
        {
            get { return _isConfigTable; }
            set { _isConfigTable = value; }
        }

        public bool IsSequence
        {
            get { return _sequence; }
            set { _sequence = value; }
        }

        public bool SelectNewId
        {
            get { return _selectNewId; }
            set { _selectNewId = value; }
        }

        public bool AutoIncrementPK
        {
            get { return _autoIncrementPK; }
            set { _autoIncrementPK = value; }
        }

        public String TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public String SequenceName
        {
            get { return _sequenceName; }
            set { _sequenceName = value; }
        }

        public String PrimaryKeyColumn
        {
            get { return _primaryKeyColumn; }
            set { _primaryKeyColumn = value; }
        }

        public DataSet Ds
        {
            get { return _ds; }
            set { _ds = value; }
        }

        public IDictionary<long, long> Ids
        {
            get { return _ids; }
            set { _ids = value; }
        }

        public IDictionary<String, ForeignKeyVO> ForeignKeys
        {
            get { return _foreignKeys; }
            set { _foreignKeys = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Resolves to the params overload with an empty fks array. The result is a null primary
        /// key, IsSequence false, SequenceName equal to tableName and no foreign keys.
        /// </summary>
        public ExportTableVO(String tableName)
            : this(tableName, null)
        {
        }

        /// <summary>
        /// Base constructor used by all the others. SequenceName defaults to tableName, so
        /// ("ORDERS", "ID") gets the sequence name "ORDERS".
        /// </summary>
        public ExportTableVO(String tableName, String primaryKey, params ForeignKeyVO[] fks)
        {
            _tableName = tableName;
            _primaryKeyColumn = primaryKey;
            _sequenceName = tableName;
            // A table without a primary key column gets no sequence.
            if (primaryKey == null)
            {
                _sequence = false;
            }

            // Guards against a caller passing null explicitly as the whole array.
            if (fks != null)
            {
                foreach (ForeignKeyVO fk in fks)
                    _foreignKeys[fk.ForeignKeyColumn] = fk;
            }
        }

        public ExportTableVO(String tableName, String primaryKey, String sequenceName, params ForeignKeyVO[] fks)
            : this(tableName, primaryKey, fks)
        {
            // Overwrites the tableName default set by the chained constructor. IsSequence still
            // depends only on primaryKey.
            _sequenceName = sequenceName;
        }

        /// <summary>
        /// With a bool third, ("T", "ID", false) resolves here and not to the sequenceName
        /// overload.
        /// </summary>
        public ExportTableVO(String tableName, String primaryKey, bool autoIncrementPK, params ForeignKeyVO[] fks)
            : this(tableName, primaryKey, fks)
        {
            _autoIncrementPK = autoIncrementPK;
        }

        public ExportTableVO(String tableName, String primaryKey, bool autoIncrementPK, bool isConfigTable, params ForeignKeyVO[] fks)
            : this(tableName, primaryKey, fks)
        {
            _autoIncrementPK = autoIncrementPK;
            _isConfigTable = isConfigTable;
        }


        /// <summary>
        /// Putting selectNewId first keeps this signature apart from the overloads that take
        /// autoIncrementPK third.
        /// </summary>
        public ExportTableVO(bool selectNewId, String tableName, String primaryKey, params ForeignKeyVO[] fks)
            : this(tableName, primaryKey, fks)
        {
            _selectNewId = selectNewId;
        }

        public ExportTableVO(bool selectNewId, String tableName, String primaryKey, bool isConfigTable, params ForeignKeyVO[] fks)
            : this(tableName, primaryKey, fks)
        {
            _selectNewId = selectNewId;
            _isConfigTable = isConfigTable;
        }

        #endregion

    }

    /// <summary>
    /// Describes one foreign key column, the table and column it references, and whether the column
    /// may be null.
    /// </summary>
    public class ForeignKeyVO
    {
        private String _foreignKeyColumn;
        private String _primaryKeyTable;
        private String _primaryKeyColumn;
        /// <summary>
        /// Defaults to true and stays true when the three-argument constructor is used.
        /// </summary>
        private bool _allowNull = true;

        #region Constructors

        public ForeignKeyVO(String fkColumn, String pkTable, String pkColumn, bool allowNull)
        {
            _foreignKeyColumn = fkColumn;
            _primaryKeyTable = pkTable;
            _primaryKeyColumn = pkColumn;
            _allowNull = allowNull;
        }

        /// <summary>
        /// Leaves AllowNull at its default of true.
        /// </summary>
        public ForeignKeyVO(String fkColumn, String pkTable, String pkColumn)
        {
            _foreignKeyColumn = fkColumn;
            _primaryKeyTable = pkTable;
            _primaryKeyColumn = pkColumn;
        }

        #endregion

        #region Properties

        public String ForeignKeyColumn
        {
            get { return _foreignKeyColumn; }
            set { _foreignKeyColumn = value; }
        }

        public String PrimaryKeyTable
        {
            get { return _primaryKeyTable; }
            set { _primaryKeyTable = value; }
        }

        public String PrimaryKeyColumn
        {
            get { return _primaryKeyColumn; }
            set { _primaryKeyColumn = value; }
        }

        public bool AllowNull
        {
            get { return _allowNull; }
            set { _allowNull = value; }
        }

        #endregion
    }

    /// <summary>
    /// Carries the SQL texts and the row limit for a select, stored exactly as given with no
    /// checks.
    /// </summary>
    public class DataTableToSelect
    {
        #region attributes

        private String _sqlForMaxAndMin;
        private String _sqlForRange;
        private String _sqlForCountTotal;
        private int _maxRegistersInSelect;

        #endregion attributes

        #region properties
      
        public String SqlForCountTotal
        {
            get { return _sqlForCountTotal; }
            set { _sqlForCountTotal = value; }
        }
 
        public String SqlForMaxAndMin
        {
            get { return _sqlForMaxAndMin; }
            set { _sqlForMaxAndMin = value; }
        }

        public String SqlForRange
        {
            get { return _sqlForRange; }
            set { _sqlForRange = value; }
        }

        public int MaxRegistersInSelect
        {
            get { return _maxRegistersInSelect; }
            set { _maxRegistersInSelect = value; }
        }
#endregion properties

        /// <summary>
        /// The argument order differs from the property order: sqlForMaxAndMin comes second,
        /// sqlForRange third, and sqlForCount, which fills SqlForCountTotal, comes last.
        /// </summary>
        public DataTableToSelect(int maxRegistersInSelect, String sqlForMaxAndMin, String sqlForRange, String sqlForCount)
        {
            _maxRegistersInSelect = maxRegistersInSelect;
            _sqlForMaxAndMin = sqlForMaxAndMin;
            _sqlForRange = sqlForRange;
            _sqlForCountTotal = sqlForCount;
        }
    }

}
