<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Merge.aspx.cs" Inherits="Sex.Merge" %>
<form id="form1" runat="server">
</form>
