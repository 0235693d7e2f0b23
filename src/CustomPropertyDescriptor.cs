/*
 * Exposes one reflected property to the property grid, reading and writing it through reflection
 * on whatever component each call passes. The descriptor carries only the default category
 * attribute, not the property's own attributes. The component given at construction is kept just
 * for the read-only rule.
 */
using System;
using System.ComponentModel;
using System.Reflection;
namespace NorreRen
{
    public class CustomPropertyDescriptor : PropertyDescriptor
    {
        protected object m_editObject;
        protected PropertyInfo m_propInfo;
        public CustomPropertyDescriptor(object component, PropertyInfo propInfo) : base(propInfo.Name,
            new Attribute[] { CategoryAttribute.Default })
        {
            m_editObject = component;
            m_propInfo = propInfo;
        }
        public override void ResetValue(object component)
        {
        }
        public override void SetValue(object component, object value)
        {
            m_propInfo.SetValue(component, value, null);
        }
        public override bool ShouldSerializeValue(object component)
        {
            // Returning false means no value is reported as changed from its default.
            return false;
        }
        public override object GetValue(object component)
        {
            return m_propInfo.GetValue(component, null);
        }
        public override bool CanResetValue(object component)
        {
            return true;
        }
        public override Type PropertyType
        {
            get { return m_propInfo.PropertyType; }
        }
        public override bool IsReadOnly
        {
            get {
                // A420Max on a DevicePropertiesWL2 is read-only while LevelSensorConnected is 2
                // and editable for any other value, e.g. 0; every other property is read-only only
                // when it has no setter.
                if (m_editObject is DevicePropertiesWL2 && m_propInfo.Name.Equals("A420Max"))
                {
                    return (m_editObject as DevicePropertiesWL2).LevelSensorConnected == 2;
                }
                return !m_propInfo.CanWrite; }
        }
        public override Type ComponentType
        {
            // For an inherited property this is the base class, e.g. DeviceProperties for
            // FirmwareVersion viewed on a DevicePropertiesWL2.
            get { return m_propInfo.DeclaringType; }
        }
    }
}
