/*
 * Supplies a fixed list of nine table names that the connector treats as critical.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Util
{
    public static class MaintenanceHelper
    {
        /// <summary>
        /// Retorna uma lista contendo os nomes das tabelas críticas do conector
        /// </summary>
        /// <returns></returns>
        public static List<string> GetConnectorCriticalTables()
        {
            // A new list is built on each call, so a caller may add or remove entries without
            // changing what later calls return.
            List<string> tableList = new List<string>() {  "TBLOGDOCUMENT",
                                                           "TBPROCESS",
                                                           "TBPROCESSDATA",
                                                           "TBLOGDOCUMENTSTATUS",
                                                           "TBLOGDOCMESSAGE",
                                                           "TBSTATISTICS",
                                                           "TBLOT",
                                                           "TBLOTS",
                                                           "TBEVENT"
            };
            return tableList;
        }
    }
}
