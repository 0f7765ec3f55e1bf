/*
 * Defines two XML-serializable shapes for proxy settings. ConnectorProxy maps a ConfigProxyVO root
 * with PascalCase children, and ConnectorProxyNFCe maps a Proxy root that wraps a lowercase fields
 * element. Both keep their two flags as private bools behind string properties, so the XML carries
 * text while callers read HasProxyServer and UsingAutentication. The flag setters parse
 * differently: ConnectorProxy uses the ToBoolean extension, while Fields uses Convert.ToBoolean.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.License.VO.Util;

namespace JalvaTec.License.VO
{
  [XmlRoot("ConfigProxyVO")]
  public class ConnectorProxy
  {
    private string _port;

    [XmlElement("Address")]
    public string Address { get; set; }

    [XmlElement("Domain")]
    public string Domain { get; set; }

    [XmlElement("Password")]
    public string Password { get; set; }

    [XmlElement("Port")]
    public string Port
    {
      get { return _port; }
      // Surrounding whitespace is dropped on assignment. Assigning null throws, because Trim is
      // called on the value.
      set { _port = value.Trim(); }
    }

    [XmlElement("UserName")]
    public string UserName { get; set; }

    private bool _proxyServer;

    [XmlElement("UsesProxyServer")]
    public string UsesProxyServer
    {
      get { return Convert.ToString(_proxyServer); }
      // The getter always emits "True" or "False". A value that was read in as "1" is therefore
      // written back as "True".
      set { _proxyServer = value.ToBoolean(); }
    }

    private bool _proxyAutentication;

    [XmlElement("UsesProxyAutentication")]
    public string UsesProxyAutentication
    {
      get { return Convert.ToString(_proxyAutentication); }
      set { _proxyAutentication = value.ToBoolean(); }
    }

    public bool HasProxyServer()
    {
      return _proxyServer;
    }

    public bool UsingAutentication()
    {
      return _proxyAutentication;
    }
  }

  [XmlRoot("Proxy")]
  public class ConnectorProxyNFCe
  {
    [XmlElement("fields")]
    public Fields Fields { get; set; }
  }

  public class Fields
  {
    [XmlElement("address")]
    public string Adress { get; set; }

    [XmlElement("domain")]
    public string Domain { get; set; }

    [XmlElement("password")]
    public string Password { get; set; }

    private string _port;
    [XmlElement("port")]
    public string Port
    {
      get { return _port; }
      set { _port = value.Trim(); }
    }

    [XmlElement("username")]
    public string UserName { get; set; }

    private bool _proxyServer;

    [XmlElement("usesProxyServer")]
    public string UsesProxyServer
    {
      get { return Convert.ToString(_proxyServer); }
      // Convert.ToBoolean accepts only true/false text (case-insensitive) and throws
      // FormatException on input such as "1". ConnectorProxy's setter instead falls back to
      // numeric parsing.
      set { _proxyServer = Convert.ToBoolean(value); }
    }

    private bool _proxyAutentication;

    [XmlElement("usesProxyAutentication")]
    public string UsesProxyAutentication
    {
      get { return Convert.ToString(_proxyAutentication); }
      set { _proxyAutentication = Convert.ToBoolean(value); }
    }

    public bool HasProxyServer()
    {
      return _proxyServer;
    }

    public bool UsingAutentication()
    {
      return _proxyAutentication;
    }
  }
}
