/*
 * Holds one static read-only string, PowerBIDAO, for shared use.
 */
namespace JalvaTec.eForms.PowerBIReport.DAO
{
    public class DAOConst
    {
         public static readonly string PowerBIDAO = "powerBI.dao";
    }
}
