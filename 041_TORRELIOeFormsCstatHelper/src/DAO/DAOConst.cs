/*
 * Holds one shared string key, "cstatUrl.dao", as a read-only static field.
 */
namespace TORRELIO.eForms.CstatHelper.DAO
{
    public class DAOConst
    {
        public static readonly string CstatUrlDAO = "cstatUrl.dao";
    }
}
