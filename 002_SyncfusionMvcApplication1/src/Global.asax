<%@ Application Codebehind="Global.asax.cs" Inherits="SyncfusionMvcApplication1.MvcApplication" Language="C#" %>
