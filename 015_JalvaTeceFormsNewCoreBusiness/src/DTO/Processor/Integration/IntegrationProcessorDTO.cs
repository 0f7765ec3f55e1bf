/*
 * Adds no members; it carries the base processor state under its own type.
 */
namespace JalvaTec.eForms.New.Core.Business.DTO.Processor.Integration
{
    public class IntegrationProcessorDTO : ProcessorDTO
    {
    }
}
