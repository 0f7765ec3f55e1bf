/*
 * Groups print formularies under one file name with PJL header and footer text. Both flags are
 * computed from the list on every read.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.EPrint.Core.Domain.Formularies
{
    public class PrintGroup
    {
        public PrintGroup()
        {
            Formularies = new List<PrintFormulary>();
        }

        public virtual string FileName { get; set; }

        public virtual string PjlHeaderData { get; set; }

        public virtual string PjlFooterData { get; set; }

        public virtual List<PrintFormulary> Formularies { get; set; }

        /// <summary>
        /// This is true if any formulary prints separately. An empty list gives false.
        /// </summary>
        public virtual bool PrintSeparately => Formularies.Exists(x => x.PrintSeparately);

        public virtual bool AnyFormularyUseDynamicTray => Formularies.Exists(x => x.PrintCommand.UseDynamicTray);
    }
}
