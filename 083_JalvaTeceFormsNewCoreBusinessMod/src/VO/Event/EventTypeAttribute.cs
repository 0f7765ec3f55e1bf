/*
 * Custom attribute that carries a string Code; the parameterless constructor leaves Code null.
 */
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Event
{
    public class EventTypeAttribute : Attribute
    {
        public String Code { get; set; }

        public EventTypeAttribute()
        {
        }

        public EventTypeAttribute(String code)
        {
            Code = code;
        }
    }
}
