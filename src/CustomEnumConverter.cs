/*
 * Converts enum values to and from display text for property editing, using a member's
 * DescriptionAttribute text when it has one and its name otherwise. ConvertTo finds the member's
 * field to read the attribute; ConvertFrom scans the enum's fields for a matching description
 * before falling back to parsing the name.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
namespace NorreRen
{
    internal class CustomEnumConverter : EnumConverter
    {
        private Type _enumType;
        public CustomEnumConverter(Type type) : base(type)
        {
            _enumType = type;
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            return destType == typeof(string);
        }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destType)
        {
            // Example: a member declared with Description("Fast") displays as "Fast"; a member
            // without the attribute displays as its own name.
            var desc =
                (DescriptionAttribute)
                Attribute.GetCustomAttribute(_enumType.GetField(Enum.GetName(_enumType, value)),
                    typeof(DescriptionAttribute));
            return desc != null ? desc.Description : value.ToString();
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType)
        {
            return srcType == typeof(string);
        }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A description must match exactly and case-sensitively; text matching no description
            // goes to Enum.Parse, which throws ArgumentException unless the text is a member name
            // or number.
            foreach (FieldInfo fi in _enumType.GetFields())
            {
                var desc = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute));
                if ((desc != null) && ((string)value == desc.Description))
                    return Enum.Parse(_enumType, fi.Name);
            }
            return Enum.Parse(_enumType, (string)value);
        }
    }
}
