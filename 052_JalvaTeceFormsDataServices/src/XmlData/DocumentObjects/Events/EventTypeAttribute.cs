/*
 * Attribute that carries one string Code, set through the constructor or the Code property.
 */
using System;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class EventTypeAttribute : Attribute
    {
        public string Code { get; set; }

        public EventTypeAttribute() { }

        public EventTypeAttribute(string Code) => this.Code = Code;
    }
}
