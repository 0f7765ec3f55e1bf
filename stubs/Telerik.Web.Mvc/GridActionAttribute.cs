// Stand-in for Telerik.Web.Mvc's GridActionAttribute: on a grid's ajax request the action's model
// (a GridModel or a plain list) goes back as JSON {data, total}; without custom binding the filter
// sorts and pages the full list itself with the request's GridCommand.
using System;
using System.Collections;
using System.Linq;
using System.Web.Mvc;
using Telerik.Web.Mvc.Extensions;

namespace Telerik.Web.Mvc
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class GridActionAttribute : ActionFilterAttribute
    {
        public bool EnableCustomBinding { get; set; }
        public string GridName { get; set; }

        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            if (filterContext.Exception != null && !filterContext.ExceptionHandled) return;
            var request = filterContext.HttpContext.Request;
            bool ajax = request.Headers["X-Requested-With"] == "XMLHttpRequest";

            object model;
            var view = filterContext.Result as ViewResultBase;
            var json = filterContext.Result as JsonResult;
            if (view != null && ajax) model = view.ViewData.Model;
            else if (json != null) model = json.Data;
            else return;

            GridModel grid = model as GridModel;
            if (model == null && view != null)
                grid = new GridModel(); // an action that found no rows returns View() with no model
            else if (grid == null)
            {
                var list = model as IEnumerable;
                if (list == null || model is string) return;
                grid = new GridModel(list);
            }

            object data = grid.Data;
            int total = grid.Total;
            // Without custom binding the action hands over every row: sort and cut the page here.
            var rows = (grid.Data ?? new object[0]).Cast<object>().ToList();
            if (!EnableCustomBinding && rows.Count == total)
            {
                var command = (GridCommand)new GridCommandModelBinder().BindModel(filterContext.Controller.ControllerContext,
                    new ModelBindingContext { ModelName = GridName, ValueProvider = filterContext.Controller.ValueProvider });
                data = rows.ToGridModel(command.Page, command.PageSize, command.SortDescriptors).Data;
            }

            filterContext.Result = new JsonResult
            {
                Data = new { data = data, total = total },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }
    }
}
