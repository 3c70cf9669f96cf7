<%@ Page Title="Phone numbers" Language="C#" MasterPageFile="~/mainMaster.Master" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="SYNC_Telephony._default" %>
<%@ Register TagPrefix="ej" Namespace="Syncfusion.JavaScript.Web" Assembly="SYNC_Telephony" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <ej:Grid ID="mainGrid" runat="server" DataUrl="~/api/main1" OnServerEditRow="mainGrid_ServerEditRow" OnServerExcelExporting="mainGrid_ServerExcelExporting" />
</asp:Content>
