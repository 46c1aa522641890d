/*
 * Defines the settings objects the maps module hands to its host: common module settings, per-view
 * map settings, individual track and cursor appearance settings, and a per-device flag, together
 * with the vector map palette and its binary round trip. setModuleCommon keeps the palette as a
 * byte array. AllPaletteVectorMaps.SerializeObject produces those bytes and DeserializeObject
 * turns them back into an object, using a binder that admits only the palette types.
 * DeserializeObject returns an empty palette for empty, null or unreadable input. Constructors set
 * the defaults, and copy constructors copy the scalar settings, so a copy can be edited without
 * touching its source, apart from shared references such as the palette array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using AGInterfaces;

namespace AutoGRAPHMaps
{
    public sealed class setModuleCommon : IAutoGRAPHSettings
    {

        #region IAutoGRAPHSettings

        /// <summary>
        /// Builds a new array on each read; each of the four entries holds three parts separated by
        /// '|'.
        /// </summary>
        string[] IAutoGRAPHSettings.Descriptions
        {
            get
            {
                return new string[]{
                "Maps|Maps|add delete preload level details rasters vectors internet traffic layers satellites people",
                "Maps|Vector maps palette|polygons polylines pointers lines fonts levels fill widths sizes",
                "Appearance|Map name and scaling|mouse wheel zoom",
                "Folder settings|Internet maps cache|folder directory" };
            }
        }
        Image IAutoGRAPHSettings.Image { get { return null; } }

        #endregion IAutoGRAPHSettings

        //////////////////////////////////////////////////////
        //Локальный код
        //////////////////////////////////////////////////////

        // Байты палитры векторных карт
        public Byte[] paletteVectorMaps { get; set; }
        /// <summary>
        /// Field initializers create the three map lists, so they are empty, not null, in every
        /// instance, including instances built by the copy constructor.
        /// </summary>
        public List<ClassWithPointerMap> arrayVectorMaps = new List<ClassWithPointerMap>();
        // Список растровых карт
        public List<ClassWithPointerMap> arrayRasterMaps = new List<ClassWithPointerMap>();
        // Список интернет карт
        public List<ClassWithPointerMap> arrayInternetMaps = new List<ClassWithPointerMap>();

        // Список GIS карт
        public List<ClassWithGeneralInformationMap> LocalListMaps { get; set; }
        /// <summary>
        /// Neither constructor sets LocalListMaps, OnLineListMap or viewLookUp, so they start null.
        /// </summary>
        public List<ClassWithGeneralInformationMap> OnLineListMap { get; set; }
        // дополнительное направление для свёртывания
        public ViewLookUp viewLookUp { get; set; }

        /// <summary>
        /// Defaults are a mouse wheel factor of 1, a zoom step of 10, two download threads, writing
        /// to disk on and an empty cache path. The palette starts as an empty byte array, which
        /// DeserializeObject turns into an empty AllPaletteVectorMaps holding three zero-length
        /// arrays.
        /// </summary>
        public setModuleCommon()
        {
            directionMouseWheel = 1;
            stepVectorZoom = 10;
            paletteVectorMaps = new Byte[0];
            cachePath = String.Empty;

            numberOfThreadsDownload = 2; // Количество нитей
            IsEnabledWriteToHdd = true; // Сохранять информацию на диск
        }

        /// <summary>
        /// Copies only the five scalar settings and the palette. paletteVectorMaps is a reference
        /// copy, so both objects share one byte array until one of them is given a new array. The
        /// map lists come back empty from their initializers, and LocalListMaps, OnLineListMap and
        /// viewLookUp stay null.
        /// </summary>
        public setModuleCommon(setModuleCommon inclass)
        {
            directionMouseWheel = inclass.directionMouseWheel;
            stepVectorZoom = inclass.stepVectorZoom;
            paletteVectorMaps = inclass.paletteVectorMaps;
            cachePath = inclass.cachePath;
            numberOfThreadsDownload = inclass.numberOfThreadsDownload;
            IsEnabledWriteToHdd = inclass.IsEnabledWriteToHdd;
        }

        //////////////////////////////////////////////////////
        //Публичный код
        //////////////////////////////////////////////////////
        /// <summary>   Коэффициент вращения мышью. </summary>
        public int directionMouseWheel { get; set; }

        /// <summary>   Шаг зумирования векторных карт. </summary>
        public int stepVectorZoom { get; set; }

        /// <summary>   Путь хранения карт. </summary>
        public String cachePath { get; set; }


        /// <summary> Количество нитей для закачки с интернета </summary>
        public int numberOfThreadsDownload { get; set; }

        /// <summary>Включить сохранение файла карты на диск</summary>
        public bool IsEnabledWriteToHdd { get; set; }
    }

    /// <summary>
    /// Слой информации об используемой карте. Локальные настройки для выбора карт
    /// </summary>
    public class setModulMap : IAutoGRAPHSettings
    {
        public string LastMapFileName { get; set; }

        public bool EnableDiseble3D { get; set; }
        public bool SetGrid { get; set; }

        /// <summary>   Show summary map info </summary>
        public bool bInfoMap { get; set; }
        // слой данных для векторной карты
        public Object settingsVectorMapLayer { get; set; }
        // слой данных для интернет окна
        public Object settingsInternetMapLayer { get; set; }
        // слой данных для растровой карты
        public Object settingsRasterMapLayer { get; set; }

        public int array3dtypeIndex { get; set; }
        public int arraylevelIndex { get; set; }

        public bool showTrackPoint { get; set; }
        public bool showTrackDirection { get; set; }
        public bool bHideTrack { get; set; }

        public bool bDrawRuler { get; set; }

        /// <summary>   Выбор карты согласно её типа. </summary>
        public AGMapType AgMapType { get; set; }



        /// <summary>
        /// The constructor does not set arrayPointsTrackInfo or arrayUseTypeMaps, so both start
        /// null. AgMapType, routeMode and addressMode start at their enums' zero values, which for
        /// AgMapType is Loading.
        /// </summary>
        public VisibilityInfo[] arrayPointsTrackInfo { get; set; }
        /// <summary>   Разрешённые типы карт. </summary>
        public AGMapType[] arrayUseTypeMaps { get; set; }

        /// <summary>   Режим построения маршрута. </summary>
        public RouteMode routeMode { get; set; }
        /// <summary>   Режим поиска адреса. </summary>
        public AddressMode addressMode { get; set; }

        public ModeViewGeoFence modeViewGeoFence { get; set; }

        public ModeViewVehicle modeViewVehicle { get; set; }

        public bool IsShowTaskGroupVehicle { get; set; }

        public bool enableDrawTrackStatuses { get; set; }

        public bool hideVmPOI { get; set; }

        public int levelOfDetailsMap { get; set; }

        public bool OnOffSelectionMaps { get; set; }

        public object settingsChpLayer { get; set; }

        public object settingsRouteLayer { get; set; }

        public bool visibleChp { get; set; }

        public bool IsEnabledImageChp { get; set; }

        public int xConvertVectorMapForm { get; set; }

        public int yConvertVectorMapForm { get; set; }

        public int xDownloadMapForm { get; set; }

        public int yDownloadMapForm { get; set; }

        public int WidthDownloadMapForm { get; set; }

        public int HeightDownloadMapForm { get; set; }

        public bool IsVehicleAlwaysCenter { get; set; }

        #region IAutoGRAPHSettings Members

        /// <summary>
        /// Unlike the other settings classes, these members are public rather than explicit
        /// interface implementations, and both return null.
        /// </summary>
        public string[] Descriptions { get {return null; } }
        public Image Image { get { return null; } }
        #endregion

        /// <summary>
        /// Most flags start off, but bDrawRuler, visibleChp and IsEnabledImageChp start on. The
        /// download form's width and height start at -1, while the form positions start at 0.
        /// </summary>
        public setModulMap()
        {
            LastMapFileName = "";
            EnableDiseble3D = false;
            SetGrid = false;

            bInfoMap = false;

            settingsVectorMapLayer = null;
            settingsInternetMapLayer = null;
            settingsRasterMapLayer = null;

            array3dtypeIndex = 0;
            arraylevelIndex = 0;

            showTrackPoint = false;
            showTrackDirection = false;
            bHideTrack = false;
            bDrawRuler = true;

            enableDrawTrackStatuses = false;
            hideVmPOI = false;

            levelOfDetailsMap = 0;

            OnOffSelectionMaps = false;

            settingsChpLayer = null;
            settingsRouteLayer = null;

            visibleChp = true;
            IsEnabledImageChp = true;

            xConvertVectorMapForm = 0;
            yConvertVectorMapForm = 0;
            xDownloadMapForm = 0;
            yDownloadMapForm = 0;
            WidthDownloadMapForm = -1;
            HeightDownloadMapForm = -1;
            IsVehicleAlwaysCenter = false;
        }
    }

    /// <summary>
    /// Слой информации об индивидуальных настройках
    /// </summary>
    public sealed class setModuleIndividual : IAutoGRAPHSettings
    {
        #region IAutoGRAPHSettings

        /// <summary>
        /// Returns a new three-entry array on each read, with each entry split by '|' like the
        /// common settings.
        /// </summary>
        string[] IAutoGRAPHSettings.Descriptions
        {
            get
            {
                return new string[]{
                    "Appearance|Track and cursor|sizes colors colours coloring colouring cursors trails show hide adjust scale thickness",
                    "Appearance|Stages and geo-fences",
                    "Appearance|Map background, bars showing"
                    
                };
            }
        }
        Image IAutoGRAPHSettings.Image { get { return null; } }

        #endregion IAutoGRAPHSettings
        #region Масштаб курсора
        public float factorCursor { get; set; }

        #endregion

        #region Выбор порядка курсора

        /// <summary>
        /// Colors are kept as ARGB integers from Color.ToArgb, which Color.FromArgb turns back into
        /// the same color; the defaults are a gray background and a white cursor.
        /// </summary>
        public int cursorColorInt { get; set; }
        public int backgroundColorInt { get; set; }

        public int indexSelectCursor { get; set; }

        #endregion
        
        #region Статус направление автомобиля, указывается курсором

        public Boolean bDirectionVehicle { get; set; } // Статус направление автомобиля, указывается курсором

        #endregion

        #region виды параметров на плане
        /// <summary>
        /// Neither constructor assigns this property, so it stays 0 in new objects and in copies.
        /// </summary>
        [Obsolete]
        public int iDisplayIndex { get; set; } // виды параметров на плане

        #endregion

        #region Обновление положения
        public int timeTrainVehide { get; set; } // Обновление положения

        #endregion

        #region обработка перемещений ТС между шагами
        public Boolean bViewMoveVehicle { get; set; } // обработка перемещений ТС между шагами

        #endregion
        
        #region Использование множества курсоров у одного ТС
        /// <summary>   Включить использование множества курсоров у одного ТС, при дистабилизации игнорируется и вычисляется динамически </summary>
        public bool bEnableImageRotation { get; set; }

        #endregion

        #region Выбор типа курсора
        public int indexSelectCrIm { get; set; } // Выбор типа курсора

        #endregion

        #region Смещение курсора для анимации
        /// <summary> Смещение курсора для анимации </summary>
        public int indexOffsetImage { get; set; }

        #endregion

        #region Время до отображения перемещения ТС
        /// <summary> Время до отображения перемещения ТС </summary>
        public int tViewMoveVehicle { get; set; }

        #endregion

        #region Выбор шлейфа
        /// <summary> Выбор шлейфа</summary >
        public int indexTrailCursor { get; set; }

        #endregion

        #region Размер текста

        public int iTextSizeVehicle { get; set; } // Размер текста у ТС
        #endregion

        #region Ширина трека

        public int iThicknessTrack { get; set; } // Ширина трека

        #endregion
        /// <summary>   Включить адаптацию к размерам карты. </summary>
        public bool EnableAdjustScale { get; set; }

        public bool EnableAdjustScaleVehicle { get; set; }
        public bool EnableAdjustScaleGeoFence { get; set; }
        public bool EnableAdjustScaleGeoFences { get; set; }

        public bool DrawContour { get; set; }
       

        /// <summary>
        /// Like iDisplayIndex, this is never assigned by either constructor and stays 0.
        /// </summary>
        [Obsolete]
        public int indexSelectPointTrack { get; set; }


        public bool enabledStatuses { get; set; }

        public bool enableIndex { get; set; }
        public bool enableDate { get; set; }
        public bool enableDuration { get; set; }

        /// <summary>
        /// Defaults are a cursor scale of 1.0, cursor type index 1, track width 3, text size 8 and
        /// tViewMoveVehicle 10. Direction and image rotation start on, as do contour drawing and
        /// index display, while every scale adaptation starts off.
        /// </summary>
        public setModuleIndividual()
        {
            factorCursor = 1.0f;
            indexSelectCursor = 0;
            bDirectionVehicle = true;
            timeTrainVehide = 0;
            bViewMoveVehicle = false;
            bEnableImageRotation = true;
            indexSelectCrIm = 1;
            indexOffsetImage = 0;
            backgroundColorInt =  Color.Gray.ToArgb();
            cursorColorInt = Color.White.ToArgb();
            tViewMoveVehicle = 10;
            indexTrailCursor = 0;
            iTextSizeVehicle = 8;
            iThicknessTrack = 3;
            EnableAdjustScale = false;
            EnableAdjustScaleVehicle = false;
            EnableAdjustScaleGeoFence = false;
            EnableAdjustScaleGeoFences = false;

            DrawContour = true;
            enabledStatuses = false;

            enableIndex = true;
            enableDate = false;
            enableDuration = false;
        }

        /// <summary>
        /// Copies every non-obsolete property one by one; the two obsolete properties are not
        /// copied and stay 0.
        /// </summary>
        public setModuleIndividual(setModuleIndividual inclass)
        {
	        factorCursor = inclass.factorCursor;
            indexSelectCursor = inclass.indexSelectCursor;
            bDirectionVehicle =  inclass.bDirectionVehicle;
            timeTrainVehide = inclass.timeTrainVehide;
            bViewMoveVehicle =  inclass.bViewMoveVehicle;
            bEnableImageRotation  = inclass.bEnableImageRotation ;
            indexSelectCrIm = inclass.indexSelectCrIm;
            indexOffsetImage = inclass.indexOffsetImage;
            backgroundColorInt = inclass.backgroundColorInt;
            cursorColorInt = inclass.cursorColorInt;
            tViewMoveVehicle = inclass.tViewMoveVehicle;
            indexTrailCursor = inclass.indexTrailCursor;
            iTextSizeVehicle = inclass.iTextSizeVehicle;
            iThicknessTrack = inclass.iThicknessTrack;
            EnableAdjustScale = inclass.EnableAdjustScale;
            EnableAdjustScaleVehicle = inclass.EnableAdjustScaleVehicle;
            EnableAdjustScaleGeoFence = inclass.EnableAdjustScaleGeoFence;
            EnableAdjustScaleGeoFences = inclass.EnableAdjustScaleGeoFences;

            DrawContour = inclass.DrawContour;
            enabledStatuses = inclass.enabledStatuses;

            enableIndex = inclass.enableIndex;
            enableDate = inclass.enableDate;
            enableDuration = inclass.enableDuration;
        }
    }

    /// <summary>
    /// Слой информации об настройках фильтра 
    /// </summary>
    public sealed class setModuleMapsDevice : IAutoGRAPHSettings
    {
        #region IAutoGRAPHSettings

        string[] IAutoGRAPHSettings.Descriptions { get { return new string[]{ "Properties|Operative group|cursors" }; }}
        Image IAutoGRAPHSettings.Image { get { return null; } }

        #endregion IAutoGRAPHSettings

        //////////////////////////////////////////////////////
        //Публичный код
        //////////////////////////////////////////////////////

        #region Опреативная группа курсоров

        public Boolean IsTaskGroup { get; set; } // Опреативная группа курсоров

        #endregion

        /// <summary>
        /// The task group flag is the only setting here and starts off.
        /// </summary>
        public setModuleMapsDevice()
        {
            IsTaskGroup = false;
        }
    }

    /// <summary>
    /// Новый тип локального документа
    /// </summary>
    [Serializable()]
    public sealed class AllPaletteVectorMaps
    {
        public classPaletteVectorMaps[] paletteVMPolygone { get; set; }
        public classPaletteVectorMaps[] paletteVMPolyline { get; set; }
        public classPaletteVectorMaps[] paletteVMPointers { get; set; }


        /// <summary>
        /// The palette arrays start empty rather than null, so code can loop over them or read
        /// Length right after construction or after a failed load.
        /// </summary>
        public AllPaletteVectorMaps()
        {
            paletteVMPolygone = new classPaletteVectorMaps[0];
            paletteVMPolyline = new classPaletteVectorMaps[0];
            paletteVMPointers = new classPaletteVectorMaps[0];
        }

        /// <summary>
        /// Writes the whole object graph into memory with BinaryFormatter and returns the bytes.
        /// Any exception, such as one from a non-serializable member, is swallowed and yields an
        /// empty array. DeserializeObject later reads that array back as an empty palette, so a
        /// failed save loses the palette without raising an error.
        /// </summary>
        internal static byte[] SerializeObject(AllPaletteVectorMaps allPaletteVectorMaps)
        {
            try
            {
                using (MemoryStream mem = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(mem, allPaletteVectorMaps);

                    return mem.ToArray();
                }

            }
            catch
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// Reads bytes written by SerializeObject. An empty array skips the formatter and returns a
        /// new empty palette, and a null array throws on Length, is caught and gives the same
        /// result. A stream that names any type outside the binder's list throws
        /// SerializationException, which is also caught. If the root object is an allowed type
        /// other than AllPaletteVectorMaps, the as cast yields null and that null is returned.
        /// </summary>
        internal static AllPaletteVectorMaps DeserializeObject(byte[] bytes)
        {
            try
            {
                if (bytes.Length > 0)
                {
                    using (MemoryStream mem = new MemoryStream(bytes))
                    {
                        return new BinaryFormatter { Binder = new PaletteTypeBinder() }.Deserialize(mem) as AllPaletteVectorMaps;
                    }
                }
                else
                    return new AllPaletteVectorMaps();
            }
            catch
            {
                return new AllPaletteVectorMaps();
            }
        }

        // Разрешены только типы палитры
        private sealed class PaletteTypeBinder : SerializationBinder
        {
            /// <summary>
            /// Matches on the full type name only and ignores assemblyName, so the four types
            /// resolve from the current assembly whichever assembly wrote them. DashStyle is listed
            /// because oTypeLine and oTwoTypeLine hold it. Any other name throws, so a new field
            /// type added to the palette classes must be listed here, or every load falls back to
            /// an empty palette.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(AllPaletteVectorMaps).FullName)
                    return typeof(AllPaletteVectorMaps);
                if (typeName == typeof(classPaletteVectorMaps).FullName)
                    return typeof(classPaletteVectorMaps);
                if (typeName == typeof(classPaletteVectorMaps[]).FullName)
                    return typeof(classPaletteVectorMaps[]);
                if (typeName == typeof(DashStyle).FullName)
                    return typeof(DashStyle);
                throw new SerializationException(typeName);
            }
        }
    }

    [Serializable()]
    public sealed class classPaletteVectorMaps
    {
        /// <summary>
        /// The formatter skips sType, sString and sTypeGroup, so after DeserializeObject they are
        /// null, and so are the read-only oType, oString and oTypeGroup, until internal code sets
        /// them again.
        /// </summary>
        [NonSerialized]
        internal string sType;
        public string oType { get { return sType; } }

        [NonSerialized]
        internal string sString;
        public string oString { get { return sString; } }

        /// <summary> Описание группы </summary>
        [NonSerialized]
        internal string sTypeGroup;
        public string oTypeGroup {get{return sTypeGroup;}}

        /// <summary>
        /// oTypeInt is serialized but is not part of Equals, and neither is oLayerPriority.
        /// </summary>
        public int oTypeInt { get; set; }

        public int oColor { get; set; }
        public int oTwoColor { get; set; }
        public int oWidth { get; set; }
        public int oTwoWidth { get; set; }
        public int oLayerPriority { get; set; }

        public int oFontColor { get; set; }
        public bool olfWeight { get; set; }
        public bool olfItalic { get; set; }
        public bool olfUnderline { get; set; }
        public int olfTypeFont { get; set; }
        public int oTextSize { get; set; }

        public DashStyle oTypeLine { get; set; }

        public DashStyle oTwoTypeLine { get; set; }

        public bool oYesNo { get; set; }

        public int oZoomType { get; set; }

        public bool oVisibly { get; set; }

        /// <summary>
        /// The cached bitmap is not serialized and is null after loading.
        /// </summary>
        [NonSerialized]
        internal Bitmap oImage;

        /// <summary>
        /// Compares the drawing style fields: colors, widths, font flags, text size, line styles,
        /// oYesNo, zoom type and visibility. It skips oTypeInt, oLayerPriority and the
        /// non-serialized fields, so two entries for different object types with the same style are
        /// equal. This is an overload, not an override of object.Equals, and the class does not
        /// override GetHashCode, so collections and object.Equals calls still compare by reference.
        /// </summary>
        public Boolean Equals(classPaletteVectorMaps pvm)
        {
            return (this.oColor == pvm.oColor &&
                this.oTwoColor == pvm.oTwoColor &&
                this.oWidth == pvm.oWidth &&
                this.oTwoWidth == pvm.oTwoWidth &&
                this.oFontColor == pvm.oFontColor &&
                this.olfWeight == pvm.olfWeight &&
                this.olfItalic == pvm.olfItalic &&
                this.olfUnderline == pvm.olfUnderline &&
                this.olfTypeFont == pvm.olfTypeFont &&
                this.oTextSize == pvm.oTextSize &&
                this.oTypeLine == pvm.oTypeLine &&
                this.oTwoTypeLine == pvm.oTwoTypeLine &&
                this.oYesNo == pvm.oYesNo &&
                this.oZoomType == pvm.oZoomType &&
                this.oVisibly == pvm.oVisibly);
        }
    }

}
