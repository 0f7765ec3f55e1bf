/*
 * Row of event data with two read-only text properties, TypeEvent and DocumentStatus.
 * EnumDescription derives these from the matching enum values each time they are read.
 */
using System;
using System.ComponentModel;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Services.Business.Events
{
    public class UnauthorizedEventsManagerVO
    {
        public Int64 EventId { get; set; }
        public Int64 LogDocId { get; set; }
        public Int64 JobId { get; set; }       
        public string Serie { get; set; }       
        public string DocNumber { get; set; }       
        public string Dest { get; set; }       
        public DateTime EventDate { get; set; }       
        public short Sequence { get; set; }       
        public EventEnum TypeEventEnum { get; set; }       
        public string TypeEvent => EnumDescription(TypeEventEnum);
        
        public LogDocumentStatusEnum Kind { get; set; }       
        public string DocumentStatus => EnumDescription(Kind);    
        public string Rejection { get; set; }       
        public string DocKey { get; set; } 

        /// <summary>
        /// Returns the first DescriptionAttribute text of a defined enum value, "Nulo" when that
        /// text is null, and ToString otherwise. An undefined value such as a cast 99 skips the
        /// attribute lookup and returns "99", and a null argument throws at GetType.
        /// </summary>
        public static string EnumDescription(System.Enum e)
        {
            Type type = e.GetType();
            DescriptionAttribute[] attributes = new DescriptionAttribute[] { };

            if (Enum.IsDefined(type, e))
            {
                System.Reflection.FieldInfo fi = type.GetField(e.ToString());

                attributes =
                    (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            }

            return attributes.Length > 0 ? attributes[0].Description ?? "Nulo" : e.ToString();
        }

    }
}
