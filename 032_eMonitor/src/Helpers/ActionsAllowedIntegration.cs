/*
 * Describes the ProcessManager integration actions a screen can offer. Each one pairs an action
 * code from MonitorActionConstants with a key, a display name, an icon CSS class and the
 * controller/action pair to invoke. The eight preset instances are public static fields, and
 * GetAll finds them by reflection instead of reading a hand-kept list, so a new preset field is
 * included without further changes.
 */
using eMonitor.Helpers.Actions;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;

namespace eMonitor.Helpers
{
    public class ActionsAllowedIntegration : IComparable
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string ImagesClass { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        public string Class { get; set; }

        public ActionsAllowedIntegration()
        {

        }

        /// <summary>
        /// The parameter order differs from the property order: classAction, the action code, comes
        /// first and is stored in Class, while action comes last and is the MVC action method name.
        /// </summary>
        public ActionsAllowedIntegration(string classAction, string key, string name, string imagesClass,
            string controller, string action)
        {
            this.Class = classAction;
            this.Key = key;
            this.Name = name;
            this.ImagesClass = imagesClass;
            this.Controller = controller;
            this.Action = action;
        }


        /// <summary>
        /// In every preset, Key matches the field name, Controller is "ProcessManager" and Action
        /// is "Action" followed by the key.
        /// </summary>
        public static ActionsAllowedIntegration Authorization = new ActionsAllowedIntegration(MonitorActionConstants.ProcessManagerAuthorization, "Authorization",
           "Integração de Autorização", "icon-svg-file-check",
           "ProcessManager", "ActionAuthorization");

        public static ActionsAllowedIntegration Cancel = new ActionsAllowedIntegration(MonitorActionConstants.ProcessManagerCancel, "Cancel",
            "Integração de Cancelamento", "icon-svg-file-cancel",
            "ProcessManager", "ActionCancel");

        public static ActionsAllowedIntegration Nullify = new ActionsAllowedIntegration(MonitorActionConstants.ProcessManagerNullify, "Nullify",
            "Integração de Inutilização", "icon-svg-file-null",
            "ProcessManager", "ActionNullify");

        public static ActionsAllowedIntegration Rejections = new ActionsAllowedIntegration(MonitorActionConstants.ProcessManagerRejections, "Rejections",
            "Integração de Rejeição", "icon-svg-file-rejected",
            "ProcessManager", "ActionRejections");

        public static ActionsAllowedIntegration Events = new ActionsAllowedIntegration(MonitorActionConstants.ProcessManagerEvents, "Events",
            "Integração de Eventos", "icon-svg-file-global",
            "ProcessManager", "ActionEvents");

        public static ActionsAllowedIntegration ReprocessEventRejected = new ActionsAllowedIntegration(MonitorActionConstants.ProcessManagerReprocessLastRejectedEvent, "ReprocessEventRejected",
            "Reprocessar último evento rejeitado", "icon-svg-file-reprocess",
            "ProcessManager", "ActionReprocessEventRejected");

        public static ActionsAllowedIntegration CreatePedAjust = new ActionsAllowedIntegration(MonitorActionConstants.ProcessManagerCreateAdjustProcess, "CreatePedAjust",
            "Criar processo de ajuste", "icon-svg-file-cloud-download",
            "ProcessManager", "ActionCreatePedAjust");
        
        public static ActionsAllowedIntegration ReprocessB2B = new ActionsAllowedIntegration(MonitorActionConstants.ProcessManagerReprocessB2B, "ReprocessB2B",
            "Reprocessar B2B", "icon-svg-file-mail",
            "ProcessManager", "ActionReprocessB2B");

        public static IEnumerable<ActionsAllowedIntegration> GetAll()
        {
            return GetAllActions();
        }

        /// <summary>
        /// Lazily yields each public static field declared on this type whose value is an
        /// ActionsAllowedIntegration. Fields are read only when the caller iterates, and they are
        /// read again on every new enumeration. The order is whatever GetFields returns, and .NET
        /// does not promise that this is declaration order.
        /// </summary>
        private static IEnumerable<ActionsAllowedIntegration> GetAllActions()
        {
            Type type = typeof(ActionsAllowedIntegration);
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
            foreach (FieldInfo fi in fields)
            {
                // FieldInfo.GetValue ignores its instance argument for static fields, so this
                // object only fills the parameter.
                var dummy = new ActionsAllowedIntegration();
                ActionsAllowedIntegration locatedValue = fi.GetValue(dummy) as ActionsAllowedIntegration;
                // The as-cast gives null for a public static field of another type or for a field
                // set to null, so such fields are skipped instead of throwing.
                if (locatedValue != null)
                {
                    yield return locatedValue;
                }
            }
        }

        public int CompareTo(object obj)
        {
            throw new NotImplementedException();
        }
    }
}
