/*
 * Writes a single tag whose name comes from field 1 and whose value comes from field 2. This lets
 * one command type produce any child of the impressaoControlada block. It appends no enclosing
 * element of its own, and a short line or other failure is reported through Engine.CreateError.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
	/// <summary>
	///     Class Command for ImpressaoControlada Tag
	/// </summary>
	public class NFeImpressaoControladaCamposCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
	{
		/// <summary>
		/// nType holds the tag name, not a type code, and nValue holds that tag's content.
		/// </summary>
		private static readonly int nType = 1;
		private static readonly int nValue = 2;

		/// <summary>
		///     NFeImpressaoControladaCamposCommand constructor
		/// </summary>
		/// <param name="data">Parameters for tag </param>
		public NFeImpressaoControladaCamposCommand(string data) : base(data) { }

		public void Execute(System.Text.StringBuilder sb)
		{
			var strArray = Data.Split(Separator);
			try
			{
				// The element name is taken from the data itself: with Separator '|', the line
				// "X|nome|abc" writes tag nome with value abc.
				AddTag(strArray[nType], strArray[nValue], sb, ImpressaoControlada,
					"<impressaocontrolada>");
			}
			catch (IndexOutOfRangeException ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ImpressaoControlada,
					"<impressaocontrolada>", "", "Faltou campos necessários", ex.Message));
			}
			catch (Exception ex)
			{
				Engine.CreateError(new TransformError(NumberLine, ImpressaoControlada,
					"<impressaocontrolada>", "", "Erro não identificado", ex.Message));
			}
		}
	}
}
