/*
 * Assembles the PCL text of a job from its pages and wraps it in the selector's PJL header and
 * footer. GetJobPclData walks the pages in order and tracks a build mode and the previous page.
 * Consecutive duplex pages with matching paper, tray and prescribe tray share one setup and only
 * switch between front and back positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.EPrint.Core.Domain.Pcls
{
    public class PclJob
    {
        public virtual PjlSelector PjlSelector { get; private set; }
        public virtual List<PclPage> Pages { get; set; }
        /// <summary>
        /// Escape E is the PCL printer reset; it opens every page that is written with full
        /// commands.
        /// </summary>
        private static readonly string _reset = Convert.ToChar(27) + "E";

        public PclJob(PjlSelector pjlSelector)
        {
            Pages = new List<PclPage>();
            PjlSelector = pjlSelector;
        }

        /// <summary>
        /// Starts a fresh sheet setup, so it uses the front position whatever the current build
        /// mode is.
        /// </summary>
        private void AddPageWithFullCommands(PclPage page, StringBuilder sbJob)
        {
            sbJob.Append(_reset);
            sbJob.Append(page.Tray);
            sbJob.Append(page.Duplex);
            sbJob.Append(page.Paper);
            sbJob.Append(page.PositionFront);
            sbJob.Append(page.PclData);
        }

        public virtual string GetJobPclData()
        {
            StringBuilder sbJob = new StringBuilder();

            PclPage previousPage = null;
            PclPageTypeEnum buildMode = PclPageTypeEnum.NotDuplex;

            foreach (PclPage item in Pages)
            {
                // Both page adjustments run before any of the page's fields are appended, so the
                // output uses their results.
                item.RemoveCommandsFromPcl();

                item.ChangePrescribeTray();

                sbJob.Append(item.PjlHeader);

                if (buildMode == PclPageTypeEnum.NotDuplex)
                {
                    AddPageWithFullCommands(item, sbJob);
                    if (item.IsDuplex) buildMode = PclPageTypeEnum.DuplexFront;
                }
                else
                {
                    if (item.IsDuplex)
                    {
                        // previousPage is set whenever buildMode is not NotDuplex, because the
                        // mode only leaves NotDuplex after a page has been written.
                        if (item.IsPaperA5 == previousPage.IsPaperA5
                            && item.Tray == previousPage.Tray
                            && item.PrescribeTray == previousPage.PrescribeTray)
                        {
                            // Trace for three matching duplex pages: the first gets full commands
                            // and DuplexFront, the second gets the back position and DuplexBack,
                            // and the third gets the front position and DuplexFront again.
                            if (buildMode == PclPageTypeEnum.DuplexFront)
                            {
                                sbJob.Append(item.PositionBack);
                                sbJob.Append(item.PclData);
                                buildMode = PclPageTypeEnum.DuplexBack;
                            }
                            else
                            {
                                sbJob.Append(item.PositionFront);
                                sbJob.Append(item.PclData);
                                buildMode = PclPageTypeEnum.DuplexFront;
                            }
                        }
                        else
                        {
                            AddPageWithFullCommands(item, sbJob);
                            buildMode = PclPageTypeEnum.DuplexFront;
                        }
                    }
                    else
                    {
                        AddPageWithFullCommands(item, sbJob);
                        buildMode = PclPageTypeEnum.NotDuplex;
                    }
                }

                sbJob.Append(item.PjlFooter);
                previousPage = item;
            }

            return this.PjlSelector.PjlHeader + sbJob.ToString() + this.PjlSelector.PjlFooter;
        }
    }
}
