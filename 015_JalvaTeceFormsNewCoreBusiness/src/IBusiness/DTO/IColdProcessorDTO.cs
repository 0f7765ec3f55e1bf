
namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO
{
    /// <summary>
    /// Cold ProcessorDTO, as ColdProcessorDTO (015) implements it.
    /// </summary>
    public interface IColdProcessorDTO : IProcessorDTO
    {
        bool IsForbidden { get; set; }
    }
}
