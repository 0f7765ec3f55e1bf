namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal_MDFe
{
    /// <summary>
    /// Classe que controla o modal de ferroviario particular
    /// </summary>
    public class MDFeRailRoadModalVO : MDFeModalDataVO
    {
        /// <summary>
        /// Quantidade dos vagoes/containers que serão impressos na primeira pagina
        /// </summary>
        public int QtdWagonsFirstPage { get; set; }

        /// <summary>
        /// Quantidade dos vagoes/containers que serão impressos na segunda pagina
        /// </summary>
        public int QtdWagonsSecondPage { get; set; }
    }
}
