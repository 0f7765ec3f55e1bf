/*
 * SQL Server DAO for entry documents, with every member inherited from
 * AbstractEntryDocumentDAOImpl.
 */
using JalvaTec.eForms.Services.DAO.Core;


namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    class SQLEntryDocumentDAOImpl : AbstractEntryDocumentDAOImpl
    {

    }
    
}
