/*
 * Declares the table-copy operations of a database export on IDatabaseDAO. It reads and writes
 * ExportTableVO data and clears tables. It also pairs remove and insert calls for constraints,
 * identity insert and sequences. Count, column and min/max queries run over raw SQL with
 * DataBaseParameters, and connection strings are looked up by id.
 */
using System;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.ExportDatabaseConfig;
using System.Collections.Generic;
using JalvaTec.Core.DAL;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IExportDatabaseConfigDAO : IDatabaseDAO
    {
        void ReadData(ExportTableVO exportTable);

        void ReadData(ExportTableVO exportTable, string sql, DataBaseParameters parameters);
        
        /// <summary>
        /// Returns both bounds through out parameters rather than a result object.
        /// </summary>
        void GetMinAndMaxRegisters(string sql, DataBaseParameters parameters, out long min, out long max);

        /// <summary>
        /// prgBar is optional here but must be passed to SimpleWriteData below.
        /// </summary>
        void WriteData(ExportTableVO table, IDictionary<string, ExportTableVO> exportTables, IProgressBarObserver prgBar = null);

        void SimpleWriteData(ExportTableVO table, IDictionary<string, ExportTableVO> exportTables, IProgressBarObserver prgBar);

        void RemoveConstraints(ExportTableVO exportTable);

        void RemoveIdentityInsert(ExportTableVO exportTable);

        void RemoveSequence(ExportTableVO exportTable);
        
        void InsertSequence(ExportTableVO exportTable);

        void InsertIdentityInsert(ExportTableVO exportTable);

        void ClearData(ExportTableVO exportTable);

        void InsertConstraints(ExportTableVO exportTable);
        
        /// <summary>
        /// parameters defaults to null, so a query without parameters can be counted with just the
        /// SQL.
        /// </summary>
        Int32 GetCountFrom(string sql, DataBaseParameters parameters = null);

        String GetColumns(string sql, DataBaseParameters parameters);
        
        string getMatchingConnection(string id);

        String getMatchingSVCConnection(String id);

        bool isColdConnection(string id);
    }
}
