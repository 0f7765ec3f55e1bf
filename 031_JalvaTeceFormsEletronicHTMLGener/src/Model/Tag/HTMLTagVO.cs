/*
 * Models an HTML element tree and renders it to markup text. GenerateHTML writes the opening tag
 * with its classes and attributes, then the HTML-encoded text Value, then each child recursively
 * in list order, and finally the closing tag. The text therefore always comes before any child
 * elements.
 */
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model.Attribute;
using System.Collections.Generic;
using System.Net;

namespace JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary.Model.Tag
{
    public class HTMLTagVO
    {
        public HTMLTagVO()
        {
            Classes           = new List<string>();
            Attributes        = new List<AbstractHTMLAttributeVO>();
            ChildrenTags      = new List<HTMLTagVO>();
        }

        public string                              TagName      { get; set;}
        public string                              Value        { get; set;}
        public List<string>                        Classes      { get; set;}
        public List<AbstractHTMLAttributeVO>       Attributes   { get; set;}
        public List<HTMLTagVO>                     ChildrenTags { get; set; }

        private string OpenTagHTML()
        {
            string HTML = "<" + TagName;

            // With no classes and no attributes the tag closes at once, so TagName "p" yields
            // "<p>".
            if ((Classes == null || Classes.Count == 0) && (Attributes == null || Attributes.Count == 0))
            {
                HTML += ">";
            }
            else
            {
                if (Classes != null && Classes.Count > 0)
                {
                    // Classes are joined by spaces into one class attribute, so ["a","b"] gives
                    // class="a b".
                    HTML += "  class=\"";
                    HTML += string.Join(" ", Classes);
                    HTML += "\"";
                }

                if(Attributes!= null && Attributes.Count>0)
                {
                    foreach(AbstractHTMLAttributeVO item in Attributes)
                    {
                        // Valued attributes get their value HTML-encoded, name-only ones are
                        // written bare, and any other subtype is skipped.
                        if(item is HTMLAttributeValluableVO)
                        {
                            HTML += " " + item.Name + "=\"";
                            HTML += WebUtility.HtmlEncode(((HTMLAttributeValluableVO)item).Value);
                            HTML += "\"";
                        }
                        else if(item is HTMLAttributeJustNameVO)
                        {
                            HTML += " "+item.Name;
                        }
                    }
                }

                HTML += ">";
            }
           
            // The text is encoded after the opening tag so that markup characters in Value appear
            // as text.
            HTML += WebUtility.HtmlEncode(Value);
            return HTML;
        }

        public string GenerateHTML()
        {
            string HTML = OpenTagHTML();

            foreach(HTMLTagVO item in ChildrenTags)
            {
                HTML += item.GenerateHTML();
            }

            return HTML + "</" + TagName + ">";
        }

  
    }
}
