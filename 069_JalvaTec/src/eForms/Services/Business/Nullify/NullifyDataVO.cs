/*
 * Carries the criteria for nullifying document numbers: jobs, CNPJs, series, an initial-to-final
 * number range and an explicit list of numbers.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Nullify
{
    public class NullifyDataVO
    {
        public List<string> JobIds              { get; set; }
        public List<string> JobName             { get; set; }
        public List<string> CNPJs               { get; set; }
        public List<string> Series              { get; set; }

        public long InitialNumber               { get; set; }
        public long FinalNumber                 { get; set; }

        public List<long> DocumentNumbers       { get; set; }

        /// <summary>
        /// Every list starts empty and both range bounds start at 0, so callers can add items
        /// straight away without null checks.
        /// </summary>
        public NullifyDataVO()
        {
            JobIds          = new List<string>();
            JobName         = new List<string>();
            CNPJs           = new List<string>();
            Series          = new List<string>();
            DocumentNumbers = new List<long>();
            InitialNumber   = 0;
            FinalNumber     = 0;
        }
    }
}
