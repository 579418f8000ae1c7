namespace PublicResource
{
    /// <summary>The console's name for the product's localised texts (DMS.Common's ResourceLib).</summary>
    public class ResourceLib : global::ResourceLib { }

    /// <summary>Anchors of the texts of each console part.</summary>
    public class CommonFrm { }

    public class SvBasicFrm { }

    public class DataAccessFrm { }

    public class BusinessControlFrm { }
}
