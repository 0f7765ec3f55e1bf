/*
 * Factory contract: GetKey names the DAO entry, and GetIDatabaseDAO returns an instance for it.
 */
namespace JalvaTec.eForms.PowerBIReport.Core.DAO
{
    public interface IDataBaseDAOCreate
    {
        string GetKey();

        IDataBaseDAO GetIDatabaseDAO();
    }
}
