/*
 * Lists input processing outcomes, with Success as the default value 0.
 */
namespace JalvaTec.eForms.Services.Business.InputConnection
{
    public enum InputProcessResultEnum
    {
        Success,
        Unknown,
        JobMoved
    }
}
