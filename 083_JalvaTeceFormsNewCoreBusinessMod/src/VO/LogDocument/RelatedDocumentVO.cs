/*
 * Tree node that relates log documents through a parent link and a list of children.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument
{
    public class RelatedDocumentVO : Entity
    {
        public RelatedDocumentVO()
        {
            // Children starts as an empty list, so it can be walked without a null check.
            this.Children = new List<RelatedDocumentVO>();
        }

        public virtual IList<RelatedDocumentVO> Children { get; set; }
        public virtual LogDocumentVO LogDocument { get; set; }
        public virtual long LogDocId { get; set; }
        public virtual RelatedDocumentVO Parent { get; set; }
        public virtual long? ParentIdNullable { get; set; }
        /// <summary>
        /// Zero stands for "no parent". Any write of zero or less stores null, and a null reads
        /// back as 0.
        /// </summary>
        public virtual long ParentId
        {
            get { return ParentIdNullable.HasValue ? ParentIdNullable.Value : 0; }
            set { ParentIdNullable = value <= 0 ? (long?)null : value; }
        }
    }
}
