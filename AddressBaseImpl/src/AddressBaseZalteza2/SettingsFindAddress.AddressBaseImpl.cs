/*
 * Per-search settings that hold an open read-only file stream on the address base, an optional
 * cache of quadtree nodes and a scratch byte buffer. The object must be disposed to close the
 * stream.
 */
using System;
using System.IO;
namespace AddressBaseZalteza2
{
    /// <summary>
    /// Класс настроек для поиска почтового адреса
    /// </summary>
    public class SettingsFindAddress : IDisposable
    {
        internal Stream stream; // открытый поток базы почтовых адресов
        internal byte[] Header = new byte[12]; // заголовок
        internal double CoefCache = 400;
        internal double CoefCacheHouse = 400;
        internal AddressBaseImpl.QuadTreeNode[] CacheNodes; // кеш узлов QTree
        internal byte[] cacheBuff; // кеш буфера
        internal double HalfSizeImg;
        internal ResultFindAddress result; // результат
        internal int IndexResult = -1; // индекс выбранного результата
        internal SettingsFindAddress(string PathAddressBaseFile, bool IsCache, int MaxFactBld)
        {
            // If the path is missing or opening it throws, stream stays null and no exception
            // reaches the caller.
            if (File.Exists(PathAddressBaseFile))
            { // открывает файл
                try
                {
                    // FileShare.Read lets other readers open the same file at the same time.
                    stream = new FileStream(PathAddressBaseFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch
                {
                    stream = null;
                }
            }
            else
            {
                stream = null;
            }
            if (IsCache)
            { // если кеширование включено
                // The cache is filled with parameterless nodes, which have IsRoot set and so mark
                // an empty slot.
                CacheNodes = new AddressBaseImpl.QuadTreeNode[1000]; // кешируем только первые 1000 узлов
                for (int i = 0; i < CacheNodes.Length; i++)
                {
                    CacheNodes[i] = new AddressBaseImpl.QuadTreeNode();
                }
            }
            else
            {
                CacheNodes = null;
            }
            // The buffer holds twice MaxFactBld plus 30 bytes; for example, MaxFactBld = 100 gives
            // 230 bytes.
            cacheBuff = new byte[(MaxFactBld << 1) + 30];
        }
        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        public void Dispose()
        {
            // A second call does nothing, because stream is set to null after it is closed.
            if (stream != null)
            {
                stream.Close();
                stream = null;
            }
        }
    }
}
