<%@ Application Codebehind="src/Global.asax.cs" Inherits="JalvaTec.eForms.eColdWeb.MvcApplication" Language="C#" %>
