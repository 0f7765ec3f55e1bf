namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal_MDFe
{
    /// <summary>
    /// Classe que controla o modal de Rodoviario
    /// </summary>
    public class MDFeRoadModalVO : MDFeModalDataVO
    {
    }
}
