using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    /// <summary>
    /// Classe responsável por persitir as séries de contingência
    /// </summary>
    public class IfxContingencySeriesDAOImpl : AbstractContingencySeriesDAOImpl
    {
        public IfxContingencySeriesDAOImpl()
        {
            
        }
        
    }
}
