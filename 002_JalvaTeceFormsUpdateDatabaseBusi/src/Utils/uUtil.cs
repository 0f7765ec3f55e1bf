/*
 * Maps an UpdateKindEnum value to the label CommandsExecutor puts in front of its log and error
 * messages. UpdateDatabase is labelled "Update Connector", and any unlisted value gives an empty
 * string.
 */
namespace JalvaTec.eForms.UpdateDatabase.Business.Utils
{
    using JalvaTec.eForms.UpdateDatabase.Business.Model.Enums;

    public static class uUtil
    {
        public static string GetUpdateKindEnumDescription(UpdateKindEnum updateKindEnum)
        {
            switch (updateKindEnum)
            {
                case UpdateKindEnum.UpdateCertificate:
                    return "Update Certificate";
                case UpdateKindEnum.UpdateColdExport:
                    return "Update Cold Export";
                case UpdateKindEnum.UpdateDatabase:
                    return "Update Connector";
                default:
                    return string.Empty;
            }
        }
    }
}
