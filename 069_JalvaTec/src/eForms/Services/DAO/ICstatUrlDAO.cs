/*
 * Loads a map from int to url string out of the table the caller names.
 */
using JalvaTec.Core.DAO;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    public interface ICstatUrlDAO
    {
        IDictionary<int, string> GetUrlFromDatabase(string tableName);

    }
}
