/*
 * Holds the plain data types the map control passes around: screen and geographic bounds, results
 * of loading or finding a map, entries for the map selection lists, drawing options, and small
 * records for zero-km points and selected primitives. The types carry no logic beyond
 * constructors, field copying and equality. Both map list entry classes compare and hash on
 * FileName alone, so lists, dictionaries and hash sets treat two entries with the same file name
 * as one map, whatever their other settings. AGMapType tags which kind of map an entry or a load
 * result holds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using AGInterfaces;

namespace AutoGRAPHMaps
{
    /// <summary>
    /// Screen-side bounds of the map. The constructor order is top, left, bottom, right, which
    /// differs from BorderLatLon, so callers must pass arguments in this order.
    /// </summary>
    internal struct BorderScreen
    {
        /// <summary>
        /// The fields are mutable, and a struct is copied by value, so changing a copied
        /// BorderScreen leaves the original as it was.
        /// </summary>
        internal double top;
        internal double left;
        internal double bottom;
        internal double right;

        internal BorderScreen(double top, double left, double bottom, double right)
        {
            this.top = top;
            this.left = left;
            this.bottom = bottom;
            this.right = right;
        }
    }

    /// <summary>
    /// Geographic bounds of the map. The constructor order is lng min, lng max, lat min, lat max,
    /// not the top/left/bottom/right order of BorderScreen.
    /// </summary>
    internal struct BorderLatLon
    {
        /// <summary>
        /// Longitude and latitude limits are stored exactly as passed; nothing here checks that a
        /// minimum is below its maximum.
        /// </summary>
        internal double MapLngMin;
        internal double MapLngMax;
        internal double MapLatMin;
        internal double MapLatMax;

        internal BorderLatLon(double MapLngMin, double MapLngMax, double MapLatMin, double MapLatMax)
        {
            this.MapLngMin = MapLngMin;
            this.MapLngMax = MapLngMax;
            this.MapLatMin = MapLatMin;
            this.MapLatMax = MapLatMax;
        }
    }

    // Загрузка информации о карте для работы в ВМ
    internal class ResultLoadMapFileMini
    {
        /// <summary>
        /// handleMap is typed as object and is stored as given; the constructor does not check it
        /// and does not tie it to whether strMessageError is empty.
        /// </summary>
        internal object handleMap;
        internal string strMessageError;

        internal ResultLoadMapFileMini(object handleMap, string strMessageError)
        {
            this.handleMap = handleMap;
            this.strMessageError = strMessageError;
        }
    }

    /// <summary>
    /// Загрузка карты
    /// </summary>
    internal class ResultLoadMapFile
    {
        /// <summary>
        /// All fields start at their defaults: timeLoadMap 0, resultLoadAGMapType Loading (the
        /// first AGMapType member, value 0), resultLoad and strMessageError null, and IsErrorLoad
        /// false.
        /// </summary>
        public ResultLoadMapFile()
        {
        }

        internal double timeLoadMap;
        internal AGMapType resultLoadAGMapType;
        internal Object resultLoad;
        internal string strMessageError;
        internal bool IsErrorLoad;

    }

    /// <summary>
    ///     Поиск карты
    /// </summary>
    internal class ResultFindExternalMap
    {
        public ResultFindExternalMap()
        {
            
        }
        
    }

    /// <summary>
    /// Класс используется для добавления в список выбора карт
    /// </summary>
    public class ClassWithPointerMap
    {
        internal System.Object objectMap;
        internal string FileName;
        internal int Index;

        /// <summary>
        /// Only the index is set here; objectMap and FileName stay null until they are assigned.
        /// </summary>
        internal ClassWithPointerMap(int Index)
        {
            this.Index = Index;
        }

    }

    /// <summary>
    /// Класс используется для добавления в список выбора карт, выгружается на диск
    /// </summary>
    public class ClassWithGeneralInformationMap
    {
        internal AGMapType typeMapFile;
        internal int IndexArrayHandle;
        internal double timeLoadMap;
        internal string strErrorMessage;
        internal bool IsVectorMap;

        /// <summary>
        /// Defaults: the map is enabled (bUseMap true), with matching, speed limit and preloading
        /// off, and typeMapFile is set to NoOpenMap rather than left at the enum's zero value,
        /// Loading. companySite, strLicense and FileName are left null here.
        /// </summary>
        public ClassWithGeneralInformationMap()
        {
            LevelOfDetail = 0;
            bUseMap = true;
            bMapMatching = false;
            bSpeedLimit = false;
            preloadingMap = false;
            typeMapFile = AGMapType.NoOpenMap;
            IndexArrayHandle = 0;
            IndexBorderMap = 0;
            timeLoadMap = 0.0;
            strErrorMessage = String.Empty;
            Reserved = 0;
            UnSerializationFileName = String.Empty;
            MasterName = String.Empty;
            imageMap = null;
            IndexImageMap = 0;
            IsVectorMap = false;
        }

        /// <summary>
        /// Sets the same defaults as the parameterless constructor, plus FileName; companySite and
        /// strLicense still stay null.
        /// </summary>
        public ClassWithGeneralInformationMap(string FileName)
        {
            LevelOfDetail = 0;
            bUseMap = true;
            bMapMatching = false;
            bSpeedLimit = false;
            preloadingMap = false;
            typeMapFile = AGMapType.NoOpenMap;
            IndexArrayHandle = 0;
            IndexBorderMap = 0;
            timeLoadMap = 0.0;
            strErrorMessage = String.Empty;

            this.FileName = FileName;
            Reserved = 0;
            UnSerializationFileName = String.Empty;
            MasterName = String.Empty;
            imageMap = null;
            IndexImageMap = 0;
            IsVectorMap = false;
        }

        /// <summary>
        /// Copies every property and field of item one by one. imageMap and Reserved are reference
        /// copies, so the copy and the source share the same Image and the same object, and
        /// disposing the image through one affects the other.
        /// </summary>
        public ClassWithGeneralInformationMap(ClassWithGeneralInformationMap item)
        {
            IndexImageMap = item.IndexImageMap;
            imageMap = item.imageMap;

            companySite = item.companySite;
            strLicense = item.strLicense;
            FileName = item.FileName;
            LevelOfDetail = item.LevelOfDetail;
            bUseMap = item.bUseMap;
            bMapMatching = item.bMapMatching;
            bSpeedLimit = item.bSpeedLimit;
            preloadingMap = item.preloadingMap;
            IndexBorderMap = item.IndexBorderMap;

            UnSerializationFileName = item.UnSerializationFileName;
            Reserved = item.Reserved;
            MasterName = item.MasterName;

            typeMapFile = item.typeMapFile;
            IndexArrayHandle = item.IndexArrayHandle;
            timeLoadMap = item.timeLoadMap;
            strErrorMessage = item.strErrorMessage;
            IsVectorMap = item.IsVectorMap;
        }

        public int IndexImageMap { get; set; }

        public System.Drawing.Image imageMap { get; set; }
        public string companySite { get; set; }
        public string strLicense { get; set; }

        public string FileName { get; set; }

        public int LevelOfDetail { get; set; }
        public bool bUseMap { get; set; }
        public bool bMapMatching { get; set; }
        public bool bSpeedLimit { get; set; }
        public bool preloadingMap { get; set; }
        public int IndexBorderMap { get; set; }
        public string UnSerializationFileName { get; set; }

        public Object Reserved { get; set; }
        public string MasterName { get; set; }


        /// <summary>
        /// Equality looks only at FileName, using ordinal string comparison through ==. Two entries
        /// for the same file with different LevelOfDetail or bUseMap are therefore equal, while
        /// null or an object of another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ClassWithGeneralInformationMap;
            return other != null && other.FileName == FileName;
        }

        /// <summary>
        /// Hashes FileName so the hash stays consistent with Equals; the hash changes if FileName
        /// is reassigned while the entry sits in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return FileName.GetHashCode();
        }
    }

    /// <summary>
    /// Класс со всеми поддерживаемыми картами на сегодня
    /// </summary>
    public class ClassCanUseMap
    {
        /// <summary>
        /// Stores the list reference as passed, not a copy, so changes made through the caller's
        /// list show up here; IsOverlay always starts false.
        /// </summary>
        internal ClassCanUseMap(string FileName, int Index, string ShortFileName, List<ClassWithGeneralInformationMap> classWithGeneralInformationMap, String sAgMapType, string MasterName, string absFileName)
        {
            this.FileName = FileName;
            this.Index = Index;

            this.ShortFileName = ShortFileName;
            this.classWithGeneralInformationMap = classWithGeneralInformationMap;
            this.sAgMapType = sAgMapType;
            this.MasterName = MasterName;
            this.absFileName = absFileName;
            IsOverlay = false;
        }

        public string FileName { get; set; }
        public string ShortFileName { get; set; }
        internal bool IsOverlay;
        internal string absFileName;
        public string sAgMapType { get; set; }
        internal string MasterName; //master name
        internal int Index;


        internal List<ClassWithGeneralInformationMap> classWithGeneralInformationMap;

        /// <summary>
        /// Two entries are equal when FileName matches; ShortFileName, Index, sAgMapType and
        /// absFileName are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            ClassCanUseMap other = obj as ClassCanUseMap;
            return other != null && other.FileName == FileName;
        }

        public override int GetHashCode()
        {
            return FileName.GetHashCode();
        }

        /// <summary>
        /// Any display that relies on ToString shows the full FileName, not ShortFileName.
        /// </summary>
        public override String ToString()
        {
            return FileName;
        }
    }

    /// <summary>
    /// Для вывода карты
    /// </summary>
    internal class ExternalDrawFrameMapOptions
    {
        internal bool IsDrawCar;
        internal bool IsDrawTrack;
        internal bool IsDrawGeoFences;
        internal TrackPoint[] externalArrayTrack;
        internal TrackStatusesInfo[] externalArrayTrackStatuses;
        internal BorderFrameMap autoScalingBorder;

        internal bool IsShowDirectionTrack;

        /// <summary>
        /// Copies the drawing switches from settingsFrameMap once. The two track arrays are shared
        /// references, so elements changed later in the source arrays are seen here, but later
        /// reassignment of the source fields is not.
        /// </summary>
        internal ExternalDrawFrameMapOptions(SettingsFrameMap settingsFrameMap)
        {
            this.IsDrawCar = settingsFrameMap.IsDrawCar;
            this.IsDrawTrack = settingsFrameMap.IsDrawTrack;
            this.IsDrawGeoFences = settingsFrameMap.IsDrawGeoFences;
            this.externalArrayTrack = settingsFrameMap.externalArrayTrack;
            this.externalArrayTrackStatuses = settingsFrameMap.externalArrayTrackStatuses;
            this.autoScalingBorder = settingsFrameMap.autoScalingBorder;
            this.IsShowDirectionTrack = settingsFrameMap.IsShowDirectionTrack;
        }
    }

    /// <summary>
    /// Чтобы можно было вывести часть карты
    /// </summary>
    internal class DrawFrameMapOptions
    {
        /// <summary>
        /// There is no constructor, so every member starts at its default: agMapType Loading, the
        /// objects and cachePath null, and both flags false.
        /// </summary>
        internal AGMapType agMapType;
        internal Object objectMap;
        internal string cachePath;
        internal Object trackSetup;
        internal Object carsSetup;
        internal Object chpSetup;
        internal bool IsFindMap;
        internal bool IsLoadMap;

    }

    internal class GeoRectangle
    {
        /// <summary>
        /// IsEmpty is a separate flag that nothing here ties to the bounds; a new instance has
        /// IsEmpty false and all four bounds 0.
        /// </summary>
        internal bool IsEmpty;
        internal double maxLat;
        internal double maxLon;
        internal double minLon;
        internal double minLat;

    }

    /// <summary>
    /// Хранение полной информации для Zero-Km
    /// </summary>
    internal class ZeroKmInfo
    {
        internal ZeroKmInfo(double Lat, double Lon, DateTime dtZeroKm, Color zeroKmColor, double distance)
        {
            this.Lat = Lat;
            this.Lon = Lon;
            this.dtZeroKm = dtZeroKm;
            this.zeroKmColor = zeroKmColor;
            this.distance = distance;
        }

        internal double Lat;
        internal double Lon;
        internal DateTime dtZeroKm;
        internal Color zeroKmColor;
        internal double distance;
    }

    /// <summary>
    /// Хранение размера и описания примитива
    /// </summary>
    internal class ResultSelectChp
    {
        internal ResultSelectChp(string name, Guid guidGF, Guid guidParent)
        {
            this.name = name;
            this.guidGF = guidGF;
            this.guidParent = guidParent;
        }

        internal string name;
        internal Guid guidGF;
        internal Guid guidParent;
    }

    internal class SizeInfoChp
    {
        internal SizeInfoChp(double perimeterFigure, double areaFigure)
        {
            this.perimeterFigure = perimeterFigure;
            this.areaFigure = areaFigure;
        }

        internal double perimeterFigure;
        internal double areaFigure;
    }

    /// <summary>
    /// Слой примитивов
    /// </summary>
    public class SettingsChpLayer
    {
        /// <summary>
        /// Only IsMoveNewChp gets a non-default start value. Every other setting is 0, false or its
        /// enum's zero value until it is set, for example lastLineWidth 0 and qualityPolygone 0.0.
        /// </summary>
        public SettingsChpLayer()
        {
            IsMoveNewChp = true;
        }

        public int xEditChpForm { get; set; }
        public int yEditChpForm { get; set; }
        public ParamNewMode lastParamNewMode { get; set; }

        public ChpEditMode lastChpEditMode { get; set; }
        public int lastLineColor { get; set; }
        public int lastFillColor { get; set; }
        public float lastLineWidth { get; set; }
        public int lastAlfaColor { get; set; }
        public int widthPolygone { get; set; }
        public Double qualityPolygone { get; set; }
        public Boolean IsInternalPolygone { get; set; }
        public Boolean IsPreviewLineToPolygone { get; set; }
        public int CountVertex { get; set; }
        public Boolean IsMoveNewChp { get; set; }
    }

    internal class ViewRoutePopupMenu
    {
        internal Boolean enabledToLineChp;
        internal Boolean enabledEditName;
        internal Boolean enabledSwapWith;
        internal Boolean enabledAutoSorting;
        internal int[] receivPointIndex;
        /// <summary>
        /// sourcePointIndex starts at -1, outside any valid array index, while receivPointIndex
        /// starts null and the flags start false.
        /// </summary>
        internal int sourcePointIndex = -1;
    }

    /// <summary>
    /// Слой маршрутов
    /// </summary>
    public class SettingsRouteLayer
    {
        public float widthRouteGeoFence { get; set; }
    }

    /// <summary>
    /// Members take the values 0 to 5 in declaration order, so default(AGMapType), and any field of
    /// this type that is not set explicitly, is Loading rather than NoOpenMap.
    /// </summary>
    public enum AGMapType
    {
        Loading,
        LoadError,
        NoOpenMap,
        AGVectorMap,
        AGInternetMap,
        AGRasterMap,
    }
}
