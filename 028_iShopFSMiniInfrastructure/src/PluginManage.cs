using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;

namespace iShopFSMini.Infrastructure
{
    /// <summary>
    /// Finds the plug-ins in a folder and makes them.
    /// </summary>
    public class PluginManage
    {
        private static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        /// <summary>
        /// Loads every .dll of the folder and returns module name → plug-in type name for each public
        /// IPlugin class with a Description; a file that is not a .NET assembly is skipped.
        /// </summary>
        public static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> plugins = new Dictionary<string, string>();
            foreach (string file in Directory.GetFiles(path, "*.dll"))
            {
                Assembly assembly;
                try
                {
                    assembly = Assembly.LoadFrom(file);
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                foreach (Type type in assembly.GetExportedTypes())
                {
                    if (type.IsAbstract || !typeof(IPlugin).IsAssignableFrom(type))
                        continue;
                    DescriptionAttribute desc = (DescriptionAttribute)Attribute.GetCustomAttribute(type, typeof(DescriptionAttribute));
                    if (desc == null)
                        continue;
                    _types[type.FullName] = type;
                    plugins[desc.Description] = type.FullName;
                }
            }
            return plugins;
        }

        /// <summary>
        /// Makes the plug-in of a type name that Load returned.
        /// </summary>
        public static IPlugin Resolve(string typeName)
        {
            return (IPlugin)Activator.CreateInstance(_types[typeName]);
        }
    }
}
