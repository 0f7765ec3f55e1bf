/*
 * Writes the distinct confirmation rows of a print job, one per line, into a .txt file in the
 * confirm folder, named from parts of the print file name.
 */
using JalvaTec.eForms.Utilities.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class ConfirmPrintService
    {
        public IoService IoService { get; set; }

        public ConfirmPrintService()
        {
            IoService = new IoService();
        }

        public virtual void CreatePrintConfirmFile(List<string> confirmList, string printName, string printToConfirmFolder)
        {
            // Duplicates are dropped first. An empty list writes no file at all.
            List<string> rowList = confirmList.Distinct().ToList();

            if (!rowList.Any())
                return;

            // For "X_123_456.prn" the text file becomes "123_456". The name needs at least three
            // underscore-separated parts, or the indexing throws.
            var splittedName = Path.GetFileNameWithoutExtension(printName).Split('_');
            var txtName = string.Format("{0}_{1}", splittedName[1], splittedName[2]);
            var fileRow = new StringBuilder();

            rowList.ForEach(x => fileRow.AppendLine(x));

            string fileContent = fileRow.ToString();

            IoService.WriteFile(printToConfirmFolder, txtName, "txt", fileContent);
        }
    }
}
