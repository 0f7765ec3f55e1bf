/*
 * Records a version string and the time of the last execution.
 */
using System;
namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigIndexCompare
    {
        public string Version { get; set; }
        public DateTime LastExecution { get; set; }
    }
}
