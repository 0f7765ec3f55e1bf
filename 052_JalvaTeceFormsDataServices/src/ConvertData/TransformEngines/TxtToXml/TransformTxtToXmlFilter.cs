using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml
{
    /// <summary>
    /// Cleans the TXT before conversion when RemoveSpacesEmpty is set: the blanks around each field
    /// of each record are removed, records and fields keep their places.
    /// </summary>
    public class TransformTxtToXmlFilter
    {
        public string RemoveEmptySpaces(string txt, string separator)
        {
            if (string.IsNullOrEmpty(txt))
                return txt;

            var lines = txt.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            var sb = new StringBuilder(txt.Length);
            for (var i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    sb.Append(Environment.NewLine);

                var fields = lines[i].Split(new[] { separator }, StringSplitOptions.None);
                for (var j = 0; j < fields.Length; j++)
                    fields[j] = fields[j].Trim();
                sb.Append(string.Join(separator, fields));
            }

            return sb.ToString();
        }
    }
}
