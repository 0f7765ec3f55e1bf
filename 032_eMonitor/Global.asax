<%@ Application Codebehind="src/Global.asax.cs" Inherits="eMonitor.MvcApplication" Language="C#" %>
