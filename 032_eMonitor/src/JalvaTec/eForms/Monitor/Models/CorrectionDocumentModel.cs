/*
 * Pairs a list of document actions with a correction filter. The constructor builds the filter
 * from the user's job list and leaves Actions null.
 */
using eMonitor.Models;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using System.Collections.Generic;
using System.Web.Mvc;

namespace JalvaTec.eForms.Monitor.Models
{
    public class CorrectionDocumentModel
    {
        public CorrectionDocumentModel(SelectList userJobs)
        {
            Filter = new CorrectionDocumentFilterModel(userJobs);
        }

        public List<DocumentActionModel> Actions { get; set; }
        public CorrectionDocumentFilterModel Filter { get; set; }
    }
}
