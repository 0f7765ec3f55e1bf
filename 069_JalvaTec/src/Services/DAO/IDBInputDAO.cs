/*
 * Declares, without implementing them, the operations for reading and maintaining rows in input
 * tables whose names are passed on each call: fetching rows by job key, marking them processed,
 * inserting rows, and deleting by retention days. It extends IDatabaseDAO and exposes a settable
 * IProvider.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using JalvaTec.eForms.Util;
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;

namespace JalvaTec.Services.DAO
{
  internal interface IDBInputDAO : IDatabaseDAO
  {
    DataSet RetrieveRows(string tableName, string jobKey);

    DataSet RetrieveRows(string tableName, List<string> jobKeys);

    void SetProcessed(int id, string tableName);

    /// <summary>
    /// Batch form of SetProcessed that takes long ids, whereas the single-row overload takes an int
    /// id.
    /// </summary>
    void SetProcessed(List<long> idList, string tableName);

    void TestConnection(string tableName);

    void InsertDataRow(string tableName, string document, int status, string job, string user, int kind, Encoding encoding);

    DataSet GetDocument(string query);

    bool HasInsertDateColumn(string tableName);

    bool ExecuteDDLCommand(string command);

    long GetMiddleValue(string tableName, long v1, long v2);

    DataSet GetById(string tableName, long id);

    /// <summary>
    /// Deletes the specified table within the retention day limit.
    /// </summary>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="retentionDays">The retention days.</param>
    /// <param name="maxRegs"></param>
    /// <returns>The amount of record deleted</returns>
    long Delete(string tableName, long retentionDays, long maxRegs);

    void SetInsertDate(string tableName, long id, DateTime dateTime);

    /// <summary>
    /// Takes the same table name and retention days as Delete, but without the maxRegs limit.
    /// </summary>
    long GetTotalToExclude(string tableName, long retentionDays);

    bool HasUpdatedToProcessed(List<long> idList, string tableName);

    IProvider DefaultProvider { get; set; }
  }
}
