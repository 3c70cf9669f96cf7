<%@ Application Language="C#" CodeBehind="Global.asax.cs" Inherits="SYNC_Telephony.Global" %>
