/*
 * Parses a colon-separated print command into parts and answers questions about it. Flag
 * properties test the whole string for fixed keywords. Value properties go through GetValue, which
 * returns the text after a keyword in the first part containing it. The constructor splits the
 * command once. ReplaceDynamicTray is the only member that rewrites the command, and it re-splits
 * it so the parts stay in step with the text. DocKey and GetPrtDataXmlDataName read the group file
 * name passed at construction, and several members stamp values from the current clock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using JalvaTec.eForms.Utilities.Extensions;

namespace JalvaTec.eForms.EPrint.Core.Domain.Formularies
{
    public class PrintCommand
    {
        /// <summary>
        /// Raw command text; ReplaceDynamicTray may replace it after construction.
        /// </summary>
        private string _command;
        /// <summary>
        /// The command split on ':' with drive-letter paths kept whole; LoadCommandParts rebuilds
        /// it whenever _command changes.
        /// </summary>
        private List<string> _commandParts;
        private string _groupFileName;

        public virtual string Command
        {
            get
            {
                return this._command;
            }
        }

        public virtual string Device
        {
            get
            {
                // Falls back to "ljet4" when no part carries a device= value or that value is
                // blank.
                var device = this.GetValue("device=");
                return device.EmptyNullOrWhiteSpace() ? "ljet4" : device;
            }
        }

        public virtual string DocKey
        {
            get
            {
                // The key stays empty when there is no group file name, or when the name holds
                // neither "NFe" nor "CTe".
                var docKey = string.Empty;
                if (this._groupFileName.EmptyNullOrWhiteSpace())
                    return docKey;

                var grouperName = Path.GetFileName(_groupFileName);

                // "NFe" is tried first, so a name holding both takes its key from the "NFe"
                // position. The key runs from the match up to the next '.', so "9_NFe35190.xml"
                // yields "NFe35190".
                var docKeyIndex = grouperName.IndexOf("NFe");
                if (docKeyIndex < 0)
                    docKeyIndex = grouperName.IndexOf("CTe");

                if (docKeyIndex < 0)
                    return docKey;

                var docKeyLastIndex = grouperName.IndexOf(".", docKeyIndex);

                docKey = grouperName.Substring(docKeyIndex, docKeyLastIndex - docKeyIndex);
                return docKey;
            }
        }

        public virtual string DuplexValue
        {
            get
            {
                return this.GetValue("duplex=");
            }
        }

        public virtual bool IsDuplex
        {
            get
            {
                // Either marker anywhere in the text makes the command duplex.
                return this._command.Exists("#duplex") || this._command.Exists("duplex=");
            }
        }

        public virtual bool IsNup
        {
            get
            {
                return this._command.Exists("#pcl5:nup=");
            }
        }

        public virtual bool IsPaperA5
        {
            get
            {
                return this._command.Exists("paper=a5");
            }
        }

        public virtual bool IsPcl5
        {
            get
            {
                // A command that also names a pdf repository, a pdf document or an overlay does
                // not count as plain PCL5, even when it contains "#pcl5".
                return this._command.Exists("#pcl5") && !IsPdfRepository && !IsPdfDoc && !IsOvl && !IsOvlLot;
            }
        }

        public virtual bool IsOvlLot
        {
            get
            {
                return this._command.Exists("pcl5ovllot");
            }
        }

        public virtual bool IsOvl
        {
            get
            {
                // "pcl5ovllot" itself contains "pcl5ovl", so the lot check keeps IsOvl and
                // IsOvlLot from both being true.
                return this._command.Exists("pcl5ovl") && !this.IsOvlLot;
            }
        }

        public virtual bool IsPcl5PrtData
        {
            get
            {
                return this._command.Exists("#pcl5:prtdata=");
            }
        }

        public virtual bool IsPdfDoc
        {
            get
            {
                return this._command.Exists("pdfdoc=");
            }
        }

        public virtual bool IsPdfRepository
        {
            get
            {
                return this._command.Exists("pdfrepository=");
            }
        }

        public virtual bool IsPgs
        {
            get
            {
                return this._command.Exists("#pgs=");
            }
        }

        public virtual bool IsLpr
        {
            get
            {
                // The test runs on lowercased text, so "LPR -S" matches as well.
                return this._command.ToLower().IndexOf("lpr -s") > -1;
            }
        }

        public virtual bool IsPrtData
        {
            get
            {
                return this._command.Exists("#prtdata=");
            }
        }

        public virtual bool IsTray
        {
            get
            {
                return this._command.Exists(":tray=");
            }
        }

        public virtual bool IsPrescribeTray
        {
            get
            {
                return this._command.Exists("prescribetray=");
            }
        }

        public virtual string NupGrouper
        {
            get
            {
                return this.GetValue("nup=");
            }
        }

        public virtual string PdfDocFilePath
        {
            get
            {
                if (!this.IsPdfDoc)
                    return string.Empty;

                return this.GetValue("pdfdoc=");
            }
        }

        public virtual string PdfRepositoryPath
        {
            get
            {
                if (!this.IsPdfRepository)
                    return string.Empty;

                var path = this.GetValue("pdfrepository=");
                // The result is the configured folder plus a subfolder named after the current
                // year, so the target directory changes when the year does.
                var pdfDirectory = Path.Combine(path, DateTime.Now.Year.ToString());
                return pdfDirectory;
            }
        }

        public virtual string PjlHeader
        {
            get
            {
                return this.GetValue("headerpjl=");
            }
        }

        public virtual string PjlFooter
        {
            get
            {
                return this.GetValue("footerpjl=");
            }
        }

        public virtual int Pgs
        {
            get
            {
                int position = 0;
                // Stays 0 when the command lacks "#pgs=" or when the text after "pgs=" does not
                // parse as an integer.
                if (IsPgs)
                    int.TryParse(this.GetValue("pgs="), out position);
                
                return position;
            }
        }

        public virtual string PositionH
        {
            get
            {
                return this.GetValue("pclpositionp=");
            }
        }

        public virtual string PositionV
        {
            get
            {
                return this.GetValue("pclpositionv=");
            }
        }

        public virtual string PrtDataFilePath
        {
            get
            {
                // "prtdata=" matches both the "#prtdata=" part and the part that follows "#pcl5:"
                // after splitting, so one lookup serves both flags.
                if (!this.IsPcl5PrtData && !this.IsPrtData)
                    return string.Empty;

                return this.GetValue("prtdata=");
            }
        }

        public virtual string Resolution
        {
            get
            {
                return this.GetValue("resolution=");
            }
        }

        public virtual string Tray
        {
            get
            {
                if (this.IsTray)
                {
                    // Parts are scanned here instead of calling GetValue because "prescribetray="
                    // also contains "tray=" and must be skipped. The first remaining part with a
                    // non-blank tray= value wins.
                    foreach (var item in this._commandParts)
                    {
                        if (item.ToLower().Exists("prescribetray="))
                            continue;

                        var result = this.GetValue(item, "tray=");
                        if (result.NotEmptyNullOrWhiteSpace())
                            return result;
                    }

                    return string.Empty;
                }
                else
                    return string.Empty;
            }
        }

        public virtual string PrescribeTray
        {
            get
            {
                if (this.IsPrescribeTray)
                    return this.GetValue("prescribetray=");
                else
                    return string.Empty;
            }
        }

        public virtual bool UsePdfFitPage
        {
            get
            {
                // Fit-page stays on unless the exact text "#pdf:pdffitpage=false" appears.
                return !this._command.Exists("#pdf:pdffitpage=false");
            }
        }

        public virtual bool UseDynamicTray
        {
            get
            {
                // A bracketed tray list counts only when the command names no pdfdoc or prtdata
                // source.
                return this._command.Exists("[") && 
                       this._command.Exists("]") && 
                       !this._command.Exists("pdfdoc") && 
                       !this._command.Exists("prtdata");
            }
        }

        public virtual string DynamicTrays
        {
            get
            {
                // The lookarounds capture only the text between the first '[' and the following
                // ']'. "[2:3]" gives "2:3", and a command without brackets gives an empty string.
                Regex regex = new Regex(@"(?<=\[)[^\]]+?(?=\])");
                Match match = regex.Match(_command);
                return match.Value;
            }
        }

        public virtual string FirstDynamicTray
        {
            get
            {
                var tray = DynamicTrays;
                if (tray.NotEmptyNullOrWhiteSpace())
                    return tray.Split(':')[0];

                return string.Empty;
            }
        }

        public virtual string SecondDynamicTray
        {
            get
            {
                var tray = DynamicTrays;
                // The colon check keeps the index 1 within the split result; "2:3" gives "3".
                if (tray.NotEmptyNullOrWhiteSpace() && tray.Exists(":"))
                    return tray.Split(':')[1];

                return string.Empty;
            }
        }

        public PrintCommand(string command, string groupFileName)
        {
            this._command = command;
            this.LoadCommandParts(command);
            this._groupFileName = groupFileName;
        }

        private string GetValue(string keyWord)
        {
            // Parts are searched in order, and a part whose value after the keyword is blank is
            // skipped, so "tray=:tray=2" gives "2".
            foreach (var item in this._commandParts)
            {
                var result = this.GetValue(item, keyWord);
                if (result.NotEmptyNullOrWhiteSpace())
                    return result;
            }

            return string.Empty;
        }

        private string GetValue(string source, string keyWord)
        {
            // Only the source is lowercased, so keywords must be passed in lowercase. The value is
            // cut from the original text and keeps its case: "Device=LJ5" with "device=" gives
            // "LJ5". The match can fall anywhere in the part, so "prescribetray=4" searched with
            // "tray=" also gives "4".
            var index = source.ToLower().IndexOf(keyWord);
            if (index > -1)
            {
                return source.Substring(index + (keyWord.Length));
            }

            return string.Empty;
        }

        public virtual string ReplacePdfNameData(string pdfName)
        {
            if (pdfName.EmptyNullOrWhiteSpace())
                return string.Empty;

            var key = this.DocKey;
            // With no key, the placeholder is replaced by itself, so "[CHAVE]" survives in the
            // name.
            if (key.EmptyNullOrWhiteSpace())
                key = "[CHAVE]";

            // [DATA] is eight digits (yyyyMMdd) and [HORA] runs from hours to milliseconds. [MES]
            // and [DIA] are not zero-padded, so the fifth of March gives "3" and "5".
            var data = DateTime.Now.ToString("yyyyMMdd");
            var hora = DateTime.Now.ToString("HHmmssfff");
            var ano = DateTime.Now.Year.ToString();
            var mes = DateTime.Now.Month.ToString();
            var dia = DateTime.Now.Day.ToString();

            return
                pdfName
                .Replace("[CHAVE]", key)
                .Replace("[DATA]", data)
                .Replace("[HORA]", hora)
                .Replace("[ANO]", ano)
                .Replace("[MES]", mes)
                .Replace("[DIA]", dia);
        }

        public virtual string GetPrtDataXmlDataName(string printerName)
        {
            // Every occurrence of the text before the first '_' is replaced by the current
            // HHmmssfff time. The name then needs at least three '.'-separated pieces, and the
            // third gets "@printer@" appended. For example, "0900_doc.a.b.xml" with printer "P1"
            // becomes "<time>_doc.a.b@P1@.xml".
            var xmlDataName = _groupFileName.Replace(_groupFileName.Split('_')[0], DateTime.Now.ToString("HHmmssfff"));
            var sourceStrPart = xmlDataName.Split('.');
            sourceStrPart[2] = $"{sourceStrPart[2]}@{printerName}@";

            return string.Join(".", sourceStrPart);
        }

        public virtual string GetOrderedCommands()
        {
            var commands = string.Empty;
            // Values are concatenated in the order their parts appear, not grouped by kind. Parts
            // matching none of the keywords are dropped.
            foreach (var item in _commandParts)
            {
                // Parts containing "prescribetray=" also contain "tray=", so they are excluded
                // here and handled by their own branch.
                if (item.Exists("tray=") && !item.Exists("prescribetray="))
                {
                    commands += this.GetValue(item, "tray=");
                }
                else if (item.Exists("duplex="))
                {
                    commands += this.GetValue(item, "duplex=");
                }
                else if (item.Exists("prescribetray="))
                {
                    commands += this.GetValue(item, "prescribetray=");
                }
                else if (item.Exists("hex="))
                {
                    var value = this.GetValue(item, "hex=");
                    // The hex= value is read as a base-16 number and appended as one character;
                    // "hex=41" appends 'A'.
                    commands = $"{commands}{(char) System.Convert.ToInt32(value, 16)}";
                }
                else if (item.Exists("cmd="))
                {
                    commands += this.GetValue(item, "cmd=");
                }
            }

            return commands.FormatPclCommand();
        }

        public virtual void ReplaceDynamicTray(string value)
        {
            // The bracketed list is read before the text is replaced, so "#pcl5:[2:3]" with "5"
            // becomes "#pcl5:5". Re-splitting afterwards keeps GetValue and Tray consistent with
            // the new text.
            this._command = this._command.Replace($"[{DynamicTrays}]", value);
            this.LoadCommandParts(this._command);
        }

        public virtual string GetNextDynamicTray(string lastTray)
        {
            var tray = FirstDynamicTray;
            // Alternates between two trays. After the first tray it returns the second, or empty
            // when there is none. After anything else, including a blank value, it returns the
            // first.
            if (lastTray.NotEmptyNullOrWhiteSpace() && lastTray == FirstDynamicTray)
                tray = SecondDynamicTray;

            return tray;
        }

        #region PRIVATE METHODS

        private void LoadCommandParts(string command)
        {
            this._commandParts = new List<string>();
            if (command.NotEmptyNullOrWhiteSpace())
            {
                // ":\" is swapped for a placeholder before splitting so drive paths stay in one
                // part, then restored. "#pcl5:pdfdoc=C:\f.pdf" yields "#pcl5" and
                // "pdfdoc=C:\f.pdf". A blank command leaves the list empty.
                var commands = command
                          .Replace(":\\", "driverURL")
                          .Split(':');

                foreach (var item in commands)
                {
                    this._commandParts.Add(item.Replace("driverURL", ":\\"));
                }
            }
        }

        #endregion
    }
}
