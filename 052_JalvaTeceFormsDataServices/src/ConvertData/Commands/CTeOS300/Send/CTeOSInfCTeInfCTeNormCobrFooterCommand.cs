using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeOS300.Send
{
    using TransformEngines.TxtToXml;using TransformEngines.TxtToXml.CTeOS;

    /// <summary>
	/// <para>
	/// Responsável por tratar o Rodape dos campos da Cobranca do bloco OS: Conhecimento / Informações
	/// do CTe / Informações do CTe do Tipo Normal / Cobrança.
	/// </para>
	/// </summary>
	public class CTeOSInfCTeInfCTeNormCobrFooterCommand : AbstractTransformToXmlCTeOS300, ITransformToXmlCommand
	{
		/// <summary>
		/// <inheritdoc cref="CTeOSInfCTeInfCTeNormCobrFooterCommand"/>
		/// </summary>
		/// <param name="data"><inheritdoc cref="AbstractTransformToXmlCTeOS300.AbstractTransformToXmlCTeOS300(string)" path="/param[@name='data']"/></param>
		public CTeOSInfCTeInfCTeNormCobrFooterCommand(string data) : base(data)
		{
		}

		/// <summary>
		/// <inheritdoc cref="ITransformToXmlCommand.Execute(StringBuilder)"/>
		/// </summary>
		public void Execute(StringBuilder sb)
		{
			// Closes the element opened by the billing header command; the two must run as a pair
			// or the XML will be unbalanced.
			sb.Append("</cobr>" );
		}
	}

}
