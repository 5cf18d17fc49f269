// Stand-in for Prism.AppModel.IAutoInitialize / AutoInitializeAttribute (Prism.Forms 7.2): navigation and dialog
// parameters are written onto the public properties of the view model (or view) that asks for it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prism.Common;

namespace Prism.AppModel
{
    /// <summary>Marks a view or view model whose properties are set from the parameters it is navigated (or shown) with.</summary>
    public interface IAutoInitialize
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AutoInitializeAttribute : Attribute
    {
        public AutoInitializeAttribute(string name)
        {
            Name = name;
        }

        public AutoInitializeAttribute(string name, bool isRequired)
        {
            Name = name;
            IsRequired = isRequired;
        }

        public string Name { get; }

        public bool IsRequired { get; }
    }

    internal static class AutoInitializer
    {
        /// <summary>
        /// Sets each public writable property from the parameter named like the property or like its attribute (the name is
        /// matched without regard to case); a required parameter that is missing throws.
        /// </summary>
        public static void Initialize(object target, IEnumerable<KeyValuePair<string, object>> parameters)
        {
            var entries = parameters.ToList();
            foreach (var property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.SetMethod == null || !property.SetMethod.IsPublic || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                var attribute = property.GetCustomAttribute<AutoInitializeAttribute>();
                var key = attribute?.Name ?? property.Name;
                var index = entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
                if (index < 0)
                {
                    if (attribute?.IsRequired == true)
                    {
                        throw new ArgumentNullException(key, $"{key} is a required parameter of {target.GetType().Name}");
                    }
                    continue;
                }
                property.SetValue(target, ParametersBase.ConvertValue(entries[index].Value, property.PropertyType));
            }
        }
    }
}
