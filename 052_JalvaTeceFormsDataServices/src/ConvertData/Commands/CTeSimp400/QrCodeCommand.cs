using JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400
{
    /// <summary>
    /// Classe responsável por ler as linhas do QrCode e transformar o CTeSimp em QrCode
    /// </summary>
    public class QrCodeCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Lista de comandos
        /// </summary>
        private TransformToXmlCommandList commands;

        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        /// <param name="engine"></param>
        public QrCodeCommand(string data, AbstractTransformToXmlEngine engine)
            : base(data)
        {
            // The list is built from the same engine, so queued QR code commands read lines and
            // report errors through it.
            this.commands = new TransformToXmlCommandList(engine);
        }

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
            // Whichever of Execute or Verify runs first builds the list, and the other reuses it.
            this.FillQrCodeCommands();
            this.commands.ExecuteCommands(sb);
        }

        /// <summary>
        /// Verifica os campos do CTeSimp
        /// </summary>
        public override void Verify()
        {
            this.FillQrCodeCommands();
            this.Verify(this.commands);
        }

        /// <summary>
        /// Preenche a lista de comandos pela leitura do QrCode
        /// </summary>
        private void FillQrCodeCommands()
        {
            // Returns early once the list holds commands, so calling Execute after Verify does not
            // queue each QR code line twice.
            if (!this.commands.Empty)
                return;

            using (StringReader reader = new StringReader(this.Data))
            {
                string line;
                line = reader.ReadLine();

                try
                {
                    while (line != null)
                    {
                        // Only lines starting with the QR code prefix become commands; every other
                        // line is passed over.
                        if (line.StartsWith(ConhecimentoQrCode))
                        {
                            this.commands.AddCommand(new CTeInfCTeSuplCommand(line));
                        }

                        // The next line is read through the engine, which can join continuation
                        // lines and keeps the line counter used in errors.
                        line = this.Engine.ReadLineWithCont(reader);
                    }
                }
                catch (Exception ex)
                {
                    // A reading failure records one error at the engine's current line instead of
                    // throwing; commands already queued are kept.
                    this.Engine.CreateError(new TransformError(this.Engine.NumberLine, string.Empty, string.Empty, string.Empty, "Arquivo com Formação Incorreta", ex.Message));
                }
            }
        }
    }
}
