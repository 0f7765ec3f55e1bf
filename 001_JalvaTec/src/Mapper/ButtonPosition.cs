namespace JalvaTec.Mapper
{
	/// <summary>
	/// The cell range under an Item on the Grid (line, column and length in cells) and the text
	/// read there, as Grid reports it through GetPosition.
	/// </summary>
	public class ButtonPosition
	{
		public ButtonPosition(string line, string column, string lenght, string value)
		{
			this.Line = line;
			this.Column = column;
			this.Lenght = lenght;
			this.Value = value;
		}

		public string Line { get; }

		public string Column { get; }

		public string Lenght { get; }

		public string Value { get; }
	}
}
