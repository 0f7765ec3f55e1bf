namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    /// <summary>
    /// Classe que guarda todas as propriedades que o modal precisará para preencher corretamente o boleto
    /// </summary>
    public class ModalDataVO
    {
        /// <summary>
        /// Nome do arquivo que será utilizado
        /// </summary>
        public string FileName { get; set; }

        public string SecondFileName { get; set; }

        /// <summary>
        /// Each limit group has four slots: first and second page, single-sided and duplex. A slot
        /// that is never set stays 0.
        /// </summary>
        public int DocOriginNumberItemsFirstPage { get; set; }
        public int DocOriginNumberItemsSecondPage { get; set; }
        public int DocOriginNumberItemsFirstPageDuplex { get; set; }
        public int DocOriginNumberItemsSecondPageDuplex { get; set; }
    }
}
