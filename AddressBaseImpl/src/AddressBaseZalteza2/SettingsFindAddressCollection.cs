/*
 * Bundles search settings with an address base collection and forwards every lookup to that
 * collection. It passes itself along so the collection can read the settings.
 */
using System;

namespace AddressBaseZalteza2
{
    // Используется при поиске
    public class SettingsFindAddressCollection : IDisposable
    {
        internal SettingsFindAddress[] settings;
        /// <summary>
        /// Every public method delegates to this object with the wrapper as its first argument.
        /// </summary>
        internal IAddressBaseCollection baseCollection;

        internal SettingsFindAddressCollection(SettingsFindAddress[] settings, IAddressBaseCollection baseCollection)
        {
            this.settings = settings;
            this.baseCollection = baseCollection;
        }

        public int SearchAddressByLocationIndex(double Latitude, double Longitude, double Radius, out double Dist, out int IndexBase)
        {
            return baseCollection.SearchAddressByLocationIndex(this, Latitude, Longitude, Radius, out Dist, out IndexBase);
        }

        public string GetAddressByIndexToString(int index, int indexBase)
        {
            return baseCollection.GetAddressByIndexToString(this, index, indexBase);
        }

        public ResultFindAddress SearchAddressByLocation(double Latitude, double Longitude, double Radius, out double Dist, out int IndexBase)
        {
            return baseCollection.SearchAddressByLocation(this, Latitude, Longitude, Radius, out Dist, out IndexBase);
        }

        public ResultFindAddress GetAddressByIndex(int index, int indexBase)
        {
            return baseCollection.GetAddressByIndex(this, index, indexBase);
        }

        /// <summary>
        /// A null settings array is skipped, and the base collection is not disposed by this
        /// object.
        /// </summary>
        public void Dispose()
        {
            if (settings != null)
            {
                for (int index = 0; (index < settings.Length); index++)
                {
                    settings[index].Dispose();
                }

            }

        }

    }

}
