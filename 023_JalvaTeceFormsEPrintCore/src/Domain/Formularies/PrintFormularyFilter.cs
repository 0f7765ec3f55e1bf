/*
 * Sorts formularies into one list per print route, based on their PrintCommand flags and three
 * options. The constructor tests the flags in a fixed order, and each formulary lands in the first
 * matching list or in none, so none appears twice. The lists start empty and are filled once here.
 * The properties have no setters, but callers can still change the lists' contents.
 */
using System.Collections.Generic;

namespace JalvaTec.eForms.EPrint.Core.Domain.Formularies
{
    public class PrintFormularyFilter
    {
        public List<PrintFormulary> PdfRepositoryFormularies { get; }

        public List<PrintFormulary> PdfDocFormularies { get; }

        public List<PrintFormulary> PrtDataPdfFormularies { get; }

        public List<PrintFormulary> PrtDataPclFormularies { get; }

        public List<PrintFormulary> Pcl5Formularies { get; }

        public List<PrintFormulary> LprFormularies { get; }

        public List<PrintFormulary> DpsFormularies { get; }

        public List<PrintFormulary> GhostScripFormularies { get; }

        public List<PrintFormulary> Pcl5OvlFormularies { get; }

        public PrintFormularyFilter(List<PrintFormulary> formularies, bool printPdfDirect, bool forcePclBuilder, bool printSeparately)
        {
            this.PdfRepositoryFormularies = new List<PrintFormulary>();
            this.PdfDocFormularies = new List<PrintFormulary>();
            this.PrtDataPdfFormularies = new List<PrintFormulary>();
            this.PrtDataPclFormularies = new List<PrintFormulary>();
            this.Pcl5Formularies = new List<PrintFormulary>();
            this.LprFormularies = new List<PrintFormulary>();
            this.DpsFormularies = new List<PrintFormulary>();
            this.GhostScripFormularies = new List<PrintFormulary>();
            this.Pcl5OvlFormularies = new List<PrintFormulary>();

            // The order matters. For example, a command that is both pdfdoc and prtdata goes to
            // PdfDocFormularies because that branch is tested first.
            foreach (var form in formularies)
            {
                // N-up formularies are added to no list here.
                if (form.PrintCommand.IsNup) { }
                else if (form.PrintCommand.IsOvlLot)
                {
                    // Without printSeparately, an overlay-lot formulary is left out of every list.
                    if (printSeparately)
                    {
                        this.Pcl5OvlFormularies.Add(form);
                    }
                }
                else if (form.PrintCommand.IsPdfRepository)
                {
                    this.PdfRepositoryFormularies.Add(form);
                }
                else if (form.PrintCommand.IsPdfDoc)
                {
                    this.PdfDocFormularies.Add(form);
                }
                else if (form.PrintCommand.IsPrtData)
                {
                    this.PrtDataPdfFormularies.Add(form);
                }
                else if (form.PrintCommand.IsPcl5PrtData)
                {
                    this.PrtDataPclFormularies.Add(form);
                }
                else if (form.PrintCommand.IsPcl5)
                {
                    // forcePclBuilder reroutes plain PCL5 into the overlay list.
                    if (forcePclBuilder)
                        this.Pcl5OvlFormularies.Add(form);
                    else
                        this.Pcl5Formularies.Add(form);
                }
                else if (form.PrintCommand.IsLpr)
                {
                    this.LprFormularies.Add(form);
                }
                else if (form.PrintCommand.IsOvl)
                {
                    this.Pcl5OvlFormularies.Add(form);
                }
                else if (forcePclBuilder)
                {
                    this.Pcl5OvlFormularies.Add(form);
                }
                else
                {
                    if (printPdfDirect)
                        this.GhostScripFormularies.Add(form);
                    else
                        this.DpsFormularies.Add(form);
                }
            }
        }
    }
}
