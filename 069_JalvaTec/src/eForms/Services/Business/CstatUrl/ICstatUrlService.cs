/*
 * Declares one method that loads an int-to-string map from a database table the caller names.
 */
using System.Collections.Generic;
using JalvaTec.Core.Service;

namespace JalvaTec.eForms.Services.Business.CstatUrl
{
    public interface ICstatUrlService : IBusinessService
    {
        IDictionary<int, string> GetUrlFromDatabase(string tableName);
    }
}
