namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    //Este vo existe apenas para a Road Modal Support System, onde temos NFes/CTes Fractionados e Fechados misturados
    public class ClosedBurdenVO : ModalDataVO
    {
    }
}
