/*
 * Holds a scheduled index job's name, run date, command text and the serialized connection it
 * targets.
 */
using System;

namespace JalvaTec.eForms.Services.Business.IndexTool
{
    public class IndexJobVO
    {
        public string Name { get; set; }
        public DateTime ExecuteDate { get; set; }

        public string IndexCommand { get; set; }
        public string ConnectionXml { get; set; }
    }
}
