/*
 * Entity records for a form and for a mapper that belongs to a form.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Form
{
    public class FormVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        public virtual string Name { get; set; }

        /// <summary>
        /// Armazena o modelo de colunas e suas localizações para impressão do relatório.
        /// </summary>
        public virtual string FormData { get; set; }
    }

    public class MapperVO : JalvaTec.eForms.New.Core.VO.Entity
    {
        public virtual String Name { get; set; }

        public virtual String MapperData { get; set; }

        public virtual FormVO Form { get; set; }

        public virtual long? FormIdNullable { get; set; }

        /// <summary>
        /// A value of 0 or below is stored as a null FormIdNullable and reads back as 0, so setting
        /// FormId to 0 clears the form link.
        /// </summary>
        public virtual long FormId
        {
            get { return (FormIdNullable.HasValue ? FormIdNullable.Value : 0); }
            set { FormIdNullable = (value > 0 ? new long?(value) : null); }
        }
    }
}
