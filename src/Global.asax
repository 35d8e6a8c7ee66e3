<%@ Application Inherits="EllaBex.Global" Language="C#" %>
