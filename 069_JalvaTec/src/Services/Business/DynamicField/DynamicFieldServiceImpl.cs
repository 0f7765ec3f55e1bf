/*
 * Stores, updates, removes and reads dynamic field definitions through the dynamic field DAO, and
 * validates a definition and its fields before they are saved. Every data method takes the shared
 * provider from DatabaseContext, creates a connection in a using block and gets the DAO bound to
 * it. The write methods also open the connection and pass a transaction, which they commit after
 * the single DAO call. Only UpdateDynamicField then pushes the changed definition into the
 * outgoing and entry document caches. The two Check methods touch no database and report a broken
 * rule by throwing BusinessException with a user-facing message.
 */
using System.Data;
using System.Xml;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO;
using JalvaTec.Services.DAO;

namespace JalvaTec.Services.Business.DynamicField
{
    public class DynamicFieldServiceImpl : IDynamicFieldService, IBusinessService
    {
        public void InsertDynamicField(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields objDynamicField)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                // The transaction is handed to GetDAO so the DAO's statements run inside it; if
                // the DAO throws, the commit below is skipped and the using block still disposes
                // the connection.
                IDbTransaction tran = provider.BeginTransaction(conn);
                IDynamicFieldDAO dao = (IDynamicFieldDAO)provider.GetDAO(DAOConst.DynamicFieldDAO, conn, tran);

                dao.InsertDynamicField(objDynamicField);
                provider.CommitTransaction(tran);
            }
        }

        public void RemoveDynamicField(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);
                IDynamicFieldDAO dao = (IDynamicFieldDAO)provider.GetDAO(DAOConst.DynamicFieldDAO, conn, tran);

                dao.RemoveDynamicField(id);
                provider.CommitTransaction(tran);
            }
        }

        public void UpdateDynamicField(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields objDynamicField)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                provider.OpenConnection(conn);
                IDbTransaction tran = provider.BeginTransaction(conn);
                IDynamicFieldDAO dao = (IDynamicFieldDAO)provider.GetDAO(DAOConst.DynamicFieldDAO, conn, tran);

                dao.UpdateDynamicField(objDynamicField);
                provider.CommitTransaction(tran);
            }
            // The caches are refreshed only after the commit and after the connection is disposed,
            // so a failed database update throws before either cache sees the new definition; the
            // out-document cache is updated before the entry-document cache.
            OutCacheUpdater.UpdateDynamicFields(objDynamicField);
            EntryCacheUpdater.UpdateDynamicFields(objDynamicField);
        }

        public void CheckFieldItem(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FieldBase field)
        {

            // The concrete type picks the checks: DynamicField needs a name and, when multi-line,
            // a wrapping rule; BreakField always needs a wrapping rule; any other FieldBase goes
            // straight to the PDF-name checks.
            if (field is JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicField dynamicField)
            {
                if (string.IsNullOrEmpty(dynamicField.FieldName))
                    throw new BusinessException("O nome do campo deve estar preenchido");
                
                if (dynamicField.MultipleLines)
                {
                    // A positive per-line character count or at least one non-blank break
                    // character is enough. Example: CharacterAmount 0 with BreakCharacters " "
                    // throws, while CharacterAmount 40 with empty BreakCharacters passes.
                    if (dynamicField.CharacterAmount <= 0 && string.IsNullOrWhiteSpace(dynamicField.BreakCharacters))
                        throw new BusinessException("O número de caracteres por linha deve ser um número maior que 0 ou deve ser informado os caracteres de quebra de linha");
                }
            }
            else if (field is JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.BreakField breakField)
            {
                if (breakField.CharacterAmount <= 0 && string.IsNullOrWhiteSpace(breakField.BreakCharacters))
                    throw new BusinessException("O número de caracteres por linha deve ser um número maior que 0 ou deve ser informado os caracteres de quebra de linha");
            }

            // Runs for every field type, including types neither branch above matched.
            if (string.IsNullOrEmpty(field.FieldPDF))
                throw new BusinessException("O nome do campo no PDF deve estar preenchido");

            try
            {
                // XmlConvert.VerifyName throws XmlException when the text is not a valid XML name,
                // for example one starting with a digit or containing a space; the returned string
                // is unused, because the call serves only as the test.
                string verifyNameResult = XmlConvert.VerifyName(field.FieldPDF);
            }
            catch (XmlException)
            {
                throw new BusinessException("O nome do campo no PDF contém caracteres inválidos");
            }
        }

        public DataSet FindAllDynamicFields()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                // No transaction is passed and the connection is not opened here. The DataSet is a
                // disconnected ADO.NET object, so it stays usable after the connection is
                // disposed.
                IDynamicFieldDAO dao = (IDynamicFieldDAO)provider.GetDAO(DAOConst.DynamicFieldDAO, conn);
                return dao.FindAllDynamicFields();
            }
        }

        public JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields FindDynamicFieldByCode(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection(null))
            {
                IDynamicFieldDAO dao = (IDynamicFieldDAO)provider.GetDAO(DAOConst.DynamicFieldDAO, conn);
                return dao.FindDynamicFieldByCode(id);
            }
        }

        public void CheckDynamicFieldDefinition(JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields definition)
        {
            if (string.IsNullOrEmpty(definition.Name))
                throw new BusinessException("O nome deve estar preenchido");

            bool containsDynamicField = false;

            // The loop stops at the first DynamicField or BreakField. A definition whose Fields
            // list is empty or holds only other field types fails the check below.
            foreach (JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FieldBase curField in definition.Fields)
            {
                if (curField is JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicField || 
                    curField is JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.BreakField)
                {
                    containsDynamicField = true;
                    break;
                }
            }

            if (containsDynamicField == false)
                throw new BusinessException("Ao menos um campo dinâmico ou de quebra deve ser adicionado");
        }
    }
}
