/*
 * Adds MVC HTML helpers that render a date text box inside a div with the class
 * dateTextBoxContainer. DatePickerFor reads the current value and the field name from a model
 * expression and passes both to DatePicker, which builds the markup.
 */
using System;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Linq.Expressions;

namespace JalvaTec.eForms.eColdWeb.Classes
{
    public static class HtmlHelperExtension
    {
        /// <summary>
        /// Renders a text input whose id and name are both set to name. A DateTime other than
        /// MinValue is shown in the current culture's short date format, and a string is shown as
        /// given. A null date leaves out the value attribute, while other types and
        /// DateTime.MinValue give an empty value attribute.
        /// </summary>
        public static MvcHtmlString DatePicker(this HtmlHelper helper, string name, object date, bool nullable = false)
        {
            TagBuilder div = new TagBuilder("div");
            div.AddCssClass("dateTextBoxContainer");

            // add the textbox part
            TagBuilder textBox = new TagBuilder("input");
            textBox.MergeAttribute("id", name);
            textBox.MergeAttribute("name", name);
            textBox.MergeAttribute("type", "text");
            // When nullable is false, no nullable attribute is written at all.
            if (nullable) textBox.MergeAttribute("nullable", "true");

            textBox.AddCssClass("dateTextBox");

            if (date != null)
            {
                string modelDate = string.Empty;
                if ((date is DateTime? || date is DateTime) && (DateTime)date != DateTime.MinValue)
                {
                    modelDate = ((DateTime)date).ToShortDateString();
                }
                else if (date is string)
                {
                    modelDate = (string)date;
                }

                textBox.MergeAttribute("value", modelDate);
            }

            // add to the div
            div.InnerHtml = textBox.ToString();

            return MvcHtmlString.Create(div.ToString());
        }

        /// <summary>
        /// Compiles the expression on every call and evaluates it against the model. For m =&gt;
        /// m.Start the field name is "Start". The nullable flag is never set from here.
        /// </summary>
        public static MvcHtmlString DatePickerFor<TModel, TProperty>(this HtmlHelper<TModel> helper, Expression<Func<TModel, TProperty>> expression) where TModel : class
        {
            var func = expression.Compile();
            var date = func(helper.ViewData.Model);

            string name = ExpressionHelper.GetExpressionText(expression);

            return DatePicker(helper, name, date);
        }
    }
}
