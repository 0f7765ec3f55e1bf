/*
 * Job cleaning task settings that by default start at 04:00 on the day of construction, with a
 * duration of 10.
 */
using System;

namespace JalvaTec.eForms.VO.TaskRunner
{
    public class JobCleaningTaskVO : TaskVO
    {
        public JobCleaningTaskVO()
        {
            this.Type = TaskRunnerTypeEnum.JobCleaning;
            this.StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 4, 0, 0);
            this.Duration = 10;
        }

        public DateTime StartTime { get; set; }

        public int Duration { get; set; }

        /// <summary>
        /// Shallow copy, in which every member is either a value type or a string.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
