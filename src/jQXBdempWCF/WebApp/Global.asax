<%@ Application Inherits="jQXBdempWCF.WebApp.Global" Language="C#" %>
