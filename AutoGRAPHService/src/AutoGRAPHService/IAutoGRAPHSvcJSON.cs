/*
 * Declares the web form of the AutoGRAPH service, where each operation is reached by its own URL
 * and answers in JSON. Each operation outside the Exchange region has a counterpart of the same
 * name in IAutoGRAPHSvc. Here every argument is a string bound from a UriTemplate path segment,
 * because WCF binds path variables only to string parameters. IAutoGRAPHSvc takes the same data as
 * Guid arrays, DateTimes, TimeSpans, enums and bools. Only Login and the Exchange operations use
 * POST; the rest are GETs. Reports can be built in one call with GetReports, or started with
 * ExecuteReports and then followed through the statusToken operations.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.IO;
using AGInterfaces.Classes;

namespace AutoGRAPHService
{
    [ServiceContract]
    public interface IAutoGRAPHSvcJSON
    {
        /// <summary>
        /// Outside the Exchange region, Login alone reads a request body. WrappedRequest makes that
        /// body a JSON object whose UserName and Password properties bind to the parameters, e.g.
        /// {"UserName":"u","Password":"p"}. The returned string is sent back as a JSON string
        /// value.
        /// </summary>
        [OperationContract,
            WebInvoke(Method = "POST",
                RequestFormat = WebMessageFormat.Json,
                ResponseFormat = WebMessageFormat.Json,
                UriTemplate = "Login",
                BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        String Login(String UserName, String Password);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "EnumSchemas")]
        RSchema[] EnumSchemas();

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "EnumDevices/{schemaName}")]
        REnumDevices EnumDevices(String schemaName);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "EnumGeoFences/{schemaName}")]
        REnumGeofences EnumGeoFences(String schemaName);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "EnumDrivers/{schemaName}")]
        REnumDrivers EnumDrivers(string schemaName);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetDevicesInfo/{schemaName}")]
        RDeviceInfo GetDevicesInfo(string schemaName);

        /// <summary>
        /// Guid-keyed dictionaries like this one are written by the WCF JSON serializer as an array
        /// of objects with Key and Value members, not as a JSON object keyed by id.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetOnlineInfoAll/{schemaName}")]
        Dictionary<Guid, ROnlineInfo> GetOnlineInfoAll(string schemaName);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "EnumReports")]
        string[] EnumReports();

        /// <summary>
        /// deviceIDs is a single path segment that carries the list the typed EnumParameters
        /// receives as Guid[]. The reply is keyed by Guid.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "EnumParameters/{schemaName}/{deviceIDs}")]
        Dictionary<Guid, RParameters> EnumParameters(String schemaName, String deviceIDs);

        /// <summary>
        /// SD and ED arrive as text and stand for the DateTime range of the typed GetTrips.
        /// GetTrack, GetStage, GetTripItems and the report operations use the same {SD}/{ED} pair.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetTrips/{schemaName}/{deviceIDs}/{SD}/{ED}")]
        Dictionary<Guid,RTrips> GetTrips(String schemaName, String deviceIDs, String SD, String ED);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetOnlineInfo/{schemaName}/{deviceIDs}")]
        Dictionary<Guid, ROnlineInfo> GetOnlineInfo(String schemaName, String deviceIDs);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetTrack/{schemaName}/{deviceIDs}/{SD}/{ED}")]
        Dictionary<Guid, RTrackInfo[]> GetTrack(String schemaName, String deviceIDs, String SD, String ED);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetProperties/{schemaName}/{deviceIDs}")]
        Dictionary<Guid, RProperties> GetProperties(String schemaName, String deviceIDs);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetProperty/{schemaName}/{deviceIDs}/{propertyName}")]
        Dictionary<Guid, object> GetProperty(string schemaName, string deviceIDs, string propertyName);

        /// <summary>
        /// Takes no schema segment. router stands for the RouterType of the typed contract, Google
        /// or Progorod. waypoints stands for its RPoint array, and both are packed into path
        /// segments.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetRoute/{router}/{waypoints}")]
        RRouteSegment[] GetRoute(string router, string waypoints);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetGeofences/{schemaName}/{IDs}")]
        Dictionary<Guid, RGeoFence> GetGeofences(String schemaName, String IDs);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetStage/{schemaName}/{deviceIDs}/{SD}/{ED}/{stageName}")]
        Dictionary<Guid, RTripStage> GetStage(String schemaName, String deviceIDs, String SD, String ED, string stageName);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetTripItems/{schemaName}/{deviceIDs}/{SD}/{ED}")]
        Dictionary<Guid, RTripItemContainer> GetTripItems(String schemaName, String deviceIDs, String SD, String ED);

        /// <summary>
        /// timeout and waitAfterFirstChange are text forms of the two TimeSpan parameters of the
        /// typed WaitData. The reply is a bare array of Guids.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "WaitData/{schemaName}/{deviceIDs}/{timeout}/{waitAfterFirstChange}")]
        Guid[] WaitData(String schemaName, String deviceIDs, String timeout, String waitAfterFirstChange);

        /// <summary>
        /// Nine path segments carry the whole report request. splitToTrips, compress and combine
        /// stand for the bool flags of the typed GetReports, and format stands for its
        /// ReportFormat. The report bytes come back keyed by string in this one response.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetReports/{schemaName}/{reportNames}/{deviceIDs}/{SD}/{ED}/{splitToTrips}/{format}/{compress}/{combine}")]
        Dictionary<string, byte[]> GetReports(string schemaName, string reportNames, string deviceIDs, string SD, string ED, string splitToTrips, string format, string compress, string combine);

        /// <summary>
        /// The URL path is GetReportsAsync while the method is ExecuteReports, so clients must call
        /// the GetReportsAsync path. It takes the same nine segments as GetReports but returns a
        /// Guid instead of report data.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetReportsAsync/{schemaName}/{reportNames}/{deviceIDs}/{SD}/{ED}/{splitToTrips}/{format}/{compress}/{combine}")]
        Guid ExecuteReports(string schemaName, string reportNames, string deviceIDs, string SD, string ED, string splitToTrips, string format, string compress, string combine);

        /// <summary>
        /// statusToken is the text form of the Guid that the typed GetReportsStatus accepts. The
        /// reply is one of NotFound, InProgress or Ready.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetReportsStatus/{statusToken}")]
        ReportStatus GetReportsStatus(string statusToken);

        /// <summary>
        /// Has the same reply shape as GetReports, but is addressed by statusToken instead of by
        /// report parameters.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetReportsResult/{statusToken}")]
        Dictionary<string, byte[]> GetReportsResult(string statusToken);


        /// <summary>
        /// Returns nothing, so the response carries no JSON value.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "CancelReports/{statusToken}")]
        void CancelReports(string statusToken);

        #region Exchange

        /// <summary>
        /// With a bare Stream parameter, WCF hands the raw POST body to the method unparsed, so
        /// RequestFormat does not shape it. Only the SchemaOperationResult reply is JSON.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "Api/SchemaUpload")]
        SchemaOperationResult SchemaUpload(Stream stm);


        /// <summary>
        /// A POST with no parameters. The byte[] reply is JSON-serialized, which the WCF JSON
        /// serializer writes as an array of numbers, not as a binary body.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "Api/SchemaDownload")]
        byte[] SchemaDownload();


        /// <summary>
        /// Another parameterless POST. Its result type is named with its full AGInterfaces.Classes
        /// namespace even though that namespace is imported above.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Bare,
            UriTemplate = "Api/SchemaEnum")]
        AGInterfaces.Classes.ServerSchemaEnumResult SchemaEnum();
        #endregion

        #region Tacho

        /// <summary>
        /// The segment order differs from the device operations: the date range comes first and
        /// cardIDs comes last. The reply is keyed by string, matching the string[] card IDs of the
        /// typed contract.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetCardRecords/{SD}/{ED}/{cardIDs}")]
        Dictionary<string, TachoCardItems> GetCardRecords(string SD, string ED, string cardIDs);

        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetCardStatistic/{cardIDs}")]
        TachoCardItem[] GetCardStatistic(string cardIDs);

        /// <summary>
        /// Takes no card filter, unlike GetCardStatistic, and returns the same TachoCardItem array
        /// type.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET",
            ResponseFormat = WebMessageFormat.Json,
            RequestFormat = WebMessageFormat.Json,
            UriTemplate = "GetCardStatisticAll")]
        TachoCardItem[] GetCardStatisticAll();

        #endregion
    }
}
