/*
 * Carries what ApplicationContext needs: the configuration locations, connection string, provider
 * kind and optional log4net file path. It also holds the table of Spring provider names, indexed
 * by provider kind.
 */
#region Imports

using JalvaTec.eForms.New.Core.Enum;
using System.Collections.Generic;

#endregion

namespace JalvaTec.eForms.New.SpringContext.Application
{
    public class ApplicationContextData
    {

        #region Public Properties

        public List<string> ConfigurationLocations
        {
            get;
            set;
        }

        public string ConnectionString
        {
            get;
            set;
        }

        public DBProvidersEnum DBProviderKind
        {
            get;
            set;
        }

        public string LogPath
        {
            get;
            set;
        }

        #endregion

        #region Internal Fields

        /// <summary>
        /// Order matters: ApplicationContext casts DBProviderKind to byte and reads this array, so
        /// entry 0 is "None" and entry 2 is "SqlServer-2.0".
        /// </summary>
        public readonly string[] DBProvidersName;

        #endregion

        #region Constructors

        public ApplicationContextData()
        {
            // Starts empty, though SpringContextManager replaces it with a list of its own.
            ConfigurationLocations = new List<string>();
            DBProvidersName = new string[] {
                "None",
                "Firebird",
                "SqlServer-2.0",
                "OracleClient-2.0",
                "DB2-9.1.0.2",
                "IfxDRDA-9.0.0.2",
                "MySql"
            };
        }
        #endregion
    }
}
