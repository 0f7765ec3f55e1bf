/*
 * Three outcomes, with Error first, so it is the default value 0.
 */
namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public enum AutomaticEventStatusEnum
    {
        Error,
        Sucess,
        Invalid
    }
}
