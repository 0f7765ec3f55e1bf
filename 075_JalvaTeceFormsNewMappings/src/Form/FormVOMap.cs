/*
 * Maps forms to TBFORM with sequence-generated ids, a name of up to 50 characters, and the form
 * data.
 */
using DomainForm = JalvaTec.eForms.New.Core.Business.Model.VO.Form;

namespace JalvaTec.eForms.New.Mappings.Form
{
    public class FormVOMap : Abstract.AbstractMap<DomainForm.FormVO>
    {

        public FormVOMap()
        {
            Table("TBFORM");

            Id(x => x.Id)
                .GeneratedBy.Native("TBFORM_SEQ");

            Map(x => x.Name)
                .Length(50);

            Map(x => x.FormData);

        }
    }
}
