<%@ WebService Language="c#" Class="WSRestoran.Service1" %>
