/*
 * Plain data holder for an enterprise: an id, a name, the CNPJ as a number and as text, and three
 * nullable CNPJ parts that may stay unset.
 */
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Enterprise
{
    public class EnterpriseVO
    {
        #region Public Properties

        public virtual long        Id      { get; set; }

        public virtual string      Name    { get; set; }

        public virtual long        CNPJ    { get; set; }

        public virtual string      CNPJStr { get; set; }

        public virtual long?       CNPJBase { get; set; }

        public virtual int?        CNPJOrdem { get; set; }

        public virtual int?        CNPJDV { get; set; }

        #endregion
    }
}
