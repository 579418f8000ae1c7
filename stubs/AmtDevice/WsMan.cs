// Part of the Intel AMT device stand-in: the WS-Management endpoint (/wsman). Get, Put, Create,
// Delete, Enumerate/Pull work on any class of the instance store; Invoke runs the class methods in
// Methods.cs. Replies are SOAP 1.2 envelopes written without white space between elements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public class WsMan
    {
        const string Transfer = "http://schemas.xmlsoap.org/ws/2004/09/transfer/";
        const string Enumeration = "http://schemas.xmlsoap.org/ws/2004/09/enumeration";
        static readonly XNamespace Wsen = Enumeration;
        static readonly XNamespace Wxf = "http://schemas.xmlsoap.org/ws/2004/09/transfer";
        static readonly XNamespace S12 = "http://www.w3.org/2003/05/soap-envelope";

        readonly Store store;
        readonly Methods methods;
        readonly Dictionary<string, Queue<XElement>> contexts = new Dictionary<string, Queue<XElement>>();

        public WsMan(Store store, Methods methods)
        {
            this.store = store;
            this.methods = methods;
        }

        // Answers one request envelope; status is the HTTP status to send.
        public string Handle(string body, string address, out int status)
        {
            status = 200;
            XElement env, header, bodyEl;
            try
            {
                env = XDocument.Parse(body).Root;
                header = env.Element(env.Name.Namespace + "Header");
                bodyEl = env.Element(env.Name.Namespace + "Body");
            }
            catch (Exception) { status = 400; return Fault("s:Sender", "wsman:InvalidMessage", "The request is not a SOAP envelope."); }
            string action = Text(header, Store.Wsa + "Action");
            string uri = Text(header, Store.Wsman + "ResourceURI");
            string messageId = Text(header, Store.Wsa + "MessageID");
            XElement set = header.Element(Store.Wsman + "SelectorSet");
            List<XElement> selectors = set == null ? null : set.Elements(Store.Wsman + "Selector").ToList();
            XElement input = bodyEl == null ? null : bodyEl.Elements().FirstOrDefault();
            if (action == null || uri == null) { status = 400; return Fault("s:Sender", "wsa:MessageInformationHeaderRequired", "Action and ResourceURI are required."); }

            lock (store.Sync)
            {
                if (action == Transfer + "Get")
                {
                    XElement inst = store.Find(uri, selectors);
                    if (inst == null) { status = 400; return Fault("s:Sender", "wsa:DestinationUnreachable", "No such instance: " + uri); }
                    return Reply(Transfer + "GetResponse", messageId, inst);
                }
                if (action == Transfer + "Put")
                {
                    if (input == null) { status = 400; return Fault("s:Sender", "wsman:SchemaValidationError", "Put needs the instance."); }
                    XElement inst = FindForPut(uri, selectors, input);
                    if (inst == null) { status = 400; return Fault("s:Sender", "wsa:DestinationUnreachable", "No such instance: " + uri); }
                    // Properties left out of the body survive the Put (see Merge), unlike
                    // WS-Transfer, where the Put body is the complete new representation of the
                    // resource.
                    Merge(inst, input);
                    Console.WriteLine("Put " + Store.ClassOf(uri));
                    return Reply(Transfer + "PutResponse", messageId, inst);
                }
                if (action == Transfer + "Create")
                {
                    if (input == null || input.Name.NamespaceName != uri) { status = 400; return Fault("s:Sender", "wsman:SchemaValidationError", "Create needs an instance of " + uri); }
                    XElement inst = new XElement(input);
                    // The device assigns the keys of what it creates: where none are sent or the
                    // ones sent are taken, InstanceID (or Name, for a class named by Name) gets a
                    // free value; the reply carries the keys.
                    string key = Store.Get(inst, "InstanceID") == null && Store.Get(inst, "Name") != null ? "Name" : "InstanceID";
                    for (int n = store.All(uri).Count + 1; Store.Get(inst, key) == null || store.Find(uri, Store.Selectors(inst)) != null; n++)
                        Store.Set(inst, key, Store.ClassOf(uri) + " " + n);
                    store.Add(inst);
                    Console.WriteLine("Create " + Store.ClassOf(uri));
                    return Reply(Transfer + "CreateResponse", messageId, Store.Reference(Wxf + "ResourceCreated", address, inst));
                }
                if (action == Transfer + "Delete")
                {
                    XElement inst = selectors == null ? null : store.Find(uri, selectors);
                    if (inst == null) { status = 400; return Fault("s:Sender", "wsa:DestinationUnreachable", "No such instance: " + uri); }
                    store.Remove(inst);
                    Console.WriteLine("Delete " + Store.ClassOf(uri));
                    return Reply(Transfer + "DeleteResponse", messageId);
                }
                // The Enumerate body is ignored, so enumeration mode, optimized enumeration and
                // any filter have no effect. Items always come through Pull as full instances,
                // whereas a WS-Management device can hand out endpoint references or a first batch
                // in the EnumerateResponse itself.
                if (action == Enumeration + "/Enumerate")
                {
                    string context = "uuid:" + Guid.NewGuid();
                    contexts[context.Substring(5)] = new Queue<XElement>(store.All(uri, selectors).Select(i => new XElement(i)));
                    return Reply(Enumeration + "/EnumerateResponse", messageId, new XElement(Wsen + "EnumerateResponse", new XAttribute(XNamespace.Xmlns + "g", Enumeration), new XElement(Wsen + "EnumerationContext", context)));
                }
                if (action == Enumeration + "/Pull")
                {
                    string context = input == null ? "" : Text(input, Wsen + "EnumerationContext") ?? "";
                    if (context.StartsWith("uuid:")) context = context.Substring(5);
                    Queue<XElement> items;
                    if (!contexts.TryGetValue(context, out items)) { status = 400; return Fault("s:Sender", "wsen:InvalidEnumerationContext", "Unknown enumeration context."); }
                    // Without a usable MaxElements a Pull returns up to 20 items here, while
                    // WS-Enumeration makes MaxElements default to 1.
                    int max = 20;
                    int.TryParse(Text(input, Wsen + "MaxElements"), out max);
                    if (max <= 0) max = 20;
                    XElement list = new XElement(Wsen + "Items");
                    while (items.Count > 0 && max-- > 0) list.Add(items.Dequeue());
                    XElement response = new XElement(Wsen + "PullResponse", new XAttribute(XNamespace.Xmlns + "g", Enumeration));
                    if (items.Count > 0) response.Add(new XElement(Wsen + "EnumerationContext", "uuid:" + context));
                    response.Add(list);
                    if (items.Count == 0) { response.Add(new XElement(Wsen + "EndOfSequence")); contexts.Remove(context); }
                    return Reply(Enumeration + "/PullResponse", messageId, response);
                }
                if (action == Enumeration + "/Release")
                {
                    if (input != null) contexts.Remove((Text(input, Wsen + "EnumerationContext") ?? "").Replace("uuid:", ""));
                    return Reply(Enumeration + "/ReleaseResponse", messageId);
                }
                if (action.StartsWith(uri + "/"))
                {
                    string method = action.Substring(uri.Length + 1);
                    XElement target = store.Find(uri, selectors);
                    if (selectors != null && target == null) { status = 400; return Fault("s:Sender", "wsa:DestinationUnreachable", "No such instance: " + uri); }
                    XElement output = methods.Invoke(uri, method, input, target, address);
                    if (output == null) { status = 400; return Fault("s:Sender", "wsa:ActionNotSupported", "Not supported: " + action); }
                    Console.WriteLine("Invoke " + Store.ClassOf(uri) + "." + method + " -> " + Store.Get(output, "ReturnValue"));
                    return Reply(action + "Response", messageId, output);
                }
            }
            status = 400;
            return Fault("s:Sender", "wsa:ActionNotSupported", "Not supported: " + action);
        }

        // Put names its instance by selectors, else by the key properties it carries, else the
        // class's only instance.
        XElement FindForPut(string uri, List<XElement> selectors, XElement input)
        {
            if (selectors != null) return store.Find(uri, selectors);
            List<XElement> keys = Store.Selectors(input);
            if (keys.Count > 0) return store.Find(uri, keys);
            List<XElement> all = store.All(uri);
            return all.Count == 1 ? all[0] : null;
        }

        // The properties in the Put replace the instance's properties of the same name; the others stay.
        static void Merge(XElement instance, XElement input)
        {
            foreach (IGrouping<string, XElement> g in input.Elements().GroupBy(e => e.Name.LocalName))
            {
                List<XElement> old = instance.Elements().Where(e => e.Name.LocalName == g.Key).ToList();
                XElement[] news = g.Select(e => new XElement(instance.Name.Namespace + e.Name.LocalName, e.Attributes(), e.Nodes())).ToArray();
                if (old.Count > 0) { old[0].AddBeforeSelf(news); old.ForEach(o => o.Remove()); }
                else instance.Add(news);
            }
        }

        static string Text(XElement parent, XName name)
        {
            XElement e = parent == null ? null : parent.Element(name);
            return e == null ? null : e.Value.Trim();
        }

        static string Reply(string action, string relatesTo, params XElement[] body)
        {
            string head = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><a:Envelope xmlns:a=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:b=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\">"
                + "<a:Header><b:To>http://schemas.xmlsoap.org/ws/2004/08/addressing/role/anonymous</b:To>"
                + "<b:RelatesTo>" + System.Security.SecurityElement.Escape(relatesTo ?? "") + "</b:RelatesTo>"
                + "<b:Action a:mustUnderstand=\"true\">" + action + "</b:Action>"
                + "<b:MessageID>uuid:" + Guid.NewGuid() + "</b:MessageID></a:Header><a:Body>";
            // Each body element is written on its own, so it declares every namespace it uses.
            return head + string.Concat(body.Select(b => b.ToString(SaveOptions.DisableFormatting))) + "</a:Body></a:Envelope>";
        }

        /// <summary>
        /// The fault carries only an Action header, with no RelatesTo or MessageID, whereas under
        /// WS-Addressing a fault that answers a request relates to that request's MessageID.
        /// </summary>
        static string Fault(string code, string subcode, string reason)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><s:Envelope xmlns:s=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:wsa=\"http://schemas.xmlsoap.org/ws/2004/08/addressing\" xmlns:wsman=\"http://schemas.dmtf.org/wbem/wsman/1/wsman.xsd\" xmlns:wsen=\"" + Enumeration + "\">"
                + "<s:Header><wsa:Action>http://schemas.xmlsoap.org/ws/2004/08/addressing/fault</wsa:Action></s:Header><s:Body><s:Fault>"
                + "<s:Code><s:Value>" + code + "</s:Value><s:Subcode><s:Value>" + subcode + "</s:Value></s:Subcode></s:Code>"
                + "<s:Reason><s:Text xml:lang=\"en-US\">" + System.Security.SecurityElement.Escape(reason) + "</s:Text></s:Reason></s:Fault></s:Body></s:Envelope>";
        }
    }
}
