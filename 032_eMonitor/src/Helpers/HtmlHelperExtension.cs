/*
 * HTML helper extensions for views: a lookup into the global "Language" resource file, and
 * builders for a date text box wrapped in a div and for a numeric text box. The ...For overloads
 * compile the lambda, evaluate it against the view's model and use the expression text as both id
 * and name of the field before delegating to the name-based builders. The dateTextBox and
 * numericTextBox CSS classes let the markup be styled or selected.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Linq.Expressions;

namespace eMonitor.Helpers
{
    public static class HtmlHelperExtension
    {
        /// <summary>
        /// Recupera o valor do resource específico
        /// </summary>
        public static string ResourceString<TModel>(this HtmlHelper<TModel> helper, string key)
        {
            // Convert.ToString turns a null lookup result, such as a missing key, into an empty
            // string.
            return Convert.ToString(HttpContext.GetGlobalResourceObject("Language", key));
        }

        /// <summary>
        /// CampoData
        /// </summary>        
        /// <param name="helper"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static MvcHtmlString DatePicker(this HtmlHelper helper, string name)
        {
            // Defaults the field to today's date; pass null to the object overload to get an input
            // with no value attribute.
            return DatePicker(helper, name, DateTime.Now);
        }

        /// <summary>
        /// CampoData
        /// </summary>        
        /// <param name="helper"></param>
        /// <param name="name"></param>
        /// <param name="date"></param>
        /// <returns></returns>
        public static MvcHtmlString DatePicker(this HtmlHelper helper, string name, object date)
        {
            //Div
            var divTag = new TagBuilder("div");
            divTag.AddCssClass("dateTextBoxContainer");

            //Input
            var inputTag = new TagBuilder("input");
            inputTag.MergeAttribute("id", name);
            inputTag.MergeAttribute("name", name);
            inputTag.MergeAttribute("type", "text");
            inputTag.AddCssClass("dateTextBox");

            //Valor do campo
            if (date != null)
            {
                var fixedDate = string.Empty;

                // A boxed nullable DateTime arrives as a plain DateTime, so both checks match it.
                // DateTime.MinValue counts as unset and leaves the value empty. Other dates are
                // formatted with the current culture's short date pattern.
                if (((date is DateTime?) || (date is DateTime)) && ((DateTime)date) != DateTime.MinValue)
                {
                    fixedDate = ((DateTime)date).ToShortDateString();
                }
                else if (date is string)
                {
                    // Strings pass through unformatted; any other type writes an empty value
                    // attribute.
                    fixedDate = (string)date;
                }

                // For any non-null date a value attribute is written, even when it is empty.
                inputTag.MergeAttribute("value", fixedDate);
            }

            //Div + Input
            divTag.InnerHtml = inputTag.ToString();

            // TagBuilder.ToString HTML-encodes the attribute values, while the inner HTML is
            // inserted as built.
            return MvcHtmlString.Create(divTag.ToString());
        }

        /// <summary>
        /// DatePicker para Model
        /// </summary>
        public static MvcHtmlString DatePickerFor<TModel, TProperty>(this HtmlHelper<TModel> helper,
                                                                  Expression<Func<TModel, TProperty>> expression) where TModel : class
        {
            // The lambda is compiled and run against ViewData.Model to read the current property
            // value.
            var func = expression.Compile();

            TProperty value = func(helper.ViewData.Model);

            // GetExpressionText turns m => m.Order.Date into "Order.Date", which becomes both id
            // and name.
            var name = System.Web.Mvc.ExpressionHelper.GetExpressionText(expression);

            return DatePicker(helper, name, value);
        }

        public static MvcHtmlString NumericTextBox(this HtmlHelper helper, string name)
        {
            return NumericTextBox(helper, name, string.Empty);
        }

        public static MvcHtmlString NumericTextBox(this HtmlHelper helper, string name, string value)
        {
            //Input
            var inputTag = new TagBuilder("input");
            inputTag.MergeAttribute("id", name);
            inputTag.MergeAttribute("name", name);
            inputTag.MergeAttribute("type", "text");
            inputTag.AddCssClass("numericTextBox");

            // A null or empty value writes no value attribute at all.
            if (!String.IsNullOrEmpty(value))
                inputTag.MergeAttribute("value", value);

            return MvcHtmlString.Create(inputTag.ToString());
        }

        /// <summary>
        /// NumericTextBox para Model
        /// </summary>
        public static MvcHtmlString NumericTextBoxFor<TModel, TProperty>(this HtmlHelper<TModel> helper,
                                                                        Expression<Func<TModel, TProperty>> expression) where TModel : class
        {
            var func = expression.Compile();

            TProperty value = func(helper.ViewData.Model);

            var name = System.Web.Mvc.ExpressionHelper.GetExpressionText(expression);

            // A null property value becomes an empty string and so renders without a value; other
            // values use Convert.ToString's culture formatting.
            return NumericTextBox(helper, name, System.Convert.ToString(value));
        }
    }
}
