using System;
namespace AddressBaseZalteza2
{
    /// <summary>
    /// выбор одного города
    /// </summary>
    public class SelectCityAddress
    {
        internal AddressBaseImpl.LocalityInfo Locality; // найденный город
        public string City; // название найденного города
        public string Region; // название найденной области
        internal SelectCityAddress(AddressBaseImpl.LocalityInfo gorod)
        {
            Locality = gorod;
            // Code is shown as City and Name as Region, the same mapping ResultFindAddress uses.
            City = gorod.Code;
            Region = gorod.Name;
        }
        public override String ToString()
        { // возвращает результат в виде строки
            // Needs Locality to be non-null; the constructor already dereferences it.
            return Locality.ToString();
        }
    }
}
