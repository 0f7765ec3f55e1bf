/*
 * Scans every line of the multi-line record text in Data for lines that begin with the
 * ConhecimentoQrCode prefix. Each match becomes a CTeInfCTeSuplCommand in a command list bound to
 * the engine. Execute and Verify both fill that list first and then run or verify it, so either
 * one can be called first. A non-empty list is reused as it is, so a second call adds no duplicate
 * commands. Read or parse failures during the scan are sent to the engine as errors instead of
 * being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300
{
    public class QrCodeCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public QrCodeCommand(string data, AbstractTransformToXmlEngine engine)
                : base(data)
        {
            this.commands = new TransformToXmlCommandList(engine);
        }

        #region ITransformToXmlCommand Members

        public void Execute(StringBuilder sb)
        {
            this.FillQrCodeCommands();
            this.commands.ExecuteCommands(sb);
        }

        public override void Verify()
        {
            this.FillQrCodeCommands();
            this.Verify(this.commands);
        }

        #endregion ITransformToXmlCommand Members

        TransformToXmlCommandList commands;

        private void FillQrCodeCommands()
        {
            // If no line matched, the list is still empty here and the whole scan runs again on
            // the next call.
            if (!this.commands.Empty)
            {
                return;
            }
            using (StringReader sr = new StringReader(this.Data))
            {
                string line = sr.ReadLine();
                try
                {
                    while (line != null)
                    {
                        if (line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoQrCode))
                        {
                            this.commands.AddCommand(new CTeInfCTeSuplCommand(line));
                        }
                        line = this.Engine.ReadLineWithCont(sr);
                    }
                }
                catch (Exception ex)
                {
                    // The error uses the engine's current line number, not this command's own
                    // NumberLine.
                    Engine.CreateError(new TransformError(Engine.NumberLine, "", "", "", "Arquivo com Formação Incorreta", ex.Message));
                }
            }
        }
    }
}
