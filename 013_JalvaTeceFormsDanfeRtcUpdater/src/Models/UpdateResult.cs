using System.Collections.Generic;

namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    /// <summary>
    /// Mutable outcome of an update run: flags, a message, counters, manifest and forms folder
    /// paths, and warning and error lists that start empty and can be appended to but not replaced.
    /// </summary>
    public sealed class UpdateResult
    {
        public bool Success { get; set; }
        public bool Skipped { get; set; }
        public string Message { get; set; }
        public int JobsUpdated { get; set; }
        public int FormsUpdated { get; set; }
        public int FormsSkipped { get; set; }
        public int ColdMasksUpdated { get; set; }
        public int FilesDeployed { get; set; }
        public int PublishedFiles { get; set; }
        public string ManifestPath { get; set; }
        public string FormsFolder { get; set; }
        public List<string> Warnings { get; } = new List<string>();
        public List<string> Errors { get; } = new List<string>();
    }
}
