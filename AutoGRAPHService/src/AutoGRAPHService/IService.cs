/*
 * Declares the typed contract of the AutoGRAPH service and the enums used in its signatures.
 * Operations take real Guid arrays, DateTime ranges, TimeSpans, bools and enums, unlike the
 * string-only URL form in IAutoGRAPHSvcJSON. They carry no WebInvoke attributes, so they have no
 * URL or HTTP method binding. GetTripsCustom exists only in this contract.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;

namespace AutoGRAPHService
{
    [ServiceContract]
    public interface IAutoGRAPHSvc
    {
        [OperationContract]
        String Login(String UserName, String Password);

        [OperationContract]
        RSchema[] EnumSchemas();

        [OperationContract]
        REnumDevices EnumDevices(String schemaName);

        [OperationContract]
        REnumGeofences EnumGeoFences(String schemaName);

        [OperationContract]
        REnumDrivers EnumDrivers(String schemaName);

        [OperationContract]
        RDeviceInfo GetDevicesInfo(String schemaName);

        [OperationContract]
        Dictionary<Guid, ROnlineInfo> GetOnlineInfoAll(string schemaName);

        [OperationContract]
        String[] EnumReports();

        [OperationContract]
        Dictionary<Guid, RParameters> EnumParameters(String schemaName, Guid[] deviceIDs);

        [OperationContract]
        Dictionary<Guid, RTrips> GetTrips(String schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED);

		/// <summary>
		/// Takes the GetTrips arguments plus a caller-supplied RGeoFence array.
		/// </summary>
		[OperationContract]
		Dictionary<Guid, RTrips> GetTripsCustom(String schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED, RGeoFence[] geofences);

        [OperationContract]
        Dictionary<Guid, ROnlineInfo> GetOnlineInfo(String schemaName, Guid[] deviceIDs);

        [OperationContract]
        Dictionary<Guid, RTrackInfo[]> GetTrack(String schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED);

        [OperationContract]
        Dictionary<Guid, RProperties> GetProperties(String schemaName, Guid[] deviceIDs);

        [OperationContract]
        Dictionary<Guid, object> GetProperty(String schemaName, Guid[] deviceIDs, string propertyName);

		[OperationContract]
		RRouteSegment[] GetRoute(RouterType router, RPoint[] waypoints);

        [OperationContract]
        Dictionary<Guid, RGeoFence> GetGeofences(String schemaName, Guid[] IDs);

        [OperationContract]
        Dictionary<Guid, RTripStage> GetStage(String schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED, string stageName);

        [OperationContract]
        Dictionary<Guid, RTripItemContainer> GetTripItems(String schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED);

        /// <summary>
        /// The device list is named devices here, where other operations call it deviceIDs. timeout
        /// and waitAfterFirstChange are true TimeSpan durations, not text.
        /// </summary>
        [OperationContract]
        Guid[] WaitData(String schemaName, Guid[] devices, TimeSpan timeout, TimeSpan waitAfterFirstChange);

        [OperationContract]
        Dictionary<string, byte[]> GetReports(string schemaName, string[] reportNames, Guid[] devices, DateTime SD, DateTime ED, bool splitToTrips, ReportFormat format, bool compress, bool combine);

        /// <summary>
        /// Takes the same arguments as GetReports but returns a Guid. GetReportsStatus,
        /// GetReportsResult and CancelReports each take a Guid statusToken.
        /// </summary>
        [OperationContract]
        Guid ExecuteReports(string schemaName, string[] reportNames, Guid[] devices, DateTime SD, DateTime ED, bool splitToTrips, ReportFormat format, bool compress, bool combine);

        [OperationContract]
        ReportStatus GetReportsStatus(Guid statusToken);

        [OperationContract]
        Dictionary<string, byte[]> GetReportsResult(Guid statusToken);

        [OperationContract]
        void CancelReports(Guid statusToken);

        /// <summary>
        /// cardID is an array despite its singular name. The result is keyed by string, matching
        /// those card ID strings.
        /// </summary>
        [OperationContract]
        Dictionary<string, TachoCardItems> GetCardRecords(DateTime SD, DateTime ED, string[] cardID);

        [OperationContract]
        TachoCardItem[] GetCardStatistic(string[] cardIDs);

        [OperationContract]
        TachoCardItem[] GetCardStatisticAll();
    }

    /// <summary>
    /// Numbering starts at 1, so no member has the value 0. An unset ReportFormat,
    /// default(ReportFormat), therefore matches none of these names.
    /// </summary>
    public enum ReportFormat
    {
        PDF = 1,
        Excel2007 = 2,
        Word2007 = 3,
        RTF = 4,
        XPS = 5,
        ODS = 6,
        ODT = 7
    };

    /// <summary>
    /// NotFound has the value 0, so an unset ReportStatus reads as NotFound.
    /// </summary>
    public enum ReportStatus
    {
        NotFound = 0,
        InProgress = 1,
        Ready = 2,
    };

    public enum ROnlineState
    {
        Park = 0,
        Move = 1,
        Flight = 2
    };

    /// <summary>
    /// Sixteen members, numbered 0 to 15 without gaps. The explicit values fix each number
    /// regardless of member order.
    /// </summary>
    public enum RPropType
    {
        String = 0,
        Number = 1,
        Date = 2,
        TareTable = 3,
        Time = 4,
        Memo = 5,
        Color = 6,
        Bool = 7,
        Radio = 8,
        Image = 9,
        File = 10,
        ProgressBar=11,
        Combobox=12,
        FileLink=13,
        Device = 14,
        GeoFence = 15
    };

    public enum RouterType
    {
        Google = 0,
        Progorod = 1
    };

    /// <summary>
    /// Values 0 to 5 run consecutively. The other members are spaced by 100, from 100 up to 900.
    /// </summary>
    public enum TR_EventType
    {
        CardInserted = 0,
        CardRemoved = 1,
        ManualBegin = 2,
        ManualEnd = 3,
        AutoBegin = 4,
        AutoEnd = 5,
        NonValidCard = 100,
        CardConflict = 200,
        TimeOverlap = 300,
        DrivingWithoutCard = 400,
        CardInsertWhileDriving = 500,
        SessionNotClosed = 600,
        OverSpeeding = 700,
        PowerInterrupted = 800,
        MotionDataError = 900,
    };

    public enum TR_ActivityType
    {
        BreakRest = 0,
        Available = 1,
        Work = 2,
        Driving = 3,
    };
}
