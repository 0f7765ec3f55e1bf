using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.Core.DAO.Providers;

namespace JalvaTec.eForms.PowerBIReport.DAO
{
    /// <summary>
    /// Classe para registro dos Provedores dos bancos de dados.
    /// </summary>
    public class RegisterProviders
    {
        /// <summary>
        /// Registra os Provedores de acordo com o banco de dados.
        /// Os providers são inseridos em uma HashTable na DataBaseContext.
        /// </summary>
        public static void RegisterAllProviders()
        {
            // Each database type gets its own provider; these must be registered before a context
            // asks for one.
            DataBaseContext.RegisterProvider(DBProviderEnum.SQLServer, new PowerBISQLServerProvider());
            DataBaseContext.RegisterProvider(DBProviderEnum.Oracle, new PowerBIOracleProvider());
            DataBaseContext.RegisterProvider(DBProviderEnum.Informix, new PowerBIInformixProvider());
            DataBaseContext.RegisterProvider(DBProviderEnum.MySql, new PowerBIMySqlProvider());
        }
    }
}
