namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.Modal
{
    /// <summary>
    /// Classe que controla o modal de Aquaviario
    /// </summary>
    public class WayWaterModalVO : ModalDataVO
    {
        /// <summary>
        /// Quantidade dos containers que serão impressos na primeira pagina
        /// </summary>
        public int NumDocContainersFirstPage { get; set; }

        /// <summary>
        /// Quantidade dos containers que serão impressos na segunda pagina
        /// </summary>
        public int NumDocContainersSecondPage { get; set; }

        /// <summary>
        /// These are the duplex counterparts of the two limits above, and they stay 0 until
        /// configured.
        /// </summary>
        public int NumDocContainersFirstPageDuplex { get; set; }

        public int NumDocContainersSecondPageDuplex { get; set; }
    }
}
