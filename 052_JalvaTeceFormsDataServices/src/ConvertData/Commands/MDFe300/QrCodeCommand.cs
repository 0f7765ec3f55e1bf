using JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300
{
    /// <summary>
    /// Classe de comandos de QrCode
    /// </summary>
    public class QrCodeCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        #region Attributes

        /// <summary>
        /// Child commands are built once per instance and reused, so Execute and Verify see the
        /// same list.
        /// </summary>
        private TransformToXmlCommandList commands;

        #endregion

        #region Construtors

        /// <summary>
        /// Contrutor da classe QrCodeCommand, carregando seus dados e ja instanciando em commands
        /// todos os comandos da classe
        /// </summary>
        /// <param name="data"></param>
        /// <param name="engine"></param>
        public QrCodeCommand(string data, AbstractTransformToXmlEngine engine)
            : base(data)
        {
            this.commands = new TransformToXmlCommandList(engine);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Executa cada um dos comandos da classe
        /// </summary>
        /// <param name="sb">StringBuilder do documento</param>
        public void Execute(StringBuilder sb)
        {
            // Filling is lazy and idempotent, so calling Verify before Execute does not add the
            // supplement commands twice.
            this.FillQrCodeCommands();
            commands.ExecuteCommands(sb);
        }

        /// <summary>
        /// Executa cada um da validação dos dados da classe
        /// </summary>
        public override void Verify()
        {
            this.FillQrCodeCommands();
            Verify(this.commands);
        }

        /// <summary>
        /// Função para completar os dados dos commands
        /// </summary>
        private void FillQrCodeCommands()
        {
            // A non-empty list means the data was already scanned; returning here keeps each
            // supplement line from being added again.
            if (!this.commands.Empty)
            {
                return;
            }
            using (var sr = new StringReader(this.Data))
            {
                var line = sr.ReadLine();
                try
                {
                    while (line != null)
                    {
                        // Only lines starting with the supplement prefix become commands; every
                        // other line is skipped without an error.
                        if (line.StartsWith(ManifestoInfMDFeSupl))
                        {
                            this.commands.AddCommand(new MDFeInfMDFeSuplCommand(line));
                        }
                        // Later lines come through the engine so continued lines are joined before
                        // the prefix test.
                        line = this.Engine.ReadLineWithCont(sr);
                    };
                }
                catch (Exception exp)
                {
                    // Any read failure stops the scan and is logged once against the engine's
                    // current line; commands added before it stay in the list.
                    this.Engine.CreateError(new TransformError(this.Engine.NumberLine, string.Empty, string.Empty, string.Empty, @"Arquivo com Formação Incorreta", exp.Message));
                }
            }
        }
        #endregion
    }
}
