/*
 * Sets NotProcessed to 0, Success to 1 and Error to 2 explicitly.
 */
namespace JalvaTec.eForms.Services.Business.RegisterConsult
{
    public enum RegisterConsultStatus
    {

        NotProcessed = 0,

        Success = 1,

        Error = 2
    }
}
