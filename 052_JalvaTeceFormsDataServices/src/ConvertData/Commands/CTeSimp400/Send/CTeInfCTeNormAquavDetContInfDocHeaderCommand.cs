/*
 * Opens an <infDoc> element with no children of its own. Its content comes from tags appended to
 * the same builder before the footer command closes it.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeInfCTeNormAquavDetContInfDocHeaderCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        public CTeInfCTeNormAquavDetContInfDocHeaderCommand(String data) : base(data)
        {
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            // The reader wraps Data but is never read and is disposed right away, so the record
            // data has no effect on what this command writes.
            using (new StringReader(Data))
            {
                sb.Append("<infDoc>");
            }
        }

        #endregion
    }
}
