/*
 * Eight options whose values follow declaration order from 0 to 7, so inserting or reordering
 * members renumbers them.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public enum DocumentTypeEnum
    {
        AuthXml,
        CancelXml,
        AllEventXml,
        OnlyLastEventXml,
        DacteDanfeDamdfePdf,
        DacteDanfeDamdfeAndDocPdf,
        OnlyDocPdf,
        AuthCancXml
    }
}
