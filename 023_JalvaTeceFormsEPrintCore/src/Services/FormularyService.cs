/*
 * Supplies formulary mask bytes through CacheManager. StartWatcher refreshes cache entries when
 * files in the formulary folder change. LoadFormularies fills MaskBuffer for every non-PDF
 * formulary in the print groups.
 */
using System.IO;
using System.Collections.Generic;
using JalvaTec.eForms.EPrint.Core.Cache;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.Utilities.IO;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class FormularyService
    {
        public IoService IoService { get; set; }
        public CacheManager Cache { get; set; }
        public FileSystemWatcher Watcher { get; set; }

        public FormularyService()
        {
            IoService = new IoService();
            Cache = new CacheManager();
        }

        /// <summary>
        /// Only Changed events are subscribed, so created, renamed or deleted files do not update
        /// the cache through this handler.
        /// </summary>
        public virtual void StartWatcher(string folder)
        {
            Watcher = new FileSystemWatcher(folder);
            Watcher.EnableRaisingEvents = true;
            Watcher.Changed += FormularyChangedEvent;
        }

        public virtual void FormularyChangedEvent(object sender, FileSystemEventArgs e)
        {
            // A null read leaves the cache unchanged. For "form1.pcl" the entry is stored under
            // name "form1" and extension "pcl".
            byte[] buffer = IoService.ReadBytes(e.FullPath);

            if (buffer != null)
            {
                string name = Path.GetFileNameWithoutExtension(e.Name);

                string extension = Path.GetExtension(e.FullPath).Replace(".", "");

                Cache.SetFormularyBuffer(name, buffer, extension);
            }
        }

        public virtual void LoadFormularies(List<PrintGroup> printGroups, bool forcePclBuilder, string formularyFolder)
        {
            foreach (PrintGroup printGroup in printGroups)
            {
                foreach (PrintFormulary pf in printGroup.Formularies)
                {
                    // PDF formularies are skipped and keep whatever MaskBuffer they already have.
                    if (pf.ContentType == FormularyContentTypeEnum.Pdf)
                        continue;

                    // The extension depends on forcePclBuilder, so the same formulary name can map
                    // to different cached files.
                    string extension = pf.GetFormularyExtension(forcePclBuilder);

                    pf.MaskBuffer = Cache.GetFormularyBuffer(formularyFolder, pf.Name, extension, 3);
                }
            }
        }
    }
}
