/*
 * Implements the IAutoGRAPHSvc operations: each call is logged with the peer endpoint and key,
 * then handed to a helper such as enumDevices, getTrips or getOnlineInfo. Reports run in one of
 * two ways. GetReports starts one thread per accepted report file and blocks until every one
 * signals. ExecuteReports queues the jobs on the thread pool and files them in a static table
 * under a new Guid, which GetReportsStatus, GetReportsResult and CancelReports later look up. In
 * both cases a title is used only if its path stays inside the reports directory and the file
 * exists, and device IDs are narrowed to the devices the key may access.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using AGInterfaces;
using AppLicensing;
using DataServer;
using NLog;
using AutoGRAPHShell;
using AutoGRAPHShell.Classes;

namespace AutoGRAPHService
{
    /// <summary>
    /// Поддержка спецификации OData AutoGRAPHNET.
    /// </summary>
    public partial class AutoGRAPHSvc : AutoGRAPHSvcBase, IAutoGRAPHSvc
    {
        public AutoGRAPHSvc()
        {
            // Name is the first piece of the source string that Login builds for its log entry.
            Name = "ServiceName";
        }

        #region IAutoGRAPHSvc Members

        REnumDrivers IAutoGRAPHSvc.EnumDrivers(string key)
        {
            log.Info(LOG_ENUM_DRIVERS, PeerInfo, key);
            return enumDrivers(key);
        }

        REnumGeofences IAutoGRAPHSvc.EnumGeoFences(string key)
        {
            log.Info(LOG_ENUM_GEOFENCES, PeerInfo, key);
            return enumGeofences(key);
        }

        Dictionary<string, TachoCardItems> IAutoGRAPHSvc.GetCardRecords(DateTime beg, DateTime end, string[] cardNums)
        {
            log.Info("ep={0}&key={1}&GetCardRecords?beg={2}&end={3}&cardNums=", PeerInfo, "", beg.ToString(EXODATETIMEFORMAT), end.ToString(EXODATETIMEFORMAT), cardNums);
            // Distinct is needed because ToDictionary throws on a repeated key, so {"A","A"}
            // yields one entry; a null array yields an empty dictionary.
            IEnumerable<string> c = (cardNums == null) ? new string[] { } : cardNums.Distinct();
            return c.ToDictionary(a => a, a => getCardRecords(beg, end, a));
        }

        TachoCardItem[] IAutoGRAPHSvc.GetCardStatistic(string[] cardNums)
        {
            log.Info("ep={0}&key={1}&GetCardStatistic?cardNums={2}", PeerInfo, "", cardNums);
            return getCardStatistic(cardNums);
        }

        TachoCardItem[] IAutoGRAPHSvc.GetCardStatisticAll()
        {
            log.Info("ep={0}&key={1}&GetCardStatisticAll?", PeerInfo, "");
            // Null asks the helper for statistics of all cards rather than a given list.
            return getCardStatistic(null);
        }

        REnumDevices IAutoGRAPHSvc.EnumDevices(string key)
        {
            log.Info(LOG_ENUM_DEVICES, PeerInfo, key);
            return enumDevices(key);
        }

        Dictionary<Guid, RParameters> IAutoGRAPHSvc.EnumParameters(string key, Guid[] ids)
        {
            log.Info("ep={0}&key={1}&EnumParameters?ids={2}", PeerInfo, key, ids.ToStr());
            return enumParameters(key, ids);
        }

        RSchema[] IAutoGRAPHSvc.EnumSchemas()
        {
            log.Info("ep={0}&key={1}&EnumSchemas?", PeerInfo, "");
            return enumSchemas();
        }

        Dictionary<Guid, RGeoFence> IAutoGRAPHSvc.GetGeofences(string key, Guid[] ids)
        {
            log.Info("ep={0}&key={1}&GetGeofences?ids={2}", PeerInfo, key, ids.ToStr());
            return getGeofences(key, ids);
        }

        RDeviceInfo IAutoGRAPHSvc.GetDevicesInfo(string key)
        {
            log.Info(LOG_GET_DEVICES_INFO, PeerInfo, key);
            return getDevicesInfo(key);
        }

        Dictionary<Guid, ROnlineInfo> IAutoGRAPHSvc.GetOnlineInfo(string key, Guid[] ids)
        {
            log.Info(LOG_GET_ONLINE_INFO, PeerInfo, key, ids.ToStr());
            return getOnlineInfo(key, ids);
        }

        Dictionary<Guid, ROnlineInfo> IAutoGRAPHSvc.GetOnlineInfoAll(string key)
        {
            log.Info(LOG_GET_ONLINE_ALL, PeerInfo, key);
            // Null ids asks for online info on every device available to the key.
            return getOnlineInfo(key, null);
        }

        Dictionary<Guid, RProperties> IAutoGRAPHSvc.GetProperties(string key, Guid[] ids)
        {
            log.Info(LOG_GET_PROPERTIES, PeerInfo, key, ids.ToStr());
            return getProperties(key, ids);
        }

        Dictionary<Guid, object> IAutoGRAPHSvc.GetProperty(string key, Guid[] ids, string name)
        {
            log.Info("ep={0}&key={1}&GetProperty?name={2}&ids={3}", PeerInfo, key, name, ids.ToStr());
            return getProperty(key, ids, name);
        }

        string IAutoGRAPHSvc.Login(string login, string pass)
        {
            // Name, address and port are joined with no separator between them.
            string source = string.Format("{0}{1}{2}?key={3}", Name, RemoteEndpoint.Address, RemoteEndpoint.Port, login);
            log.Info(LOG_LOGIN, source, "");

            // With authentication off, no credentials are checked and the token is an empty
            // string.
            if (!authEnabled)
                return "";

            // The password is passed through hashPass and then hashSwapBytes before the validator
            // compares it; a null user and an invalid password both end in the same fault.
            ServerUser user = UserValidator.Validate(login, StringHelpers.hashSwapBytes(StringHelpers.hashPass(pass)));
            if ((user == null) || !user.PassValid)
            {
                log.Error(LOG_LOGIN_ERROR, source, login, "Неправильный логин/пароль");
                throw new System.ServiceModel.FaultException<UnauthorizedAccessException>(new UnauthorizedAccessException(),
                    new System.ServiceModel.FaultReason("Неправильный логин/пароль"));
            }

            // The token packs login, password and the current tick count, tab-separated, before
            // encryption, so two logins by the same user give different tokens.
            return tokenDecoder.Encrypt(login + '\t' + pass + '\t' + DateTime.Now.Ticks);
        }

        /// <summary>
        /// builtin, PDF, MHT, HTML - формат может быть как встроеный в FastReport, тогда параметр adhoc будет равно false,
        /// так и одним из поддерживаемых AutoGRAPH, тогда параметр adhoc должен быть установлен в true. Для добавления формата
        /// необходимо ссылаться на соответствубщую библиотеку, например FastReport.Export.Excel.dll
        /// </summary>
        Dictionary<string, byte[]> IAutoGRAPHSvc.GetReports(string key, string[] titles, Guid[] ids, DateTime beg, DateTime end, bool adhoc, ReportFormat format, bool ignoreErr, bool withStatistic)
        {
            string source = "ep={0}&key={1}&GetReports?beg={2}&end={3}&ids={4}&titles={5}&adhoc={6}&format={7}&ignoreErr={8}&withStatistic={9}";
            object[] args = new object[]
            {
                PeerInfo,
                key,
                beg.ToString(EXODATETIMEFORMAT),
                end.ToString(EXODATETIMEFORMAT),
                ids.ToStr(),
                (!titles.Any()) ? "" : titles.Aggregate((a, b) => a + ',' + b),
                adhoc,
                format,
                ignoreErr,
                withStatistic,
            };
            log.Info(source, args);

            // Settings for the key are fetched once and handed to every job of this call.
            GlobalSettings settings = this[key];
            initReport(settings);
            var dic = new ConcurrentDictionary<string, byte[]>();
            // Intersect keeps only IDs that the key's device list marks Allowed and removes
            // repeats, so {A,B,B} with allowed {B,C} becomes {B}.
            ids = ids.Intersect(enumDevices(key).Items.Where(a => a.Allowed).Select(a => a.ID)).ToArray();
            var events = new List<ManualResetEvent>();
            foreach (var title in titles)
            {
                var runner = new ReportRunner();
                runner.owner = this;
                // The title is joined to the reports directory, so a title such as "..\x" resolves
                // outside it and fails the folder check.
                string path = DirectoryReports + Path.DirectorySeparatorChar + title;
                if (isInReportsFolder(path) && File.Exists(path))
                {
                    // Every job gets the same concurrent dictionary, so the threads write their
                    // output into one shared map.
                    runner.worker = new ReportJob(settings, title, path, dic, ids, beg, end, adhoc, format, ignoreErr, withStatistic);
                    events.Add(runner.worker.doneSignal);
                    new Thread(runner.GetReportsThreadStart).Start();
                }
            }

            // The signals are awaited one by one, so any number of accepted titles is waited for,
            // and none when no title was accepted.
            events.All(e => e.WaitOne());
            // The result is copied into a plain Dictionary once all signals have fired.
            return dic.ToDictionary(a => a.Key, a => a.Value);
        }

        /// <summary>
        /// builtin, PDF, MHT, HTML - формат может быть как встроеный в FastReport, тогда параметр adhoc будет равно false,
        /// так и одним из поддерживаемых AutoGRAPH, тогда параметр adhoc должен быть установлен в true. Для добавления формата
        /// необходимо ссылаться на соответствубщую библиотеку, например FastReport.Export.Excel.dll
        /// </summary>
        Guid IAutoGRAPHSvc.ExecuteReports(string key, string[] titles, Guid[] ids, DateTime beg, DateTime end, bool adhoc, ReportFormat format, bool ignoreErr, bool withStatistic)
        {
            string source = "ep={0}&key={1}&ExecuteReports?beg={2}&end={3}&ids={4}&titles={5}&adhoc={6}&format={7}&ignoreErr={8}&withStatistic={9}";
            object[] args = new object[]
            {
                PeerInfo,
                key,
                beg.ToString(EXODATETIMEFORMAT),
                end.ToString(EXODATETIMEFORMAT),
                ids.ToStr(),
                (!titles.Any()) ? "" : titles.Aggregate((a, b) => a + ',' + b),
                adhoc,
                format,
                ignoreErr,
                withStatistic,
            };
            log.Info(source, args);

            GlobalSettings settings = this[key];
            initReport(settings);
            var dic = new ConcurrentDictionary<string, byte[]>();
            // The same Allowed-device filter as GetReports, so both paths render only permitted
            // devices.
            ids = ids.Intersect(enumDevices(key).Items.Where(a => a.Allowed).Select(a => a.ID)).ToArray();
            var events = new List<ReportJob>();
            foreach (var title in titles)
            {
                string path = DirectoryReports + Path.DirectorySeparatorChar + title;
                if (isInReportsFolder(path) && File.Exists(path))
                {
                    ReportJob report = new ReportJob(settings, title, path, dic, ids, beg, end, adhoc, format, ignoreErr, withStatistic);
                    events.Add(report);
                    // Jobs run on pool threads through executeReport, so this method returns
                    // before any report is finished.
                    ThreadPool.QueueUserWorkItem(executeReport, report);
                }
            }

            // When no title passes the folder and existence checks, nothing is stored and
            // Guid.Empty is returned instead of an ID.
            if (!events.Any())
                return Guid.Empty;

            Guid id = Guid.NewGuid();
            // The batch stays in the static table until GetReportsResult or CancelReports removes it.
            reportsData.TryAdd(id, new ReportBatch(events));
            return id;
        }

        ReportStatus IAutoGRAPHSvc.GetReportsStatus(Guid id)
        {
            ReportBatch data;
            // NotFound also covers IDs that were already collected by GetReportsResult or dropped
            // by CancelReports.
            if (!reportsData.TryGetValue(id, out data))
                return ReportStatus.NotFound;

            if (!data.AllDone)
                return ReportStatus.InProgress;

            return ReportStatus.Ready;
        }

        Dictionary<string, byte[]> IAutoGRAPHSvc.GetReportsResult(Guid id)
        {
            ReportBatch data;
            // An unknown or already collected ID gives null rather than an empty dictionary.
            if (!reportsData.TryGetValue(id, out data))
                return null;

            // Blocks the caller, polling every 100 ms, until every job of the batch reports done.
            while (!data.AllDone)
                Thread.Sleep(100);

            // All jobs of a batch were built with one shared dictionary, so the output is read
            // through the first job only; the batch is never stored empty.
            var dic = data.jobs.First().renderedBytes.ToDictionary(a => a.Key, a => a.Value);
            // The batch is removed after copying, so a second call for the same ID returns null.
            reportsData.TryRemove(id, out data);
            return dic;
        }

        /// <summary>
        /// Drops the batch: a job already running finishes and its output is dropped.
        /// </summary>
        void IAutoGRAPHSvc.CancelReports(Guid id)
        {
            ReportBatch data;
            reportsData.TryRemove(id, out data);
        }

        /// <summary>
        /// Получить маршрут.
        /// </summary>
        RRouteSegment[] IAutoGRAPHSvc.GetRoute(RouterType type, RPoint[] points)
        {
            log.Info("ep={0}&key={1}&GetRoute?type={2}&points={3}", PeerInfo, "", type, points.ToStr());
            return getRoute(type, points);
        }

        /// <summary>
        /// "Stopped|Parking|Moving"
        /// </summary>
        Dictionary<Guid, RTripStage> IAutoGRAPHSvc.GetStage(string key, Guid[] ids, DateTime beg, DateTime end, string rules)
        {
            log.Info("ep={0}&key={1}&GetStage?beg={2}&end={3}&rules={4}&ids={5}", PeerInfo, key, beg.ToString(EXODATETIMEFORMAT), end.ToString(EXODATETIMEFORMAT), rules, ids.ToStr());
            // Trips for the period are computed first, and the stages are then derived from them
            // using the rules string.
            return getStage(key, getTrips(key, ids, beg, end), rules);
        }

        Dictionary<Guid, RTrackInfo[]> IAutoGRAPHSvc.GetTrack(string key, Guid[] ids, DateTime beg, DateTime end)
        {
            log.Info("ep={0}&key={1}&GetTrack?beg={2}&end={3}&ids={4}", PeerInfo, key, beg.ToString(EXODATETIMEFORMAT), end.ToString(EXODATETIMEFORMAT), ids.ToStr());
            return getTrack(key, ids, beg, end);
        }

        Dictionary<Guid, RTripItemContainer> IAutoGRAPHSvc.GetTripItems(string key, Guid[] ids, DateTime beg, DateTime end)
        {
            log.Info("ep={0}&key={1}&GetTripItems?beg={2}&end={3}&ids={4}", PeerInfo, key, beg.ToString(EXODATETIMEFORMAT), end.ToString(EXODATETIMEFORMAT), ids.ToStr());
            return getTripItems(key, ids, beg, end);
        }

        Dictionary<Guid, RTrips> IAutoGRAPHSvc.GetTrips(string key, Guid[] ids, DateTime beg, DateTime end)
        {
            log.Info("ep={0}&key={1}&GetTrips?beg={2}&end={3}&ids={4}", PeerInfo, key, beg.ToString(EXODATETIMEFORMAT), end.ToString(EXODATETIMEFORMAT), ids.ToStr());
            return getTrips(key, ids, beg, end);
        }

        Dictionary<Guid, RTrips> IAutoGRAPHSvc.GetTripsCustom(string key, Guid[] ids, DateTime beg, DateTime end, RGeoFence[] geoFences)
        {
            log.Info("ep={0}&key={1}&GetTrips?beg={2}&end={3}&ids={4}", PeerInfo, key, beg.ToString(EXODATETIMEFORMAT), end.ToString(EXODATETIMEFORMAT), ids.ToStr(), geoFences);
            return getTrips(key, ids, beg, end, geoFences);
        }

        string[] IAutoGRAPHSvc.EnumReports()
        {
            log.Info("ep={0}&key={1}&EnumReports?", PeerInfo);
            return enumReports();
        }

        Guid[] IAutoGRAPHSvc.WaitData(string key, Guid[] ids, TimeSpan timeout, TimeSpan trackTimeout)
        {
            // The two timeouts are logged as whole milliseconds.
            log.Info("ep={0}&key={1}&WaitData?timeout={2}&trackTimeout={3}&ids={4}", PeerInfo, key, (int)timeout.TotalMilliseconds, (int)trackTimeout.TotalMilliseconds, ids.ToStr());
            return waitData(key, ids, timeout, trackTimeout);
        }

        #endregion

        private sealed partial class ReportRunner
        {
            /// <summary>
            /// Job run by the thread started in GetReports; owner gives that thread access to the
            /// service instance.
            /// </summary>
            public ReportJob worker;
            public AutoGRAPHSvc owner;
        }

        /// <summary>
        /// Static, so it is shared by every service instance: an ID returned by ExecuteReports can
        /// be polled through any instance.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, ReportBatch> reportsData = new ConcurrentDictionary<Guid, ReportBatch>();

        private bool isInReportsFolder(string path)
        {
            try
            {
                // The trailing separator matters: root "Reports" becomes "Reports\", so a sibling
                // such as "Reports2\a" does not pass the prefix test.
                string root = Path.GetFullPath(DirectoryReports + Path.DirectorySeparatorChar);
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any failure to resolve a path, such as invalid characters, counts as outside the
                // folder.
                return false;
            }
        }
    }
}
