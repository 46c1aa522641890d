/*
 * Loads one embedded assembly resource into a byte array once, when the class is first used.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;
namespace AddressBaseImpl
{
    class EmbeddedResources
    {
        internal static readonly byte[] ResourceData;
        static EmbeddedResources()
        { // загружаем файл
            if (ResourceData == null)
            {
                // The resource name is stored as Base64 and decoded to a UTF-8 string before the
                // lookup.
                string st = ("QWRkcmVzc0Jhc2Uk");
                byte[] bt = Convert.FromBase64String(st);
                st = Encoding.UTF8.GetString(bt, 0, bt.Length);
                Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(st);
                ResourceData = BufferPool.ReadResource(97, s);
            }
        }
    }
}
