<%@ Application Inherits="WebPiloto.MvcApplication" Language="C#" %>
