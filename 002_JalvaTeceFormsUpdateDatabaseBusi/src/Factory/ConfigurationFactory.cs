/*
 * Builds the provider-specific UpdateDatabaseConfiguration from a numeric database type: 2 for SQL
 * Server, 3 for Oracle, 4 for Informix. GetUpdateConfiguration reads the version and patch already
 * recorded in the database and narrows the version list when a target patch is given.
 * GetUpdateConfigurationCertificate skips the database read and takes the current version and
 * patch from its arguments.
 */
using JalvaTec.eForms.UpdateDatabase.Business.Commands;
using JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateColdCommands;
using JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateDatabaseCommands;
using JalvaTec.eForms.UpdateDatabase.Business.Core;
using log4net;

using System;
using System.Linq;

namespace JalvaTec.eForms.UpdateDatabase.Business.Factory
{
    public class ConfigurationFactory
    {
        /// <summary>
        /// Static, so each constructor call replaces the logger used by every instance.
        /// </summary>
        private static ILog _log = null;

        public ConfigurationFactory(ILog log)
        {
            _log = log;
        }

        public UpdateDatabaseConfiguration GetUpdateConfiguration(int dbType, string connectionString, int toVersion = 0, int toPatch = 0)
        {
            try
            {
                UpdateDatabaseConfiguration config = null;
                // Any other dbType leaves config null, so the next use of config throws and is
                // logged and rethrown by the catch below.
                switch (dbType)
                {
                    case 2:
                        config = new SqlServerDatabaseConfiguration
                        {
                            ConnectionString = connectionString
                        };
                        // SQL Server and Informix configurations get an extra DbConnectionHelper
                        // step before the version read; Oracle does not.
                        DbConnectionHelper.ChangeSQLFileGroups(config);
                        break;
                    case 3:
                        config = new OracleDatabaseConfiguration
                        {
                            ConnectionString = connectionString
                        };
                        break;
                    case 4:
                        config = new InformixDatabaseConfiguration
                        {
                            ConnectionString = connectionString
                        };
                        DbConnectionHelper.ChangeInformixInstance(config);
                        break;
                }

                _log.Info("Consultando o patch atual");
                // Index 0 holds the version and index 1 the patch; a null list or missing entries
                // give 0. For example, [7] means version 7, patch 0.
                var actualPatch = DbConnectionHelper.GetActualVersionInDatabase(config);
                config.ToPatch = toPatch;
                config.ToVersion = toVersion;
                config.ActualVersion = actualPatch?.Count > 0 ? actualPatch[0] : 0;
                config.ActualPatchVersion = actualPatch?.Count > 1 ? actualPatch[1] : 0;
                // With toPatch 0 all versions are kept. Otherwise only toVersion's patches
                // 1..toPatch remain; for example, toVersion 9 and toPatch 3 keep v9 p1 to p3 and
                // drop v9 p0, v9 p4 and every other version.
                config.ConnectorVersions = toPatch == 0 ? config.ConnectorVersions : config.ConnectorVersions.Where(x => x.VersionNumber == toVersion && x.PatchNumber <= toPatch && x.PatchNumber > 0).ToList();

                _log.Info($"Patch atual encontrado no banco {config.ActualPatchVersion}");
                _log.Info($"Versão atual encontrado no banco {config.ActualVersion}");

                return config;
            }
            catch (Exception ex)
            {
                _log.Error("Erro na criação das configurações " + ex.Message.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Does not touch the database; an unknown dbType leaves config null, and the first
        /// assignment below then throws.
        /// </summary>
        public static UpdateDatabaseConfiguration GetUpdateConfigurationCertificate(
            int dbType, string connectionStringCertificate, int toVersion, int actualVersion, int toPatch = 0, int actualPatch = 0)
        {
            UpdateDatabaseConfiguration config = null;
            switch (dbType)
            {
                case 2:
                    config = new SqlServerCertificateConfiguration
                    {
                        ConnectionString = connectionStringCertificate
                    };
                    break;
                case 3:
                    config = new OracleCertificateConfiguration
                    {
                        ConnectionString = connectionStringCertificate
                    };
                    break;
                case 4:
                    config = new InformixCertificateConfiguration
                    {
                        ConnectionString = connectionStringCertificate
                    };
                    break;
            }
            config.ToVersion = toVersion;
            config.ActualVersion = actualVersion;
            config.ToPatch = toPatch;
            config.ActualPatchVersion = actualPatch;


            return config;
        }
    }
}
