namespace eMonitor.Models
{
    /// <summary>
    /// Job kinds offered by the screens' job type filters. The values are the KIND codes of the jobs
    /// (JalvaTec.eForms.VO.Job.TorrelioJobType); -1 selects every job and 6 every entry job, as the
    /// job list actions read them.
    /// </summary>
    public enum TipoJob
    {
        Todos = -1,
        Forms = 0,
        NFe = 1,
        DPS = 2,
        FPS = 3,
        CTe = 4,
        Filter = 5,
        TodosEntradas = 6,
        MDFe = 7,
        EMDFe = 9,
        ENFe = 10,
        ECTe = 11,
        ECTeOS = 12
    }
}
