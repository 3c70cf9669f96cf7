<%@ Page Title="Contact" Language="C#" MasterPageFile="~/mainMaster.Master" AutoEventWireup="true" CodeBehind="Contact.aspx.cs" Inherits="SYNC_Telephony.Contact" %>

<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Contact</h2>
    <p>Questions about the phone-number inventory go to the telephony team.</p>
</asp:Content>
