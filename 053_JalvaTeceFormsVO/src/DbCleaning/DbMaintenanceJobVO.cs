/*
 * Schedule definition for a database maintenance job: frequency, repetition, week days, start
 * time, optional end date, duration, active flag and a Command string. The week day list starts
 * empty.
 */
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.VO.DbCleaning
{
    public class DbMaintenanceJobVO
    {
        public DbMaintenanceJobVO()
        {
            this.WeekDays = new List<WeekDaysEnum>();
        }

        public string Id { get; set; }
        public string JobName { get; set; }
        public FrequencyEnum Frequency { get; set; }
        public int Repetition { get; set; }
        public List<WeekDaysEnum> WeekDays { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime? EndDate { get; set; }
        public int Duration { get; set; }
        public bool Active { get; set; }
        public string Command { get; set; }
    }
}
