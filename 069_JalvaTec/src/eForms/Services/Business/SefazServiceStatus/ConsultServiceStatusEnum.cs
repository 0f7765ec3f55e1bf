/*
 * Three statuses in declaration order, so New is the default value 0.
 */
namespace JalvaTec.eForms.Services.Business.SefazServiceStatus
{
    public enum ConsultServiceStatusEnum
    {
        New,
        Sucess,
        Error
    }
}
