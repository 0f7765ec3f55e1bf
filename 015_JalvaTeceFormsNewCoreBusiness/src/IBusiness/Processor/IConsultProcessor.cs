
namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Consult Processor, as AbstractConsultProcessor (015) implements it.
    /// </summary>
    public interface IConsultProcessor : IProcessor
    {
        void Consult();
    }
}
