using System;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent
{
    /// <summary>
    /// Classe que descreve qualquer tipo de agrupamento/conexão entre TorrelioLinks
    /// </summary>
    public class TorrelioLinkComponentVO : Entity
    {
        /// <summary>
        /// Indica se o TorrelioLinkComponent não é uma conexão, e sim um agrupamento de outros TorrelioLinkComponent
        /// </summary>
        public virtual bool IsGroup { get; set; }

        /// <summary>
        /// Conexão de saída a ser utilizada neste agrupamento
        /// </summary>
        public virtual OutputConnectionVO OutputConnection { get; set; }

        /// <summary>
        /// Foreign key kept alongside the OutputConnection reference.
        /// </summary>
        public virtual Int64 OutputConnectionId { get; set; }

        /// <summary>
        /// Agrupamento pai
        /// </summary>
        public virtual TorrelioLinkComponentVO Parent { get; set; }

        /// <summary>
        /// A null value means the component has no parent, i.e. it is a root group.
        /// </summary>
        public virtual Int64? ParentIdNullable { get; set; }

        /// <summary>
        /// Integer view of ParentIdNullable, with 0 meaning no parent.
        /// </summary>
        public virtual Int64 ParentTorrelioLinkComponentId
        {
            get { return this.ParentIdNullable.HasValue ? this.ParentIdNullable.Value : 0; }
            // Any value of 0 or below is stored as null. For example, setting -5 stores null,
            // which then reads back as 0.
            set { this.ParentIdNullable = (value > 0) ? value : (Int64?)null; }
        }
    }
}
