namespace JalvaTec.eForms.VO
{
    /// <summary>
    /// Page orientation of a CTe job's formulary (the job's FORMULARYTYPE: 1 portrait, 2 landscape,
    /// 3 portrait or landscape, the value for which the landscape formulary is stored as well).
    /// </summary>
    public enum FormularyType : short
    {
        PORTRAIT = 1,
        LANDSCAPE = 2,
        ePORTRAITORLANDSCAPE = 3
    }
}
