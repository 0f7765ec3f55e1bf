using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o fim dos campos do Rodo OS  do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormInfModalRodoOSFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormInfModalRodoOSFooterCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormInfModalRodoOSFooterCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{
			// Closes rodoOS, which must already be open inside infModal; nothing here checks that
			// nesting.
			sb.Append("</rodoOS>" ) ;
		}
	}

}
