/*
 * Collects the QR-code lines of a record block into a nested command list, then either runs that
 * list to write XML or verifies it. Both Execute and Verify fill the list first, so either may be
 * called first. Each line of Data that starts with the CTe 3.00 QR-code marker becomes a CTe300
 * CTeInfCTeSuplCommand, bound to the engine passed to the constructor.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400
{
    public class QrCodeCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private TransformToXmlCommandList commands;

        public QrCodeCommand(string data, AbstractTransformToXmlEngine engine)
            : base(data)
        {
            commands = new TransformToXmlCommandList(engine);
        }

        public void Execute(StringBuilder sb)
        {
            FillQrCodeCommands();

            commands.ExecuteCommands(sb);
        }

        public override void Verify()
        {
            FillQrCodeCommands();

            Verify(commands);
        }
        
        private void FillQrCodeCommands()
        {
            // Fill only once, so that Execute after Verify does not add every QR-code command a
            // second time. With no matching line the list stays empty, and the scan runs again on
            // the next call.
            if (!commands.Empty) return;

            using (var sr = new System.IO.StringReader(Data))
            {
                string line = sr.ReadLine();

                try
                {
                    while (line != null)
                    {
                        if (line.StartsWith(AbstractTransformToXmlCTe300.ConhecimentoQrCode))
                        {
                            commands.AddCommand(new CTe300.Send.CTeInfCTeSuplCommand(line));
                        }

                        // Only the first line comes from sr.ReadLine. Every later line goes
                        // through the engine's continuation-aware reader.
                        line = Engine.ReadLineWithCont(sr);
                    }
                }
                catch (Exception ex)
                {
                    // A read failure stops the scan and is recorded at the engine's current line
                    // number. The commands added before it stay in the list.
                    Engine.CreateError(new TransformError(Engine.NumberLine, String.Empty, String.Empty, String.Empty,
                        "Arquivo com Formação Incorreta", ex.Message));
                }
                    
            }

        }
    }
}
