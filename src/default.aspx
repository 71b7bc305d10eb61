<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="default.aspx.cs" Inherits="Sex.Sex" %>
<!DOCTYPE html>
<html>
<head>
    <title>SEX</title>
    <style type="text/css">/*#STYLE#*/</style>
    <script runat="server">/*##*/</script>
</head>
<body>
    <h1>SEX</h1>
</body>
</html>
