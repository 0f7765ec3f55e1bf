using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent
{
    /// <summary>
    /// Classe que descreve um agrupamento de TorrelioLinkComponents, que funcionam como "nós" do TorrelioLink.
    /// O agrupamento principal de cada TorrelioLink deve ser deste tipo
    /// </summary>
    public class TorrelioLinkGroupVO : TorrelioLinkComponentVO
    {
        /// <summary>
        /// Lista de filhos (nós) deste agrupamento. Na prática, esta será a árvore do TorrelioLink inteiro.
        /// </summary>
        public virtual IList<TorrelioLinkComponentVO> Children { get; set; }
    }
}
