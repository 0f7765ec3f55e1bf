/*
 * Three update kinds, each fixed to an explicit integer from 0 to 2.
 */
namespace JalvaTec.eForms.UpdateDatabase.Business.Model.Enums
{
    public enum UpdateKindEnum { UpdateDatabase = 0, UpdateColdExport = 1, UpdateCertificate = 2 }
}
