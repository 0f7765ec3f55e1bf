/*
 * Week days numbered from 0 for Sunday to 6 for Saturday, the same order and values as
 * System.DayOfWeek, each with a short Portuguese label.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.VO.DbCleaning
{
    public enum WeekDaysEnum
    {
        [Description("Dom")]
        SUN = 0,

        [Description("Seg")]
        MON = 1,

        [Description("Ter")]
        TUE = 2,

        [Description("Qua")]
        WED = 3,

        [Description("Qui")]
        THU = 4,

        [Description("Sex")]
        FRI = 5,
        [Description("Sab")]
        SAT = 6
    }
}
