/*
 * Service over ColdConnectionVO entities. It adds one lookup that takes a table name and a
 * document key as strings and returns a ProcessVO.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Cold
{
    /// <summary>
    /// Cold Connection Service, as ColdConnectionServiceImpl (015) implements it.
    /// </summary>
    public interface IColdConnectionService : IServiceBase<ColdConnectionVO>
    {
        ProcessVO GetDocumentInCold(string tableName, string documentKey);
    }
}
