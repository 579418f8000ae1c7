/*
 * Defines an attribute that tags enum fields with an integer order value, which callers read back
 * through Value.
 */
using System;

namespace Intel.Manageability.KVM
{
    [AttributeUsage ( AttributeTargets.Field )]
    public class AttributeEnumOrder : Attribute
    {
        public AttributeEnumOrder ( int val )
        {
            _val = val;
        }

        public int Value
        {
            get
            {

                return _val;
            }
        }

        private int _val;

    }
}
