/*
 * Informix variant of the cold file generator instance DAO; it adds only an empty public
 * constructor to its base class.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxColdFileGeneratorInstanceDAOImpl : AbstractColdFileGeneratorInstanceDAOImpl
    {
        public IfxColdFileGeneratorInstanceDAOImpl()
        {
            
        }
    }
}
