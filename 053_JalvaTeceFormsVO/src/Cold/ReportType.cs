/*
 * Lists the Cold report kinds, with fixed values 0 to 5.
 */
namespace JalvaTec.eForms.VO.Cold
{
    public enum ReportType
    {
        CCe = 0,
        Cover = 1,
        Manifestation = 2,
        DetailedItems = 3,
        CTe = 4,
        Referenced = 5
    }
}
