/*
 * By declaration order, Pending is 0 and Finished is 1.
 */
namespace JalvaTec.eForms.Services.Business.SefazStatusConsult
{
    public enum SefazStatusConsultEnum
    {
        Pending,
        Finished
    }
}
