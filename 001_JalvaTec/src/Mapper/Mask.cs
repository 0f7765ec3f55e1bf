namespace JalvaTec.Mapper 
{
	#region Importações
	using System;

	#endregion

	/// <summary>
	/// Summary description for Mask.
	/// </summary>
	public class Mask 
	{
		#region Métodos Públicos
		/// <summary>
		/// Construtor Default  Da Classe.
		/// </summary>
		public Mask() 
		{
		}

		/// <summary>
		/// Verifica se o valor 'strValue' obedece a máscara 'strMask'.
		/// </summary>
		/// <param name="strValue">Valor a ser validado.</param>
		/// <param name="strMask">Máscara que definirá tecnicamente a valididade do valor.</param>
		/// <returns>Verdadeiro se confere, falso se não.</returns>
		public bool ValidateMask(string strValue, string strMask) 
		{
			// Mask symbols: '#' skips exactly one character. '*' consumes characters up to one of
			// | / \ - space . , and does not consume the separator. Any other character must match
			// the value literally. Any exception, including reading past the end of the value,
			// gives false.
			bool result = true;
			try 
			{
				int pos = 0; // posição na máscara
				int i = 0; // posição na string

				while (pos < strMask.Length) 
				{
					string msk = strMask.Substring(pos ,1 );

					switch (msk) 
					{
						// '#' does not check the character, or whether one is there at all.
						case  "#":
							pos++;
							i++;
							break;
				
						case  "*":
							bool end = false;
							while ((i < strValue.Length) && !end) 
							{
								string ch = strValue.Substring (i,1);
								if ((ch == "|") || (ch == "/") || (ch == @"\") || (ch == "-") || (ch == " ") || (ch == ".") || (ch == ","))
									end = true;
								else 
									i++;
							}
							pos++;
							break;

						default:
							if (strValue.Substring(i,1) == msk) 
							{
								pos++;
								i++;
							}
							else 
							{
								// formato invalido
								throw new Exception("invalid format");
							}
							break;
					}
				} // while

				// Characters left in the value after the mask is used up make it invalid. Example:
				// mask "##" and value "123" gives false.
				if (i < strValue.Length) 
				{
					// formato invalido
					throw new Exception("invalid format");
				}
			}
			catch 
			{
				result = false;
			}
			return result;
		}
		#endregion
	}
}
