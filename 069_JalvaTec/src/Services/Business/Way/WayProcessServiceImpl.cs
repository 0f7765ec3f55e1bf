/*
 * Service layer for "way" processing: it validates way connection and field settings, and hands
 * data work to the way-process DAO taken from the shared `DatabaseContext` provider. Most database
 * methods create their own connection, and the writing ones open a transaction, call one DAO
 * method and commit only if that call returns without throwing. `InsertChildren` is the one
 * multi-step flow: it prepares insert, update and status-change commands once, then runs them for
 * each child row inside one transaction. No state is kept between calls, so callers can use these
 * methods in any order.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Core.DAL;
using System;
using System.Collections.Generic;
using JalvaTec.Util;
using System.Data;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.VO.Job;

using System.Data.OracleClient;

namespace JalvaTec.Services.Business.Way
{
    /// <summary>
    /// Has no fields. Each database method gets the provider and builds its own connection and DAO,
    /// so no connection or transaction is shared between calls.
    /// </summary>
    public class WayProcessServiceImpl : IWayProcessService, IBusinessService
    {
        /// <summary>
        /// Adds the DAO's documents to the caller's dictionary, keyed by WayId. Existing lists are
        /// appended to, not replaced, so repeated calls on the same dictionary add to it. The
        /// connection is handed to the DAO without being opened here.
        /// </summary>
        public void FindWayDocuments(IDictionary<long, List<WayDocumentVO>> _documents)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn);
                List<WayDocumentVO> documents = new List<WayDocumentVO>();

                // Each document is placed by a dictionary lookup, so grouping works whatever order
                // the DAO returns. Within each list, documents keep the order the DAO gave.
                wayProcessDAO.FindWayDocumentsOrderedByWay(documents);

                foreach (WayDocumentVO it in documents)
                {
                    List<WayDocumentVO> documentsWay;
                    // Example: documents with WayId 5, 5, 7 on an empty dictionary give {5:
                    // [first, second], 7: [third]}.
                    if (!_documents.TryGetValue(it.WayId, out documentsWay))
                    {
                        documentsWay = new List<WayDocumentVO>();
                        _documents[it.WayId] = documentsWay;
                    }
                    documentsWay.Add(it);
                }
            }
        }

        /// <summary>
        /// Passes null as the connection, so this method creates and opens none.
        /// </summary>
        public void MountAllSQLData(WayConnectionVO wcvo)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, null);

            wayProcessDAO.MountAllSQLData(wcvo);
        }

        /// <summary>
        /// Returns the id the DAO finds for the hash code. The lookup runs inside a transaction
        /// that is committed only when the DAO call returns normally.
        /// </summary>
        public long FindWayByHashCode(int hashcode, WayConnectionVO wcvo)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                provider.OpenConnection(cn);
                IDbTransaction trans;

                // The OracleClient provider does not accept ReadUncommitted, so Oracle uses the
                // provider's default isolation. Other databases read uncommitted rows, so the
                // lookup can see master rows that other transactions have not yet committed.
                if (cn is OracleConnection)
                    trans = provider.BeginTransaction(cn);
                else
                    trans = provider.BeginTransaction(cn, IsolationLevel.ReadUncommitted);

                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn, trans);
                long idWay = wayProcessDAO.FindWayByHashCode(hashcode, wcvo);
                provider.CommitTransaction(trans);
                return idWay;
            }
        }

        /// <summary>
        /// Inserts one master row in its own transaction and returns the id the DAO produces. That
        /// id is returned only after the commit.
        /// </summary>
        public long InsertMasterTable(int hashCode, WayDocumentVO wdvo, WayDocumentData wdd, WayConnectionVO wcvo)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                provider.OpenConnection(cn);
                IDbTransaction trans = provider.BeginTransaction(cn);
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn, trans);
                long idWay = wayProcessDAO.InsertMasterTable(hashCode, wdvo, wdd, wcvo);
                provider.CommitTransaction(trans);
                return idWay;
            }
        }

        /// <summary>
        /// Stores the error message for the given id, committed in its own transaction.
        /// </summary>
        public void SetErrorStatus(long id, string message)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                provider.OpenConnection(cn);
                IDbTransaction trans = provider.BeginTransaction(cn);
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn, trans);

                wayProcessDAO.SetErrorStatus(id, message);

                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Comparison for `List.Sort`: it orders children by WayRowId, ascending.
        /// </summary>
        private int CompareChild(WayChildInsertVO source, WayChildInsertVO dest)
        {
            return source.WayRowId.CompareTo(dest.WayRowId);
        }

        /// <summary>
        /// Writes every child row and its status change in one transaction. The caller's list is
        /// sorted in place. An empty list throws at `children[0]` before any command is prepared.
        /// </summary>
        public void InsertChildren(List<WayChildInsertVO> children, WayConnectionVO wcvo)
        {
            // Sorting by WayRowId puts children of the same master row next to each other. The
            // loop's rowId tracking depends on this, because a change in WayRowId marks the start
            // of a new group.
            children.Sort(CompareChild);

            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                provider.OpenConnection(cn);
                IDbTransaction trans = provider.BeginTransaction(cn);

                // The first child's Fields set the parameter layout for every row. Each child must
                // therefore have at least as many fields as the first, in the same column order,
                // or `param[i + 2]` goes out of range or binds the wrong column.
                WayChildInsertVO wciv = children[0];
                long rowId = wciv.WayRowId;
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn, trans);
                ILogDocumentDAO logDocumentDAO = (ILogDocumentDAO)provider.GetDAO(DAOConst.LogDocumentDAO, cn, trans);

                // The insert and update SQL are prepared the same way and run with the same
                // parameter set. Both statements must therefore use the MASTERID, LOGDOCID and
                // column-named parameters built below.
                IDbCommand command = wayProcessDAO.PrepareInsertChildTable(wcvo.InsertChildSQLData);
                IDbCommand command2 = wayProcessDAO.PrepareInsertChildTable(wcvo.UpdateChildSQLData);

                DataBaseParameters param = new DataBaseParameters();

                // The 0 and null starting values are placeholders. The loop overwrites every value
                // before each execution.
                param.Add(provider.CreateParameter("MASTERID", 0, ParameterDirection.Input, DbType.Int64));
                param.Add(provider.CreateParameter("LOGDOCID", 0, ParameterDirection.Input, DbType.Int64));

                foreach (WayInnerData data in wciv.Fields)
                {
                    param.Add(provider.CreateParameter(data.ColumnName, null, ParameterDirection.Input, data.Type));
                }

                // The status-change command takes a single ID parameter, which is set to each
                // child's WayDocumentId.
                IDbCommand commandStatusChange = wayProcessDAO.PrepareStatusChange();

                DataBaseParameters statusparam = new DataBaseParameters();


                statusparam.Add(provider.CreateParameter("ID", 0, ParameterDirection.Input, DbType.Int64));

                // The commit comes only after every child is written. The finally block disposes
                // all three prepared commands whether the loop finishes or throws.
                try
                {
                    int qtdDocs = 0;
                    foreach (WayChildInsertVO it in children)
                    {
                        param[0].Value = it.WayRowId;
                        param[1].Value = it.LogDocId;

                        for (int i = 0; i < it.Fields.Count; ++i)
                        {
                            param[i + 2].Value = it.Fields[i].Value;
                        }

                        // The DAO's existence check picks the command for each child: the insert
                        // SQL for a new child row, the update SQL for one that already exists.
                        if (!wayProcessDAO.CheckChildExists(it, wcvo))
                            wayProcessDAO.ExecutePreparedCommand(command, param);
                        else
                            wayProcessDAO.ExecutePreparedCommand(command2, param);

                        statusparam[0].Value = it.WayDocumentId;

                        wayProcessDAO.ExecutePreparedCommand(commandStatusChange, statusparam);

                        if (rowId != it.WayRowId)
                        {
                            rowId = it.WayRowId;
                            qtdDocs = 0;
                        }
                        if (logDocumentDAO.GetParentLogDocId(it.LogDocId) == -1)
                            qtdDocs++;
                    }
                    provider.CommitTransaction(trans);
                }
                finally
                {
                    command.Dispose();
                    command2.Dispose();
                    commandStatusChange.Dispose();
                }
            }
        }

        /// <summary>
        /// Checks a connection's settings in a fixed order and throws a BusinessException with the
        /// message for the first rule broken. Only that first message reaches the caller.
        /// </summary>
        public void CheckWayConnection(WayConnectionVO wayConnection)
        {
            if (string.IsNullOrEmpty(wayConnection.name))
            {
                throw new BusinessException("Nome da conexão de impressão controlada não pode estar em branco");
            }

            if (string.IsNullOrEmpty(wayConnection.MasterTableName))
            {
                throw new BusinessException("Nome da tabela mestre da impressão controlada não pode estar em branco");
            }

            // `validateBDorTable` returning true means the name is rejected. That is the case
            // where the message asks for letters, digits and "_" with a leading letter.
            if (uUtil.validateBDorTable(wayConnection.MasterTableName))
            {
                throw new BusinessException("O nome da tabela está inválido, utilize letras, números e o símbolo \"_\", o 1º digito deve ser letra");
            }

            if (wayConnection.MasterTableName!=null && wayConnection.MasterTableName.Length > 18)
            {
                throw new BusinessException("O nome da tabela está inválido, o campo terá seu tamanho máximo de 18 caracteres");
            }

            if (string.IsNullOrEmpty(wayConnection.ChildTableName))
            {
                throw new BusinessException("Nome da tabela filha da impressão controlada não pode estar em branco");
            }

            if (uUtil.validateBDorTable(wayConnection.ChildTableName))
            {
                throw new BusinessException("O nome da tabela está inválido, utilize letras, números e o símbolo \"_\", o 1º digito deve ser letra");
            }

            if (wayConnection.ChildTableName != null && wayConnection.ChildTableName.Length > 18)
            {
                throw new BusinessException("O nome da tabela está inválido, o campo terá seu tamanho máximo de 18 caracteres");
            }

            // `Equals` is case-sensitive here, so "WAY_M" and "way_m" are not treated as the same
            // name.
            if (wayConnection.MasterTableName.Equals(wayConnection.ChildTableName))
            {
                throw new BusinessException("O nome das tabelas de agrupamento e de sequência não podem ser iguais.");
            }

            // An empty field list is rejected here, before the loop, so the loop always has at
            // least one field to check.
            if (wayConnection.WayFields.Count == 0)
            {
                throw new BusinessException("É necessário informar pelo menos um campo de agrupamento e um campo de sequência");
            }

            TORRELIOWayFieldVO masterField = null;
            TORRELIOWayFieldVO childField = null;
            // Counts PrintSequence fields. Example: fields [Group, PrintSequence, PrintSequence]
            // set childField and give nSequenceFields = 2, so the check below throws "only one".
            int nSequenceFields = 0;
            // Each field is checked against the whole list with itself as originalField, so it is
            // not counted as its own duplicate. Field-level errors therefore come before the group
            // and sequence rules below.
            foreach (TORRELIOWayFieldVO field in wayConnection.WayFields)
            {
                CheckWayField(field, field, wayConnection.WayFields);

                if (field.FieldType == WayFieldType.Group)
                    masterField = field;
                if (field.FieldType == WayFieldType.PrintSequence)
                {
                    childField = field;
                    nSequenceFields++;
                }
            }

            if (masterField == null)
            {
                throw new BusinessException("É necessário informar pelo menos um campo de agrupamento");
            }
            if (childField == null)
            {
                throw new BusinessException("É necessário informar um campo de sequencia");
            }
            if (nSequenceFields > 1)
            {
                throw new BusinessException("Pode ser informado apenas um campo de sequencia");
            }

        }

        /// <summary>
        /// Opens a connection and returns the DAO's answer for the table name, without a
        /// transaction.
        /// </summary>
        public bool CheckWayRegisterNumber(string tableName)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                provider.OpenConnection(cn);
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn);
                return wayProcessDAO.CheckWayRegisterNumber(tableName);
            }
        }

        /// <summary>
        /// Checks one field against the rest of its list. originalField is the list entry that
        /// should not count as a duplicate of itself. Display name is required for every field type
        /// except PrintSequence.
        /// </summary>
        public void CheckWayField(TORRELIOWayFieldVO field, TORRELIOWayFieldVO originalField, List<TORRELIOWayFieldVO> fields)
        {
            if (string.IsNullOrEmpty(field.FieldName))
            {
                throw new BusinessException("Nome do campo não pode estar em branco");
            }

            if (string.IsNullOrEmpty(field.ColumnName))
            {
                throw new BusinessException("Nome do campo da base de dados não pode estar em branco");
            }

            if (uUtil.validateBDorTable(field.ColumnName))
            {
                throw new BusinessException("O nome da coluna está inválido, utilize letras, números e o símbolo \"_\", o 1º digito deve ser letra");
            }

            if (field.ColumnName != null && field.ColumnName.Length > 19)
            {
                throw new BusinessException("O nome da coluna está inválido, o campo terá seu tamanho máximo de 19 caracteres");
            }
            if (field.FieldType != WayFieldType.PrintSequence)
            {
                if (string.IsNullOrEmpty(field.DisplayName))
                    throw new BusinessException("Nome de apresentação do campo não pode estar em branco");
            }

            // Field names are compared exactly, with case. Both branches below throw the same
            // message, so any other entry with the same name is rejected, whether or not
            // originalField is null.
            int countFieldName = CountFieldTimes(field.FieldName, originalField, fields, true);

            if (originalField==null && countFieldName > 0)
            {
                throw new BusinessException("Nome do campo já existe");
            }
            else if (countFieldName > 0)
            {
                throw new BusinessException("Nome do campo já existe");
            }

            // Column names are compared in upper case on both sides, so "Cod" and "COD" collide.
            // Every list entry therefore needs a non-null ColumnName.
            countFieldName = CountFieldTimes(field.ColumnName.ToUpper(), originalField, fields, false);

            if (originalField == null && countFieldName > 0)
            {
                throw new BusinessException("Nome da coluna já existe");
            }
            else if (countFieldName > 0)
            {
                throw new BusinessException("Nome da coluna já existe");
            }

            if (field.FieldType == WayFieldType.Counter)
            {
                // `VerifyFielExists` counts every list entry of the same type, including this
                // field itself when it is in the list. More than one Counter therefore throws.
                if (VerifyFielExists(field, fields))
                {
                    throw new BusinessException("Não deve haver mais de um campo do tipo 'Contador' para a mesma conexão");
                }
            }
        }

        /// <summary>
        /// Counts list entries whose name matches `name`, skipping the entry that is the same
        /// object as originalField. The skip is a reference comparison, not a value comparison.
        /// Example: A and B both named "x", checking A with originalField A, gives 1.
        /// </summary>
        private int CountFieldTimes(string name, TORRELIOWayFieldVO originalField, List<TORRELIOWayFieldVO> fields, bool fieldName)
        {
            int count=0;
            foreach (TORRELIOWayFieldVO it in fields)
            {
                string fieldToCompare = (fieldName) ? it.FieldName : it.ColumnName.ToUpper();
                if (fieldToCompare.Equals(name))
                {
                    if (originalField != it)
                        count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns true when more than one entry in the list has the same FieldType as the given
        /// field. A field that is a list member counts once toward that total.
        /// </summary>
        private bool VerifyFielExists(TORRELIOWayFieldVO originalField, List<TORRELIOWayFieldVO> fields)
        {
            int count = 0;
            foreach (TORRELIOWayFieldVO torrelio in fields)
            {

                if (originalField.FieldType == torrelio.FieldType)
                {
                    count++;
                }
            }
            if (count > 1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Opens a connection and returns whether the DAO reports the table as present, without a
        /// transaction.
        /// </summary>
        public bool FindWayTable(string tableName)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                provider.OpenConnection(cn);
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn);
                return wayProcessDAO.FindWayTable(tableName);
            }
        }

        /// <summary>
        /// Builds the master table from the connection settings, inside a transaction that is
        /// committed after the DAO returns.
        /// </summary>
        public void CreateMasterWayTable(WayConnectionVO way)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                provider.OpenConnection(cn);
                IDbTransaction trans = provider.BeginTransaction(cn);
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn, trans);
                wayProcessDAO.CreateMasterWayTable(way);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Same flow as `CreateMasterWayTable`, but the DAO builds the child table.
        /// </summary>
        public void CreateChildWayTable(WayConnectionVO way)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                provider.OpenConnection(cn);
                IDbTransaction trans = provider.BeginTransaction(cn);
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn, trans);
                wayProcessDAO.CreateChildWayTable(way);
                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Gives the DAO an unopened connection and no transaction, and returns the master id it
        /// finds for the log document.
        /// </summary>
        public long GetMasterIDByLogDocID(WayConnectionVO way, long logDocID)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cn = provider.CreateConnection())
            {
                IWayProcessDAO wayProcessDAO = (IWayProcessDAO)provider.GetDAO(DAOConst.WayProcessDAO, cn);
                return wayProcessDAO.GetMasterIDByLogDocID(way, logDocID);
            }
        }
    }
}
