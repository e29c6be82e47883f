using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Spine
{
    /// <summary>
    /// Names the settings key that fills a field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SettingAttribute : Attribute
    {
        public string key;

        public SettingAttribute(string key)
        {
            this.key = key;
        }
    }

    /// <summary>
    /// Fills each [Setting] field from its key in the parsed settings. A key that is absent leaves
    /// the field as it is.
    /// </summary>
    public class SettingsBase
    {
        public SettingsBase() { }

        public SettingsBase(Dictionary<string, object> source)
        {
            foreach (FieldInfo field in GetType().GetFields())
            {
                SettingAttribute setting = field.GetCustomAttribute<SettingAttribute>();
                object value;
                if (setting != null && source.TryGetValue(setting.key, out value))
                {
                    field.SetValue(this, Convert(value, field.FieldType));
                }
            }
        }

        /// <summary>
        /// Arrays are filled element by element; settings types are built through their dictionary
        /// constructor.
        /// </summary>
        private static object Convert(object value, Type type)
        {
            if (type.IsArray)
            {
                List<object> source = (List<object>)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Count);
                for (int i = 0; i < source.Count; i++)
                {
                    array.SetValue(Convert(source[i], type.GetElementType()), i);
                }
                return array;
            }
            if (typeof(SettingsBase).IsAssignableFrom(type))
            {
                return Activator.CreateInstance(type, value);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
