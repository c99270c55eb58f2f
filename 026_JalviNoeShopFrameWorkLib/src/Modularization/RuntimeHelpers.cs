using System;
using System.Collections.Generic;
using System.Reflection;

namespace JalviNo.eShop.FrameWorkLib.Modularization
{
    public static class RuntimeHelpers
    {
        /// <summary>
        /// The assemblies loaded in the application domain.
        /// </summary>
        public static List<Assembly> GetAllAssemblies()
        {
            return new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
        }
    }
}
