/*
 * Renders a fixed-width text page for a matrix printer from an XML document of register elements
 * and a named form layout. MountPrintableMatrix reads attribute/value pairs into a dictionary and
 * pairs them with the columns of the form that MatrixManager returns. Each value is formatted to
 * its column's size and alignment, then the lines are laid out with spaces and the form's start
 * and end commands. Lines keep the form's order, and a multiline value takes up the form lines
 * that follow it.
 */
using System;
using JalvaTec.eForms.EPrint.Core.Matrix;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace JalvaTec.eForms.EPrint.Core.Matrix
{
    [ExcludeFromCodeCoverage]
    public class MatrixService
    {
        /// <summary>
        /// Malformed XML throws from LoadXml before any layout work, and the finally block clears
        /// the dictionary even then.
        /// </summary>
        public string MountPrintableMatrix(string xmlData, string formName)
        {
            var matrixData = new Dictionary<string, string>();

            try
            {
                //Parse xml data into matrix data dictionary
                PopulateXmlDataValues(matrixData, xmlData);

                //Populate matrix data form with registers information
                var mdf = new MatrixDataForm();
                PopulateMatrixFormData(formName, mdf, matrixData);

                //Process registers into buffer file
                string modDiagData = ProcessBufferData(mdf);
                return modDiagData;
            }
            finally
            {
                matrixData.Clear();
                matrixData = null;
            }

        }

        /// <summary>
        /// Columns are 1-based. currentXpos starts at 1 on each line and moves forward by every
        /// character written, so a column with XPos 10 that follows a 4-character value at column 1
        /// gets 5 spaces first.
        /// </summary>
        private string ProcessBufferData(MatrixDataForm mdf)
        {
            //Print document buffer
            var documentBuffer = new StringBuilder();
            var lineBuffer = new StringBuilder();

            //Start Printer
            documentBuffer.Append(mdf.Form.StartCmdGlobal);

            //Start Lines
            int lineFeedToSkip = 0;
            foreach (MatrixDataLine line in mdf.Lines)
            {
                //Check line feeds to skip
                if (lineFeedToSkip != 0)
                {
                    lineFeedToSkip--;
                    continue;
                }
                int currentXpos = 1;
                //Start Columns
                foreach (MatrixDataColumn column in line.Columns)
                {
                    bool addedSpaces = false;

                    //Reset xpos if is OKidoki Printer
                    if ((!String.IsNullOrEmpty(column.Column.StartCmd)) &&
                        (column.Column.StartCmd.Equals(((char)Convert.ToInt32("0D", 16)).ToString())))
                    {
                        currentXpos = 1;
                    }

                    //Add reposition spaces 
                    string startCmd = "";
                    // A start command containing {n} sets the position directly. n is read from
                    // the braces, the {n} text is removed from the command, and the value is
                    // left-padded with n spaces. For example, StartCmd "A{12}" sets currentXpos to
                    // 12 and prints "A" followed by the value after 12 spaces. Non-numeric text
                    // inside the braces throws FormatException.
                    if ((!String.IsNullOrEmpty(column.Column.StartCmd)) && (column.Column.StartCmd.Contains("{")))
                    {
                        startCmd = column.Column.StartCmd;

                        //Get Number of Padding
                        char[] tmp = column.Column.StartCmd.ToCharArray();
                        string currentTmp = "";
                        bool begin = false;
                        foreach (char t in tmp)
                        {
                            if (t == '}')
                            {
                                begin = false;
                                currentTmp += t;

                                currentXpos = Convert.ToInt32(currentTmp.Replace("{", "").Replace("}", ""));
                                // This changes the column definition itself, which is why the
                                // original command saved in startCmd is put back once the column
                                // has been written.
                                column.Column.StartCmd = column.Column.StartCmd.Replace(currentTmp, "");
                            }
                            else
                            if (t == '{' || begin)
                            {
                                begin = true;
                                currentTmp += t;
                            }
                        }

                        column.Value = string.Empty.PadLeft(currentXpos) + column.Value;
                        addedSpaces = true;
                    }

                    //Add space between columns
                    if (column.Column.XPos > currentXpos)
                    {
                        // A column whose XPos is at or left of the current position gets no spaces
                        // and is written straight after the previous value.
                        string separationSpaces = string.Empty.PadLeft(column.Column.XPos - currentXpos);
                        lineBuffer.Append(separationSpaces);
                        currentXpos += separationSpaces.Length;
                    }

                    lineBuffer.Append(column.Column.StartCmd).Append(column.Value).Append(column.Column.EndCmd);

                    if (addedSpaces)
                    {
                        // For a brace-positioned column, only the part of the value after its
                        // first currentXpos - 1 characters is added to the position.
                        currentXpos += column.Value.Remove(0, currentXpos - 1).Length;
                        column.Column.StartCmd = startCmd;
                    }
                    else
                    {
                        currentXpos += column.Value.Length;
                    }
                }
                // AppendLine ends each template line. The number of '\n' characters inside it,
                // such as the "\r\n" breaks from multiline values, is how many following lines are
                // skipped; a value wrapped onto three lines adds two.
                documentBuffer.AppendLine(lineBuffer.ToString());
                char[] arr = lineBuffer.ToString().ToCharArray();
                for (int i = 0; i < arr.Length; i++)
                {
                    if (Convert.ToInt32(arr[i]) == 10) //Equivalente a quebra de linha
                    {
                        lineFeedToSkip++;
                    }
                }
                lineBuffer.Length = 0;
            }
            lineBuffer = null;

            //End Printer
            documentBuffer.Append(mdf.Form.EndCmdGlobal);

            // Pads with bare newlines, after the end command, up to the form's LineNumber; for
            // example, LineNumber 66 with 60 lines adds 6.
            if (mdf.Form.LineNumber > mdf.Lines.Count)
            {
                for (int j = mdf.Form.LineNumber - mdf.Lines.Count, i = 0; i < j; i++)
                {
                    documentBuffer.Append('\n');
                }                
            }

            return documentBuffer.ToString();
        }

        /// <summary>
        /// Every template line yields a data line, even when it has no values, so empty lines still
        /// print. Columns whose register is missing or empty are left out, and the next column's
        /// spacing covers their place.
        /// </summary>
        private void PopulateMatrixFormData(string formName, MatrixDataForm mdf, IDictionary<string, string> matrixData)
        {
            MatrixForm matrixForm = MatrixManager.Instance.GetMatrixForm(formName);
            mdf.Form = matrixForm;

            //Start Lines
            foreach (MatrixLine line in matrixForm.Lines)
            {
                var mdl = new MatrixDataLine();
                //Start Columns
                foreach (MatrixColumn column in line.Columns)
                {
                    string value;
                    //Get register value
                    if (matrixData.TryGetValue(column.Id, out value))
                    {
                        if (!String.IsNullOrEmpty(value))
                        {
                            var mdc = new MatrixDataColumn();
                            mdc.Value = GenerateValue(column, value);
                            mdc.Column = column;
                            mdl.Columns.Add(mdc);
                        }
                    }
                }
                mdf.Lines.Add(mdl);
            }
        }

        private static void PopulateXmlDataValues(IDictionary<string, string> matrixData, string xmlData)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlData);

            // Reads every "register" element in the document, whether it is the root or nested
            // under a common root. A register without "attribute" or "value"
            // throws NullReferenceException, and a repeated attribute keeps the last value.
            var rootNode = xmlDoc.SelectNodes("//register");
            foreach (XmlNode node in rootNode)
            {
                //Add Data
                matrixData[node.SelectSingleNode("attribute").InnerText] = node.SelectSingleNode("value").InnerText;
            }
        }

        /// <summary>
        /// Any value containing a run of 18 dashes has all its dashes turned into underscores. A
        /// value longer than a positive Size is cut to Size or, when isMultiline is 1, wrapped. A
        /// value no longer than Size is padded to Size according to Alignment, and a Size of 0 or
        /// less leaves the value unchanged.
        /// </summary>
        private string GenerateValue(MatrixColumn columnDef, string value)
        {
            //Remove sub line (-)
            if (value.Contains("------------------"))
            {
                value = value.Replace("-", "_");
            }
            //Check if we need to justify or multiline the values
            if (value.Length > columnDef.Size && columnDef.Size > 0)
            {
                if (columnDef.isMultiline == 1)
                {
                    //Slice string based on Column Size
                    int charLength = value.Length;
                    // Continuation lines start with XPos - 1 spaces so they line up under the
                    // column. For example, Size 4 and XPos 3 turn "ABCDEFGHIJ" into "ABCD\r\n
                    // EFGH\r\n  IJ".
                    string padding = string.Empty.PadLeft(columnDef.XPos - 1);
                    string tmp = "";
                    while (charLength > columnDef.Size)
                    {
                        charLength -= columnDef.Size;
                        tmp = tmp + value.Substring(0, columnDef.Size) + "\r\n" + padding;

                        value = value.Remove(0, columnDef.Size);
                    }
                    tmp += value;

                    value = tmp;

                }
                else
                {
                    value = value.Substring(0, columnDef.Size);
                }
            }
            else
            {
                //Check Alignment Type          
                if (columnDef.Size > 0)
                {
                    if (columnDef.Alignment == Align.Right)
                    {
                        //Pad column size left
                        value = value.PadLeft(columnDef.Size);
                    }
                    else if (columnDef.Alignment == Align.Center)
                    {
                        // An odd remainder puts the extra space on the right, so Size 6 and "abc"
                        // give " abc  ".
                        int remainder = columnDef.Size - value.Length;

                        if (remainder % 2 > 0)
                        {
                            value = value.PadRight(value.Length + (remainder / 2) + 1);
                        }
                        else
                        {
                            value = value.PadRight(value.Length + (remainder / 2));
                        }

                        value = value.PadLeft(value.Length + (remainder / 2));
                    }
                    else
                    {
                        //Pad right
                        value = value.PadRight(columnDef.Size);
                    }
                }
            }

            return value;
        }
    }
}
