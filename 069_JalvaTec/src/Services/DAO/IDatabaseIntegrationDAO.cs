using System.Data.Common;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Core.DAO;
using JalvaTec.Core.DAL;

namespace JalvaTec.Services.DAO
{
  /// <summary>
  /// To work with database integration.
  /// </summary>
  internal interface IDatabaseIntegrationDAO : IDatabaseDAO
  {
    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey);
    
    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string documentKey, string controlId);
    
    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegrationSignature(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int UpdateDatabaseIntegrationSignature(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegrationZalsavik(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegrationEAC(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration);
    int AddDatabaseIntegrationDiplomata(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration);
    int AddDatabaseIntegrationNissei(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegrationVelretia(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegrationADM(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegrationNfeBrasil(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="databaseIntegration"></param>
    int AddDatabaseIntegrationWS(DatabaseIntegrationDataVO databaseIntegration, DatabaseIntegrationVO configDatabaseIntegration, DBIntegrationType type, string jobKey);

    /// <summary>
    /// Functions for database integration.
    /// </summary>
    /// <param name="documentId"></param>
    string GetJobKey(int documentId);

    /// <summary>
    /// Checks the connection to the database integration.
    /// </summary>
    /// <param name="configDatabaseIntegration">configDatabaseIntegration</param>
    /// <returns></returns>
    bool CheckConnection(DatabaseIntegrationVO configDatabaseIntegration);

    /// <summary>
    /// Read-write like the DefaultProvider on IDBInputDAO, so the provider can be replaced after
    /// creation.
    /// </summary>
    IProvider DefaultProvider { get; set; }
  }
}
