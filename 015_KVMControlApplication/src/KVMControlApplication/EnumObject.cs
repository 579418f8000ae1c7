using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Intel.Manageability.KVM;

namespace KVMControlApplication
{
    /// <summary>
    /// Wraps one value of a Configuration enum for lists and menus: its text is the Description of
    /// the enum field, the enum's own Description is its caption, and Enumerate lists the fields
    /// in their AttributeEnumOrder.
    /// </summary>
    public class EnumObject<T>
    {
        private T _value;

        public EnumObject(T value)
        {
            _value = value;
        }

        public T Value
        {
            get { return _value; }
        }

        /// <summary>
        /// The Description of the value's field, or the field name when it has none.
        /// </summary>
        public override string ToString()
        {
            FieldInfo field = typeof(T).GetField(_value.ToString());
            return field == null ? _value.ToString() : Describe(field, field.Name);
        }

        /// <summary>
        /// The enum's values in AttributeEnumOrder order (fields without one come last).
        /// </summary>
        public static IEnumerable<T> Enumerate()
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static)
                .OrderBy(f => Order(f))
                .Select(f => (T)f.GetValue(null))
                .ToList();
        }

        /// <summary>
        /// The Description of the enum type itself.
        /// </summary>
        public static string GetEnumName()
        {
            return Describe(typeof(T), typeof(T).Name);
        }

        /// <summary>
        /// The value whose Description is the given text; the first value when none matches.
        /// </summary>
        public static T GetEnumByName(string name)
        {
            foreach (T value in Enumerate())
            {
                if (new EnumObject<T>(value).ToString() == name)
                    return value;
            }
            return Enumerate().First();
        }

        private static int Order(FieldInfo field)
        {
            AttributeEnumOrder order = (AttributeEnumOrder)Attribute.GetCustomAttribute(field, typeof(AttributeEnumOrder));
            return order == null ? int.MaxValue : order.Value;
        }

        private static string Describe(MemberInfo member, string fallback)
        {
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(member, typeof(DescriptionAttribute));
            return description == null ? fallback : description.Description;
        }
    }
}
