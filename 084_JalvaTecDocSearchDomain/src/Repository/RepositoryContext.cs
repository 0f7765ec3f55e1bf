using JalvaTec.DocSearch.Domain.Helpers;

namespace JalvaTec.DocSearch.Domain.Repository
{
    /// <summary>
    /// Where one service keeps its requests: connection, engine and table. Built by the container
    /// from the configuration item (parameters connectionString, provider, tableName).
    /// </summary>
    public class RepositoryContext
    {
        public RepositoryContext(string connectionString, int provider, string tableName)
        {
            ConnectionString = connectionString;
            Provider = (DBProvidersEnum)provider;
            TableName = tableName;
        }

        public string ConnectionString { get; private set; }

        public DBProvidersEnum Provider { get; private set; }

        public string TableName { get; private set; }
    }
}
