using System;
using System.Collections.Generic;
using System.Resources;

/// <summary>
/// The product's localised texts: the string of a key is read from the resources named after the
/// anchor type (a form of the calling part) in that type's assembly; where none exists, the key itself.
/// </summary>
public class ResourceLib
{
    private static readonly Dictionary<Type, ResourceManager> managers = new Dictionary<Type, ResourceManager>();

    public static string GetString(string key, Type anchor)
    {
        try
        {
            ResourceManager rm;
            lock (managers)
            {
                if (!managers.TryGetValue(anchor, out rm))
                    managers[anchor] = rm = new ResourceManager(anchor.FullName, anchor.Assembly);
            }
            string text = rm.GetString(key);
            if (text != null)
                return text;
        }
        catch (MissingManifestResourceException)
        {
        }
        return key;
    }
}

namespace DMS.Common
{
    public class ResourceLib : global::ResourceLib { }

    /// <summary>Anchor of the service's log texts.</summary>
    public class FrmInforMessage { }

    /// <summary>Anchor of the client/server message texts.</summary>
    public class FrmCSMessage { }
}
