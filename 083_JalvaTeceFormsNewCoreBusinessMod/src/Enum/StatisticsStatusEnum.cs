namespace JalvaTec.eForms.New.Core.Business.Model.Enum
{
    public enum StatisticsStatusEnum
    {
        /// <summary>
        /// Explicit values 0 to 5; keep them fixed when adding statuses.
        /// </summary>
        Authorized = 0,
        Cancelled = 1,
        Forbidden = 2,
        Nullified = 3,
        Closed = 4,
        Rejected = 5,
        Works = 6, // value not known from the code
        Voided = 7, // annulled CT-e whose statistic no longer counts; value not known from the code
        Replaced = 8 // replaced CT-e whose statistic no longer counts; value not known from the code
    }
}
