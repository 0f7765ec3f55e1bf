namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Cancel Processor, as InstanceManager (015) routes it to the cancel/nullify queue.
    /// </summary>
    public interface ICancelProcessor : IProcessor
    {
    }
}
