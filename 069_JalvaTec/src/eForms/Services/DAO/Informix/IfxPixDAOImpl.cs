using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    /// <summary>
    /// Implementação DAA para acesso ao banco de dados INFORMIX.
    /// </summary>	
    class IfxPixDAOImpl : AbstractPixDAOImpl
    {
    }
}
