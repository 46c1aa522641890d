/*
 * A static constructor, run once before the class is first used, subscribes resource and assembly
 * resolve handlers for the current domain, then loads the assembly named by
 * GetEmbeddedAssemblyName.
 */
using System;
using System.Reflection;


namespace AddressBaseData
{
    partial class EmbeddedAssemblyLoader
    {
        #region AssemblyResolve
        private static readonly Assembly embeddedAssembly;
        static EmbeddedAssemblyLoader()
        {
            // The handlers are attached before Assembly.Load runs, so that load can already be
            // served by them.
            AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string embedded = GetEmbeddedAssemblyName(executingAssembly);
            embeddedAssembly = Assembly.Load(embedded);
        }
        #endregion
    }
}
