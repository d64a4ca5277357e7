<%@ Application Inherits="WSRestoran.Global" %>
