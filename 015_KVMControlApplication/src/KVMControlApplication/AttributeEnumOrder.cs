namespace KVMControlApplication
{
    //We use this attribute to assign a unique ID to each item in our top level enum so they can be correctly identified later.
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class AttributeEnumOrder : System.Attribute
    {
        /// <summary>
        /// Zero is only the field default; every construction goes through the constructor, which
        /// always overwrites it.
        /// </summary>
        private int _val = 0;
        public AttributeEnumOrder(int val) { _val = val; }

        /// <summary>
        /// Read-only, so an order number fixed on a field cannot change at run time.
        /// </summary>
        public int Value
        {
            get { return _val; }
        }
    }
}
