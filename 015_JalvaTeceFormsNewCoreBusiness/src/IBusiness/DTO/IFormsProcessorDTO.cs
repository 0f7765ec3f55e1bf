using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO
{
    /// <summary>
    /// Forms ProcessorDTO, as FormsProcessorDTO (015) implements it.
    /// </summary>
    public interface IFormsProcessorDTO : IProcessorDTO
    {
        FormConnectionVO AlternativeFormsConnection { get; set; }
        int EventID { get; set; }
    }
}
