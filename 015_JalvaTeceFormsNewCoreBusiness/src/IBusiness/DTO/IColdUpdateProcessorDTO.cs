using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO
{
    /// <summary>
    /// Cold Update ProcessorDTO, as ColdUpdateProcessorDTO (015) implements it.
    /// </summary>
    public interface IColdUpdateProcessorDTO : IProcessorDTO
    {
        LogDocumentStatusEnum NewStatus { get; set; }
        string ReferencedDocumentKey { get; set; }
        string ReferencedDocument { get; set; }
    }
}
