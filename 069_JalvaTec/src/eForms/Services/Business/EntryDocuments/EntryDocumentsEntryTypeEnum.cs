/*
 * Lists the sources an entry document can come from, each with a Description text read instead of
 * the member name.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public enum EntryDocumentsEntryTypeEnum
    {
        [Description("Email")]
        Email,

        [Description("Outros")]
        Directory,

        [Description("SEFAZ")]
        AutomaticDownload,

        [Description("")]
        Empty
    }
}
