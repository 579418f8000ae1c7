/*
 * Sends WS-Management SOAP requests over HTTP or HTTPS and turns the responses into strings, XML
 * documents or deserialized objects. The public Create, Get, Put, Delete, Enumerate and Invoke
 * methods serialize or deserialize with XmlSerializer and take the resource URI from the type's
 * XmlRoot namespace. Each of them passes through WS_Request, which builds the envelope text and
 * hands it to LoadXML and LoadXmlEx for the HTTP round trip. The address, URL, proxy and
 * credential cache set in the constructor are shared by every request. Transport and parse
 * failures usually come back as null or false rather than as exceptions. Enumeration is one
 * Enumerate call followed by Pull calls until the server reports EndOfSequence.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Net;
using System.IO;
using System.Text;
using System.Security.Principal;
using System.Collections;
using System.Runtime;
using System.Reflection;

namespace ManageabilityStack
{
    // ####################################################################################
    // #####################  WsManDirectClient object  ###################################
    // ####################################################################################

    public class WsManDirectClient
    {
        /// <summary>
        /// These names build endpoint-reference elements in GetEndpointReference and find them
        /// again by LocalName in GetReferenceUri and GetReferenceSelector.
        /// </summary>
        public const string WSMAN_NAMESPACE_URI = "http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd";
        public const string WSMAN_PREFIX = "wsman";
        public const string WSMAN_URI_FIELD = "ResourceURI";
        public const string WSMAN_SELECTOR_SET_FIELD = "SelectorSet";
        public const string WSMAN_SELECTOR_FIELD = "Selector";                // Element
        /// <summary>
        /// "Name" is the attribute on each Selector element, and Delete(object) also tries it as a
        /// field name.
        /// </summary>
        public const string WSMAN_SELECTOR_NAME = "Name";

        // WS Actions
        private const string WS_ACTION_ENUM   = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Enumerate";
        /// <summary>
        /// These values go into wsa:Action. WS_Request compares the action with WS_ACTION_PULL to
        /// decide whether to add the Pull-only headers.
        /// </summary>
        private const string WS_ACTION_PULL   = "http://schemas.xmlsoap.org/ws/2004/09/enumeration/Pull";
        private const string WS_ACTION_GET    = "http://schemas.xmlsoap.org/ws/2004/09/transfer/Get";
        private const string WS_ACTION_PUT    = "http://schemas.xmlsoap.org/ws/2004/09/transfer/Put";
        private const string WS_ACTION_DELETE = "http://schemas.xmlsoap.org/ws/2004/09/transfer/Delete";
        private const string WS_ACTION_CREATE = "http://schemas.xmlsoap.org/ws/2004/09/transfer/Create";

        /// <summary>
        /// Holds scheme, host and port with no path. It is the prefix of wsa:To, the base of the
        /// request URL, the HTTP connection group name and the Address of built references.
        /// </summary>
        private string _address;
        private bool _secure = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public WsManDirectClient(string host, string user, string pass, bool tls, ushort port, WebProxy httpproxy)
        {
            this.Hostname = host;
            this._secure = tls;
            this._address = (this._secure ? "https://" : "http://") + this.Hostname + ":" + port;
            this.Username = user;
            this.Password = pass;
            this._port = (ushort)port;
            this.relateto = Guid.NewGuid();
            this.Url = this._address + "/wsman";
            this.HttpProxy = httpproxy;
            int index;
            string Domain;
            // Credentials are set here only when a password is given. A user name with a backslash
            // after its first character selects Negotiate with a domain; any other name selects
            // Digest.
            if (this.Password != null && this.Password.Length > 0)
            {
                index = this.Username.IndexOf("\\");
                // index > 0, so a name that starts with a backslash has no domain part and goes to
                // the Digest branch with the name unchanged.
                if (index > 0)
                {
                    string username = this.Username.Substring(index + 1);
                    Domain = this.Username.Substring(0, index);
                    AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, string.Format("NetworkCredential Kerberos: User={0}, Domain={1}", username, Domain));
                    // CustomTargetNameDictionary is a process-wide static. The ContainsKey check
                    // keeps a second client for the same Url from failing on a duplicate-key Add,
                    // and the first registered target name stays in effect.
                    if (System.Net.AuthenticationManager.CustomTargetNameDictionary.ContainsKey(this.Url) == false)
                    {
                        // The Kerberos target name is "HTTP/" plus the host and a fixed port, and
                        // the port is chosen by the URL scheme.
                        string DefaultCustomKerberosTargetName = "HTTP/" + Hostname + ":16993";
                        if (this.Url.StartsWith("https", StringComparison.CurrentCultureIgnoreCase)) { DefaultCustomKerberosTargetName = "HTTP/" + Hostname + ":16992"; }
                        System.Net.AuthenticationManager.CustomTargetNameDictionary.Add(this.Url, DefaultCustomKerberosTargetName);
                    }
                    // The cache holds one entry for this Url and authentication scheme. LoadXmlEx
                    // attaches it to every request.
                    CredentialCache Credentials = new CredentialCache();
                    Credentials.Add(new Uri(this.Url), "Negotiate", new System.Net.NetworkCredential(username, Password, Domain));
                    this.Credentials = Credentials;
                }
                else
                {
                    AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Event, "NetworkCredential HTTP Digest: " + this.Username);
                    CredentialCache Credentials = new CredentialCache();
                    Credentials.Add(new Uri(this.Url), "Digest", new NetworkCredential(this.Username, this.Password));
                    this.Credentials = Credentials;
                }
            }
            // With an empty user and an empty password, the current logon's
            // DefaultNetworkCredentials are used over Negotiate. A user name with no password
            // matches neither branch, so Credentials stays null.
            if ((this.Password == null || this.Password.Length == 0) && (this.Username == null || this.Username.Length == 0))
            {
                if (System.Net.AuthenticationManager.CustomTargetNameDictionary.ContainsKey(this.Url) == false)
                {
                    string DefaultCustomKerberosTargetName = "HTTP/" + Hostname + ":16993";
                    if (this.Url.StartsWith("https", StringComparison.CurrentCultureIgnoreCase)) { DefaultCustomKerberosTargetName = "HTTP/" + Hostname + ":16992"; }
                    System.Net.AuthenticationManager.CustomTargetNameDictionary.Add(this.Url, DefaultCustomKerberosTargetName);
                }
                CredentialCache Credentials = new CredentialCache();
                Credentials.Add(new Uri(this.Url), "Negotiate", System.Net.CredentialCache.DefaultNetworkCredentials);
                this.Credentials = Credentials;
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {            
        }

        /// <summary>
        /// Create a new resource given resource URI an content
        /// </summary>
        private string WS_Create(string resourceUri, string data)
        {
            // This drops the XML declaration that XmlSerializer writes through a StringWriter,
            // plus its line break (CRLF on Windows, LF under Mono). Without it the declaration
            // would land inside s:Body and the envelope would not be valid XML.
            XmlDocument X = WS_Request(WS_ACTION_CREATE, resourceUri, data.Substring(data.IndexOf("?>") + 2).TrimStart(), null, null);
            if (X == null) return null;
            // The lookup uses the qualified name, so the response must use the prefix "wsman".
            // Exactly one match is required, and zero or several matches give null.
            XmlNodeList N = X.GetElementsByTagName("wsman:ResourceURI");
            if (N == null || N.Count != 1) return null;
            return N[0].InnerXml;
        }
        
        /// <summary>
        /// Returns the Namespace of an XmlRootAttribute declared directly on the type, because
        /// inherit is false and the match is on the exact type. Without one it returns an empty
        /// string. That namespace serves as the WS-Management resource URI.
        /// </summary>
        public static string GetResourceUri(System.Type type)
        {
            object[] Attributes = type.GetCustomAttributes(false);
            object Attribute;
            for (int i = 0; i < Attributes.Length; i++)
            {
                Attribute = Attributes[i];
                if (Attribute.GetType() == typeof(XmlRootAttribute))
                {
                    return ((XmlRootAttribute)Attribute).Namespace;
                }
            }
            return "";
        }             

        /// <summary>
        /// Create a new resource
        /// </summary>
        public string Create(object resource)
        {
            // Serializing through a StringWriter produces the XML declaration that WS_Create
            // removes before the text goes into the body.
            XmlSerializer Serial = new XmlSerializer(resource.GetType());
            StringWriter xmlstr = new StringWriter();
            Serial.Serialize(xmlstr, resource);
            return WS_Create(GetResourceUri(resource.GetType()), xmlstr.ToString());
        }

        /// <summary>
        /// Returns the text after the last '/' for the log line, so "a/b/Get" gives "Get". With no
        /// slash, or a slash only at index 0, the whole string is returned.
        /// </summary>
        private string GetDocFromUrl(string action)
        {
            int i = action.LastIndexOf('/');
            if (i > 0) return action.Substring(i + 1); else return action;
        }

		/// <summary>
        /// Make a request and return the response
        /// </summary>
        private XmlDocument WS_Request(string action, string resourceUri, string body, string extranamespace, string extraheader)
        {
            StringBuilder request = new StringBuilder();
            // The envelope is joined as raw text. The resource URI, body, extra namespace and
            // extra header are inserted without escaping, so callers must pass well-formed XML
            // fragments.
            request.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:wsman=\"http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd\" ");
            // The extra namespace text lands inside the Envelope start tag after a space, so it
            // must be attribute text such as xmlns:p="...".
            if (extranamespace != null) request.Append(extranamespace);
            request.Append("><s:Header><wsa:Action>");
            request.Append(action);
            request.Append("</wsa:Action><wsa:To>");
            request.Append(this._address);
            request.Append("/wsman</wsa:To><wsman:ResourceURI>");
            request.Append(resourceUri);
            request.Append("</wsman:ResourceURI><wsa:MessageID>uuid:");
            // Every request gets a new MessageID.
            request.Append(Guid.NewGuid().ToString());
            request.Append("</wsa:MessageID><wsa:ReplyTo><wsa:Address>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</wsa:Address></wsa:ReplyTo>");
            // Pull requests only: the response envelope is capped at 153600 bytes, and the
            // operation timeout is 60 seconds, written as an ISO 8601 duration.
            if (action.Equals(WS_ACTION_PULL))
            {
                request.Append("<wsman:MaxEnvelopeSize>153600</wsman:MaxEnvelopeSize>");
                request.Append("<wsman:OperationTimeout>PT60.000S</wsman:OperationTimeout>");
            }
            // The extra header, for example a SelectorSet, comes after the standard headers and
            // still inside s:Header.
            if (extraheader != null) request.Append(extraheader);
            request.Append("</s:Header><s:Body>");
            if (body != null) request.Append(body);
            request.Append("</s:Body></s:Envelope>");

            string xreq = request.ToString();

            // Log event
            AmtDebugForm.LogEvent(this, AmtDebugForm.EventType.Information, GetDocFromUrl(action) + ": " + GetDocFromUrl(resourceUri));

            // The result is null whenever sending, receiving or parsing fails.
            return LoadXML(xreq); 
        }

        /// <summary>
        /// Start Enumeration given resource URI
        /// </summary>
        private string WS_Enumerate(string resourceUri)
        {
            // The wsen prefix used in the body is declared on the Envelope through the extra
            // namespace argument.
            XmlDocument X = WS_Request(WS_ACTION_ENUM, resourceUri, "<wsen:Enumerate/>", "xmlns:wsen=\"http://schemas.xmlsoap.org/ws/2004/09/enumeration\"", null);
            if (X == null || X.ChildNodes.Count == 0) return null;
            // The document's last child is the Envelope, since the declaration comes before it.
            // Its prefix is used to find Body, so any SOAP prefix the server picks works, but
            // exactly one Body is required.
            XmlNodeList N = X.GetElementsByTagName(X.ChildNodes[X.ChildNodes.Count - 1].Prefix + ":Body");
            if (N == null || N.Count != 1 || N[0].ChildNodes.Count == 0) return null;
            // EnumerationContext is looked up with the prefix of the first child of Body, the
            // EnumerateResponse element. Anything other than exactly one match gives null.
            N = X.GetElementsByTagName(N[0].ChildNodes[0].Prefix + ":EnumerationContext");
            if (N == null || N.Count != 1) return null;
            string e = N[0].InnerText;
            // Example: "uuid:1234" becomes "1234", and WS_Pull sends the context back without the
            // prefix.
            if (e.StartsWith("uuid:")) e = e.Substring(5);
            return e;
        }

        /// <summary>
        /// Pull(continue) Enumeration given resource URI an enumeration context
        /// </summary>
        private string[] WS_Pull(string resourceUri, string enumcontext, out bool finished)
        {
            finished = false;
            // The server is asked for at most 20 items per Pull. Enumerate keeps calling until the
            // sequence ends.
            XmlDocument X = WS_Request(WS_ACTION_PULL, resourceUri, "<wsen:Pull><wsen:EnumerationContext>" + enumcontext + "</wsen:EnumerationContext><wsen:MaxElements>" + "20" + "</wsen:MaxElements></wsen:Pull>", "xmlns:wsen=\"http://schemas.xmlsoap.org/ws/2004/09/enumeration\"", null);
            if (X == null || X.ChildNodes.Count == 0) return null;
            XmlNodeList N = X.GetElementsByTagName(X.ChildNodes[X.ChildNodes.Count - 1].Prefix + ":Body");
            if (N == null || N.Count != 1 || N[0].ChildNodes.Count == 0) return null;
            string bodyPrefix = N[0].ChildNodes[0].Prefix;
            N = X.GetElementsByTagName(bodyPrefix + ":Items");
            if (N == null || N.Count != 1) return null;
            // An EndOfSequence element anywhere in the response sets finished. The items that came
            // with it are still returned.
            XmlNodeList N2 = X.GetElementsByTagName(bodyPrefix + ":EndOfSequence");
            if (N2 != null && N2.Count > 0) finished = true;
            ArrayList ItemStrings = new ArrayList();
            // Each child of Items is kept as its full OuterXml string, so an empty Items element
            // gives an empty array.
            foreach (XmlNode Item in N[0].ChildNodes)
            {
                ItemStrings.Add(Item.OuterXml);
            }
            return (string[])ItemStrings.ToArray(typeof(string));
        }
        
        /// <summary>
        /// Get a table of resources given resource URI
        /// </summary>
        public ArrayList Enumerate(string resourceUri)
        {
            // Collects the raw XML of every item across all Pull rounds in server order.
            ArrayList ResponseList = new ArrayList();
            try
			{
                string enumcontext = WS_Enumerate(resourceUri);
                // A null context, meaning a failed Enumerate or an unexpected response shape,
                // leaves the list empty.
                if (enumcontext != null)
                {
                    bool finished = false;
                    // The loop stops only when a Pull reports EndOfSequence.
                    while (finished == false)
                    {
                        string[] rr = WS_Pull(resourceUri, enumcontext, out finished);
                        foreach (string r in rr) ResponseList.Add(r);
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Only a COMException whose message starts with this connection text is absorbed,
                // returning the items collected so far. Other COMExceptions are rethrown, and
                // other exception types pass straight up.
                if (!ex.Message.StartsWith("The client cannot connect to the remote host specified in the request.")) { throw ex; }
            }
			return ResponseList;
        }

        /// <summary>
        /// Get a table of resources given type to infer resource URI
        /// </summary>
        public ArrayList Enumerate(System.Type type)
        {
            ArrayList Resources = new ArrayList();
            // Works like Enumerate(string), but each item is deserialized with a serializer for
            // the given type. The item's root element must match that type's XmlRoot name and
            // namespace.
            XmlSerializer Serial = new XmlSerializer(type);
            try
			{
                string resourceUri = GetResourceUri(type);
                string enumcontext = WS_Enumerate(resourceUri);
                if (enumcontext != null)
                {
                    bool finished = false;
                    while (finished == false)
                    {
                        string[] rr = WS_Pull(resourceUri, enumcontext, out finished);
                        foreach (string r in rr) Resources.Add(Serial.Deserialize(new StringReader(r)));
                    }
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                if (!ex.Message.StartsWith("The client cannot connect to the remote host specified in the request.")) { throw ex; }
            }
            return Resources;
        }

        /// <summary>
        /// Return the resource URI referenced by a reference object
        /// </summary>
        public static string GetReferenceUri(MOF_CLASSES.EndpointReferenceType reference)
        {
            // Walks ReferenceParameters.Any and returns the inner text of the first element whose
            // LocalName is ResourceURI, or null if there is none. Any must not be null.
            IEnumerator elements = reference.ReferenceParameters.Any.GetEnumerator();
            while (elements.MoveNext())
            {
                if (((XmlElement)elements.Current).LocalName.Equals(WSMAN_URI_FIELD))
                {
                    return ((XmlElement)elements.Current).InnerText;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the InnerXml of the first SelectorSet element, which holds the Selector
        /// children. Get(reference) and DeleleByRef wrap it again in a new wsman:SelectorSet.
        /// </summary>
        public static string GetReferenceSelector(MOF_CLASSES.EndpointReferenceType reference)
        {
            IEnumerator elements = reference.ReferenceParameters.Any.GetEnumerator();
            while (elements.MoveNext())
            {
                if (((XmlElement)elements.Current).LocalName.Equals(WSMAN_SELECTOR_SET_FIELD))
                {
                    return ((XmlElement)elements.Current).InnerXml;
                }
            }
            return null;
        }

        /// <summary>
        /// Maps the root element of response XML to a CLR type by trying three names in turn: the
        /// bare local name, then a nested type under MOF_CLASSES named from the namespace, then
        /// MOF_CLASSES plus the local name plus "Type". The last try throws if nothing is found.
        /// </summary>
        public static Type GetType(string resource)
        {
            XmlDocument X = new XmlDocument();
            X.LoadXml(resource);
            Type resourceType = Type.GetType(X.DocumentElement.LocalName);

            if (resourceType == null)
            {
                // Get the prefix
                string Namespace = X.DocumentElement.NamespaceURI;
                int i = Namespace.LastIndexOf("/");
                // "+" is the CLR separator for nested types. Example: namespace ".../CIM_Foo" with
                // root "Foo_OUTPUT" gives "MOF_CLASSES.CIM_FooType+Foo_OUTPUT".
                Namespace = Namespace.Substring(i + 1) + "Type+";

                // Reconstruct the type name
                string typeString = "MOF_CLASSES." + Namespace + X.DocumentElement.LocalName;
                resourceType = Type.GetType(typeString);
                if (resourceType == null)
                    resourceType = Type.GetType("MOF_CLASSES." + X.DocumentElement.LocalName + "Type", true);
            }
            return resourceType;
        }

        /// <summary>
        /// Return the type referenced by a reference object
        /// </summary>
        public static Type GetReferenceType(MOF_CLASSES.EndpointReferenceType reference)
        {
            string uri = GetReferenceUri(reference);
            if (uri != null)
            {
                // Example: ".../CIM_Bar" becomes "CIM_Bar", which resolves to
                // MOF_CLASSES.CIM_BarType. Type.GetType returns null when no such type is found.
                uri = uri.Remove(0, uri.LastIndexOf('/') + 1);
                return Type.GetType("MOF_CLASSES." + uri + "Type");
            }
            else return null;
        }

        /// <summary>
        /// Get a resource given a URI
        /// </summary>
        public string Get(string resourceUri)
        {
            return Get(resourceUri, null);
        }

        /// <summary>
        /// Returns the inner XML of the single Body element of the response. That is the resource's
        /// XML without its envelope, or null on failure.
        /// </summary>
        public string Get(string resourceUri, string extraHeader)
        {
            XmlDocument X = WS_Request(WS_ACTION_GET, resourceUri, null, null, extraHeader);
            if (X == null || X.ChildNodes.Count == 0) return null;
            XmlNodeList N = X.GetElementsByTagName(X.ChildNodes[X.ChildNodes.Count - 1].Prefix + ":Body");
            if (N == null || N.Count != 1) return null;
            return N[0].InnerXml;
        }

        /// <summary>
        /// Get a resource given type to infer URI
        /// </summary>
        public object Get(System.Type type, string extraHeader)
        {
            // A failed Get returns null, and new StringReader(null) throws ArgumentNullException,
            // so here a failure surfaces as an exception.
            XmlSerializer Serial = new XmlSerializer(type);
            return Serial.Deserialize
            (
                new StringReader(Get(GetResourceUri(type), extraHeader))
            );
        }

        public object Get(MOF_CLASSES.EndpointReferenceType resource)
        {
            XmlSerializer Serial = new XmlSerializer(GetReferenceType(resource));
            string extraHeader;
            // The reference's selectors are wrapped in a new wsman:SelectorSet, which relies on
            // the Envelope declaring the wsman prefix.
            extraHeader = string.Format("<wsman:SelectorSet>{0}</wsman:SelectorSet>", GetReferenceSelector(resource));
            return Serial.Deserialize
            (
                new StringReader(Get(GetReferenceUri(resource), extraHeader))
            );
        }        

        /// <summary>
        /// Delete a resource given resource URI and selector
        /// </summary>
        public bool Delete(System.Type resource, string selectorname, string selector)
        {
            string resourceUri = GetResourceUri(resource);
            // Builds a SelectorSet with one selector. The name and value are inserted as text
            // without escaping.
            string extraHeader = string.Format("<wsman:SelectorSet><wsman:Selector Name=\"{0}\">{1}</wsman:Selector></wsman:SelectorSet>", selectorname, selector);
            XmlDocument X = WS_Request(WS_ACTION_DELETE, resourceUri, null, null, extraHeader);
            // true means only that a response parsed as XML came back. Its content is not
            // inspected.
            if (X == null) return false; else return true;
        }
        public bool Delete(string resourceUri, string extraheader)
        {
            XmlDocument X = WS_Request(WS_ACTION_DELETE, resourceUri, null, null, extraheader);
            if (X == null) return false; else return true;
        }
        /// <summary>
        /// Delete a resource given object, will auto find selector
        /// </summary>
        public bool Delete(object res)
        {
            // Tries the public fields InstanceID, Name and PolicyRuleName in that order, and the
            // first field present supplies the selector. It returns false only when none of the
            // three fields exists.
            FieldInfo Field;
            Field = res.GetType().GetField("InstanceID");
            string str;
            if (Field != null)
            {
                str = Field.GetValue(res).ToString();
                if (str != null)
                {
                    return Delete(res.GetType(), "InstanceID", str);
                }
            }           
            Field = res.GetType().GetField(WSMAN_SELECTOR_NAME);
            if (Field != null)
            {
                str = Field.GetValue(res).ToString();
                if (str != null)
                {
                    return Delete(res.GetType(), WSMAN_SELECTOR_NAME, str);
                }
            }
            Field = res.GetType().GetField("PolicyRuleName");
            if (Field != null)
            {
                str = Field.GetValue(res).ToString();
                if (str != null)
                {
                    return Delete(res.GetType(), "PolicyRuleName", str);
                }
            }           
            return false;
        }

        /// <summary>
        /// Delete a resource given a composite reference
        /// </summary>
        public bool DeleleByRef(MOF_CLASSES.EndpointReferenceType resource)
        {
            XmlSerializer Serial = new XmlSerializer(GetReferenceType(resource));
            string extraHeader;
            // The selector set is rebuilt the same way as in Get(reference), and the delete goes
            // to the reference's ResourceURI.
            extraHeader = string.Format("<wsman:SelectorSet>{0}</wsman:SelectorSet>", GetReferenceSelector(resource));
            return Delete(GetReferenceUri(resource), extraHeader);
        }        

        /// <summary>
        /// Invoke a method on a service given service URI, action to invoke and XML request
        /// </summary>
        public string Invoke(string resourceUri, string actionUri, string request)
        {
            return Invoke(resourceUri, actionUri, request, null);
        }
        /// <summary>
        /// The request text must parse as a document whose second child node is the payload, as in
        /// StringWriter output where the declaration is first. The action is the resource URI, a
        /// slash and the method name.
        /// </summary>
        public string Invoke(string resourceUri, string actionUri, string request, string extraHeader)        
        {
            XmlDocument X = new XmlDocument();
            X.LoadXml(request);
            XmlDocument X2;
            // Example: resource ".../CIM_X" and action "Reset" give wsa:Action ".../CIM_X/Reset".
            X2 = WS_Request(resourceUri + "/" + actionUri, resourceUri, X.ChildNodes[1].OuterXml, null, extraHeader);
            if (X2 == null || X2.ChildNodes.Count == 0) return null;
            XmlNodeList N = X2.GetElementsByTagName(X2.ChildNodes[X2.ChildNodes.Count - 1].Prefix + ":Body");
            if (N == null || N.Count != 1) return null;
            // The Body content is returned as text for the caller to deserialize.
            return N[0].InnerXml;
        }

        /// <summary>
        /// Invoke a method on a service given serialization structure
        /// </summary>
        public object Invoke(object request)
        {
            return Invoke(request, null);
        }
        public object Invoke(object request, string extraHeader)
        {
            XmlSerializer Serial = new XmlSerializer(request.GetType());

            StringWriter xmlstr = new StringWriter();
            Serial.Serialize(xmlstr, request);
            
            // The method name comes from the request type's name without its "_INPUT" suffix, so
            // "Reset_INPUT" becomes "Reset".
            string actionUri = request.GetType().Name;
            if (actionUri.EndsWith("_INPUT"))
            {
                actionUri = actionUri.Remove(actionUri.IndexOf("_INPUT"));
            }
                    
            // The resource URI is the request type's XmlRoot namespace, so the input class must
            // carry the service's URI there.
            string x = Invoke(GetResourceUri(request.GetType()), actionUri, xmlstr.ToString(), extraHeader);
            if (x == null) return null;

            // The response type is resolved from the response root by GetType(string), which
            // throws if none of its three name forms exists.
            Serial = new XmlSerializer(GetType(x));
            return Serial.Deserialize(new StringReader(x));
        }

        /// <summary>
        /// Substitute a resource URI with given content
        /// </summary>
        public bool Put(string resourceUri, string content)
        {
            // content must carry the StringWriter XML declaration and line break, as WS_Create
            // expects.
            XmlDocument X = WS_Request(WS_ACTION_PUT, resourceUri, content.Substring(content.IndexOf("?>") + 2).TrimStart(), null, null);
            if (X == null) return false; else return true;
        }

        /// <summary>
        /// Substitute a resource given the object
        /// </summary>
        public bool Put(object content)
        {
            // The serializer output includes the declaration that Put(string, string) removes.
            XmlSerializer Serial = new XmlSerializer(content.GetType());
            StringWriter xmlstr = new StringWriter();
            Serial.Serialize(xmlstr, content);
            return Put(GetResourceUri(content.GetType()), xmlstr.ToString());
        }

        /// <summary>
        /// Compare two reference objects
        /// </summary>
        public static bool CompareReference(MOF_CLASSES.EndpointReferenceType ref1, MOF_CLASSES.EndpointReferenceType ref2)
        {
            // References match only when their Any arrays have the same length and matching
            // LocalName and InnerXml at each position, so element order matters and Address is not
            // compared. A null Any on either side gives false.
            if (ref1.ReferenceParameters.Any == null || ref2.ReferenceParameters.Any == null) return false;
            if (ref1.ReferenceParameters.Any.Length != ref2.ReferenceParameters.Any.Length) return false;
            for (int i = 0; i < ref1.ReferenceParameters.Any.Length; i++)
            {
                if (ref1.ReferenceParameters.Any[i].LocalName != ref2.ReferenceParameters.Any[i].LocalName) return false;
                if (ref1.ReferenceParameters.Any[i].InnerXml != ref2.ReferenceParameters.Any[i].InnerXml) return false;
            }
            return true;
        }

        /// <summary>
        /// Build a reference object from stack resource
        /// </summary>
        public MOF_CLASSES.EndpointReferenceType GetEndpointReference(object resource)
        {
            // Build a reference object from resource
            Type type = resource.GetType();
            MOF_CLASSES.EndpointReferenceType resourceRef = new MOF_CLASSES.EndpointReferenceType();

            // Setup the resource address
            resourceRef.Address = new MOF_CLASSES.AttributedURI();
            // The reference address is the client's base address, without the /wsman path.
            resourceRef.Address.Value = this._address;

            // Setup reference parameters
            MOF_CLASSES.ReferenceParametersType refParams = new MOF_CLASSES.ReferenceParametersType();
            // There are always two slots. Slot 1 stays null when the type has no key fields.
            refParams.Any = new XmlElement[2];
            XmlDocument Doc = new XmlDocument();

            // Resource URI
            refParams.Any[0] = Doc.CreateElement(WSMAN_PREFIX, WSMAN_URI_FIELD, WSMAN_NAMESPACE_URI);
            // The ResourceURI comes from the type's XmlRoot namespace, as in GetResourceUri.
            refParams.Any[0].InnerText = GetResourceUri(type);

            // Selectors
            bool hadSelector = false;

            // Only public fields are scanned. Each field with a CimKeyAttribute, matched on the
            // exact type, becomes one Selector.
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo field in fields)
            {
                object[] attributes = field.GetCustomAttributes(true);
                foreach (object attribute in attributes)
                {
                    if (attribute.GetType() == typeof(MOF_CLASSES.CimKeyAttribute))
                    {
                        // The SelectorSet element is created at the first key field, so all
                        // selectors go into one set.
                        if (!hadSelector)
                        {
                            refParams.Any[1] = Doc.CreateElement(WSMAN_PREFIX, WSMAN_SELECTOR_SET_FIELD, WSMAN_NAMESPACE_URI);
                            hadSelector = true;
                        }
                        XmlElement element = Doc.CreateElement(WSMAN_PREFIX, WSMAN_SELECTOR_FIELD, WSMAN_NAMESPACE_URI);
                        element.SetAttribute(WSMAN_SELECTOR_NAME, field.Name);
                        // The cast requires key fields to hold strings, and any other value type
                        // throws InvalidCastException.
                        element.InnerText = (string)field.GetValue(resource);
                        refParams.Any[1].AppendChild(element);
                    }
                }
            }

            resourceRef.ReferenceParameters = refParams;
            return resourceRef;
        }
        
        /// <summary>
        /// Url is _address plus "/wsman". Username, Password and Credentials are set once in the
        /// constructor, and LoadXmlEx reads Credentials and HttpProxy on every request.
        /// </summary>
        private string Url;
        private string Username = null;
        private string Password = null;
        private string Hostname;
        private ushort _port;
        private WebProxy HttpProxy;
        private Guid relateto;
        private CredentialCache Credentials;

        /// <summary>
        /// Calls LoadXmlEx again each time it asks for a retry, which happens only when getting the
        /// response fails with KeepAliveFailure. Each retry builds and sends the whole request
        /// again.
        /// </summary>
        private XmlDocument LoadXML(string postData)
        {
            bool retry;
            XmlDocument xml;
            do
            {
                xml = LoadXmlEx(postData, out retry);
            } while (retry);
            return xml;
        }
        private XmlDocument LoadXmlEx(string postData, out bool shouldRetry)
        {
            shouldRetry = false;
            HttpWebRequest WebRequest = null;
            // Up to three attempts to create the request and write the body. Only IOException
            // leads to another attempt, and other exceptions pass to the caller.
            int errCount = 3;
            string url = _address + "/wsman";
            while (errCount > 0)
            {
                // After a successful write, errCount is set to -1 to end the loop and tell success
                // apart from running out of attempts. Three IOExceptions take errCount through 2,
                // 1 and 0, so the request is logged as failed and null is returned.
                errCount--;
                try
                {
                    WebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                    // After the first authentication challenge, credentials are sent with later
                    // requests without waiting for another challenge.
                    WebRequest.PreAuthenticate = true;
                    // Grouping connections by address keeps one pool of keep-alive connections per
                    // endpoint.
                    WebRequest.ConnectionGroupName = _address;

                    // Set timeout value
                    WebRequest.Timeout = Properties.Settings.Default.HttpTimeout * 1000;

                    // Setup Credentials
                    WebRequest.Credentials = Credentials;
                    WebRequest.Proxy = HttpProxy;

                    // WS_Request always passes text, so every call goes out as a SOAP 1.2 POST in
                    // UTF-8.
                    if (postData != null)
                    {
                        byte[] dataBytes = Encoding.UTF8.GetBytes(postData);
                        WebRequest.Method = "POST";
                        WebRequest.ContentType = "application/soap+xml;charset=UTF-8";
                        WebRequest.ContentLength = dataBytes.Length;
                        WebRequest.Referer = "";
                        Stream newStream = WebRequest.GetRequestStream();
                        newStream.Write(dataBytes, 0, dataBytes.Length);
                        newStream.Close();
                    }
                    errCount = -1;
                }
                catch (System.IO.IOException) { }
            }
            if (errCount == 0 || WebRequest == null)
            {
                // Log the call
                AmtDebugForm.LogHttpCall(AmtDebugForm.EventType.CallFailed, url, postData);

                return null;
            }
            HttpWebResponse WebResponse = null;
            try
            {
                // Sends the request. An error status or a network failure raises WebException.
                WebResponse = (HttpWebResponse)WebRequest.GetResponse();
            }
            catch (WebException ex)
            {
                // The error response is closed to free its connection. KeepAliveFailure asks
                // LoadXML to retry, and any other failure is logged and gives null.
                if (ex.Response != null) ex.Response.Close();
                if (ex.Status == WebExceptionStatus.KeepAliveFailure)
                {
                    shouldRetry = true;
                    return null;
                }
                AmtDebugForm.LogHttpCall(AmtDebugForm.EventType.CallFailed, url, postData);
                AmtDebugForm.LogException(this, ex);
                return null;
            }
            if (WebResponse == null)
            {
                // Log the call
                AmtDebugForm.LogHttpCall(AmtDebugForm.EventType.CallFailed, url, postData);
                return null;
            }
            XmlDocument ResponseXML = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the
            // response.
            ResponseXML.XmlResolver = null;

            try
            {
                ResponseXML.Load(WebResponse.GetResponseStream());
            }
            catch (XmlException)
            {
                // A response that is not well-formed XML is logged, without the request body, and
                // gives null.
                AmtDebugForm.LogHttpCall(AmtDebugForm.EventType.CallFailed, url, null);
                return null;
            }
            finally
            {
                // Hands the keep-alive connection back to the pool for the next call.
                WebResponse.Close();
            }

            MemoryStream debugMemoryStream = new MemoryStream();
            ResponseXML.Save(debugMemoryStream);
            byte[] debugArray = new byte[debugMemoryStream.Length];
            debugMemoryStream.Seek(0, SeekOrigin.Begin);
            debugMemoryStream.Read(debugArray, 0, (int)debugMemoryStream.Length);
            // Returns the parsed response. The memory stream above is filled, but only the
            // document is returned.
            return ResponseXML;
        }
    }
}
