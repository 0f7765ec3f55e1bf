using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o fim dos campos da InfCTeNorm do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormFooterCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormFooterCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{
			// Closes infCTeNorm; it depends on the header command having opened it, since nothing
			// here checks the nesting.
			sb.Append("</infCTeNorm>" );
		}
	}

}
