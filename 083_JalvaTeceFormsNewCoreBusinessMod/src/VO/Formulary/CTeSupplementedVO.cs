using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Formulary
{
    /// <summary>
    /// CT-e supplemented-document layout, with file names and item counts per page. No constructor,
    /// so the counts default to 0.
    /// </summary>
    public class CTeSupplementedVO
    {
        #region - Nomes dos arquivos de formularios -

        /// <summary>
        /// Armazena o nome do arquivo de layout do cte.
        /// </summary>
        public String FileName { get; set; }

        /// <summary>
        /// Armazena o nome do arquivo de layout do cte na segunda página.
        /// </summary>
        public String SecondFileName { get; set; }

        #endregion

        #region - Itens por página -

        /// <summary>
        /// Armazena a quantidade de itens da primeira página.
        /// </summary>
        public int DocSupplementedNumberItemsFirstPage { get; set; }

        /// <summary>
        /// Armazena a quantidade de itens da segunda página.
        /// </summary>
        public int DocSupplementedNumberItemsSecondPage { get; set; }

        /// <summary>
        /// Armazena a quantidade de itens da primeira-página do prestador do cte.
        /// </summary>
        public int PrestNumberItemsFirstPage { get; set; }

        /// <summary>
        /// Armazena a quantidade de itens da segunda-página do prestador do cte.
        /// </summary>
        public int PrestNumberItemsSecondPage { get; set; }


        #region - Controlar impressão Duplex -

        /// <summary>
        /// Armazena a quantidade de itens da primeira página duplex impresso.
        /// </summary>
        public int DocSupplementedNumberItemsFirstPageDuplex { get; set; }

        /// <summary>
        /// Armazena a quantidade de itens da overflow página duplex impresso.
        /// </summary>
        public int DocSupplementedNumberItemsSecondPageDuplex { get; set; }

        /// <summary>
        /// Armazena a quantidade de itens do prestador da primeira página duplex impresso.
        /// </summary>
        public int PrestNumberItemsFirstPageDuplex { get; set; }

        /// <summary>
        /// Armazena a quantidade de itens do prestador da segunda página duplex impressa.
        /// </summary>
        public int PrestNumberItemsSecondPageDuplex { get; set; }
        #endregion

        #endregion
    }
}
