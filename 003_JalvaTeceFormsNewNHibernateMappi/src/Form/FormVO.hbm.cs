using FluentNHibernate.Mapping;
using JalvaTec.eForms.New.Core.Business.Model.VO.Form;

namespace JalvaTec.eForms.New.NHibernate.Mappings.Mappings.Form
{
    /// <summary>
    /// This class defines the mapping for the FormVO Class
    /// </summary>
    public class FormVOMap : ClassMap<FormVO>
    {
        /// <summary>
        /// Name is limited to 50 characters; FormData has no length set and takes the mapping
        /// default.
        /// </summary>
        public FormVOMap()
        {
            this.Table("TBFORM");
            this.Id( x => x.Id).GeneratedBy.Native("TBFORM_SEQ");
			
			this.Map(x => x.Name)
                .Length(50);
			
			this.Map(x => x.FormData);
        }
    }
}
