// Part of the Intel AMT device stand-in: the SOAP Kerberos settings of SecurityAdministrationService
// (the stack sets them over SOAP and reads them back as AMT_KerberosSettingData over WS-Management),
// kept in that one instance of the device's state.
using System.Linq;
using System.Xml.Linq;

namespace AmtDevice
{
    public partial class Soap
    {
        partial void AddSecurityServices()
        {
            table["SecurityAdministrationService.SetKerberosOptions"] = c =>
            {
                XElement o = c.InElement("KerberosOptions"), k = store.First("AMT_KerberosSettingData");
                if (o == null || k == null) { c.Out("StatusCode", 0x24); return; }   // invalid parameter
                k.Elements().Where(e => e.Name.LocalName == "ServicePrincipalName").Remove();
                string realm = o.Elements().Where(e => e.Name.LocalName == "KerberosRealmName").Select(e => e.Value.Trim()).FirstOrDefault() ?? "";
                Store.Set(k, "RealmName", realm);
                foreach (XElement e in o.Elements())
                {
                    if (e.Name.LocalName == "KerberosKeyVersion") Store.Set(k, "KeyVersion", e.Value.Trim());
                    else if (e.Name.LocalName == "KerberosMasterKey") Store.Set(k, "MasterKey", e.Value.Trim());
                    else if (e.Name.LocalName == "KerberosMaximumClockTolerance") Store.Set(k, "MaximumClockTolerance", e.Value.Trim());
                    else if (e.Name.LocalName == "KerberosSpn")
                        k.Add(new XElement(k.Name.Namespace + "ServicePrincipalName", e.Elements().Where(s => s.Name.LocalName == "SpnString").Select(s => s.Value.Trim()).FirstOrDefault()));
                }
                c.Out("StatusCode", 0);
            };
        }
    }
}
