/*
 * Describes a printer with an id, a name and a driver, whose commands are written as a Commands
 * array of DriverCommandVO items.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.Extensions;

namespace JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies
{
    [XmlRoot("Printer")]
    public class FormularyPrinter
    {
        [XmlElement("id")]
        public int Id { get; set; }

        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("Driver")]
        public FormularyDriver Driver { get; set; }

        public FormularyPrinter(int id, string name)
        {
            Id = id;
            Name = name;
        }

        /// <summary>
        /// Id is -1 when the printer is created without arguments. Neither constructor sets Driver,
        /// so it starts null.
        /// </summary>
        public FormularyPrinter()
        {
            Id = -1;
        }
    }

    public class FormularyDriver
    {
        [XmlArray("Commands")]
        [XmlArrayItem("DriverCommandVO")]
        public System.Collections.Generic.List<DriverCommand> Commands { get; set; }

        /// <summary>
        /// The Commands list starts empty rather than null.
        /// </summary>
        public FormularyDriver()
        {
            Commands = new System.Collections.Generic.List<DriverCommand>();
        }
    }

    public class DriverCommand
    {
        /// <summary>
        /// The XML names cross over: Command is written as a Name element and Value as a Command
        /// element, so renaming either attribute changes the file format.
        /// </summary>
        [XmlElement("Name")]
        public string Command { get; set; }

        [XmlElement("Command")]
        public string Value { get; set; }

        public DriverCommand()
        {
        }

        public DriverCommand(string command, string value)
        {
            this.Command = command;
            this.Value = value;
        }
    }
}
