/*
 * Cleaning settings for one input connection: start time, duration, retention days, deletion
 * limit, and a first run flag that starts true.
 */
using System;

namespace JalvaTec.eForms.VO.TaskRunner
{
    public class InputConnectionCleaningVO : ICloneable
    {
        public InputConnectionCleaningVO()
        {
            this.FirstExecution = true;
        }

        public long ConnectionId { get; set; }

        public DateTime StartTime { get; set; }

        public int Duration { get; set; }

        public long RetentionDays { get; set; }

        public long LimitOfExclusion { get; set; }

        public bool FirstExecution { get; set; }

        /// <summary>
        /// Every member is a value type, so the shallow copy is fully independent of the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
