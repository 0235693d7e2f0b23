using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Reflection;
namespace NorreRen
{
    /// <summary>
    /// Property tab that builds the grid rows from CustomPropertyDescriptor instead of the default
    /// descriptors.
    /// </summary>
    public class CustomPropertyTab : PropertyTab
    {
        public override string TabName
        {
            get { return "CustomPropertyTab"; }
        }
        public override Bitmap Bitmap
        {
            // A blank 16x16 image serves as the tab button icon.
            get { return new Bitmap(16, 16); }
        }
        public override PropertyDescriptorCollection GetProperties(object component)
        {
            // Had to override both methods: http://stackoverflow.com/questions/2966012/properrty-tab-not-show-all-properties-on-custom-property-grid/3008629#3008629
            return GetProperties(component, null);
        }
        /// <summary>
        /// Only public properties are listed, so public fields such as qos, qos2 and
        /// LevelSensorConnected never appear in the grid.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            // Create a list to store the properties we want to display.
            var props = new PropertyDescriptorCollection(null);
            // Loop through each property in the supplied component
            foreach (PropertyInfo piWork in component.GetType().GetProperties())
            {
                // Assume that we want to add this property until it's proven otherwise
                var bAdd = true;
                // A null attribute filter is treated as empty, so every public property is added.
                foreach (Attribute attrWork in attributes ?? new Attribute[0])
                {
                    // Retrieve the attribute (if any) from the current property that matches the type of the attribute we're evaluating
                    var aAttrs = (Attribute[])piWork.GetCustomAttributes(attrWork.GetType(), true);
                    // A missing attribute excludes the property unless the filter attribute is
                    // that type's default value.
                    if (aAttrs == null || aAttrs.Length == 0)
                    {
                        // If this attribute is the default, we don't need to match it to include this property in the list
                        if (attrWork.IsDefaultAttribute())
                            continue;
                        // This property doesn't have a matching attribute, so we don't want to add it
                        bAdd = false;
                        // One failed filter attribute is enough to drop the property.
                        break;
                    }
                    // Cast the attribute retrieved from the property to be the same type as the attribute we're evaluating
                    // If anything but the first item in the attribute array gets a match, this will get set back to false
                    foreach (Attribute attr in aAttrs)
                    {
                        // Every attribute of that type on the property must match the filter, not
                        // just one of them.
                        if (!attrWork.Match(attr))
                        {
                            bAdd = false;
                            break;
                        }
                    }
                    // If we've already determined that this property should be filtered, no need to continue processing
                    if (!bAdd) break;
                }
                // We processed all the attributes, so add the property to the list to be displayed
                if (bAdd) props.Add(new CustomPropertyDescriptor(component, piWork));
            }
            return props;
        }
    }
}
