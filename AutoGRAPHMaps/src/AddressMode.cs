namespace AutoGRAPHMaps
{
    //================Гео-ответ
    public enum AddressMode
    {
        //наш Geo-ответ 
        AgAddress,
        //Geo-ответ от Яндекса 
        YandexAddress, 
        //Geo-ответ от Google
        GoogleAddress, 
        //Geo-ответ от OpenStreetMap (http://wiki.openstreetmap.org/wiki/Nominatim)  
        OsmAddress
    }
}
