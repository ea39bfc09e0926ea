/*
 * Small working replacement for the Configgy settings library, which can't be had here. BuildAll
 * sets each [Configgable] static field of the plug-in that made the builder from the settings file
 * config/<guid>.cfg under the working directory: one `Display Name = value` a line, numbers in the
 * invariant culture. Without the file, or for a name that it lacks, the field keeps its default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Configgy
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ConfiggableAttribute : Attribute
    {
        public string DisplayName;

        public ConfiggableAttribute(string path, string displayName, int orderInList, string description)
        {
            DisplayName = displayName;
        }
    }

    public class ConfigBuilder
    {
        private readonly string guid;
        private readonly Assembly plugin;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigBuilder(string guid, string menuName)
        {
            this.guid = guid;
            plugin = Assembly.GetCallingAssembly();
        }

        public void BuildAll()
        {
            string path = Path.Combine("config", guid + ".cfg");
            if (!File.Exists(path))
                return;
            var values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split('=', 2);
                if (pair.Length == 2)
                    values[pair[0].Trim()] = pair[1].Trim();
            }
            foreach (Type type in plugin.GetTypes())
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var setting = field.GetCustomAttribute<ConfiggableAttribute>();
                    if (setting != null && values.TryGetValue(setting.DisplayName, out string value))
                        field.SetValue(null, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
