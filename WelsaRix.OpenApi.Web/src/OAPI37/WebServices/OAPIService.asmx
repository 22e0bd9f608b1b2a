<%@ WebService Language="C#" CodeBehind="OAPIService.asmx.cs" Class="OAPI37.WebServices.OAPIService" %>
