<%@ WebService Language="C#" Class="JalvaTec.eForms.ColdWebService.ColdWebService, JalvaTec.eForms.ColdWebService" %>
