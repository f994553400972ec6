<%@ Application Codebehind="Global.asax.cs" Inherits="MvcListViewEditing.MvcApplication" Language="C#" %>
