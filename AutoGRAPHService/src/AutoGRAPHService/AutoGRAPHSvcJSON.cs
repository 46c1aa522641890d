/*
 * Exposes the service's JSON web operations, most of which parse comma-separated text arguments
 * into GUIDs, dates, lists or numbers, log the request and pass it to a base-class method of the
 * same name. The schema operations work directly on files under a per-user folder when
 * authentication is on, or under a common folder otherwise. Download packs .amr schemas and card
 * bitmaps into a zip, upload unpacks one, and enumeration reads the schema headers. Report calls
 * go through a new instance of the SOAP service on every access, so batches started by
 * ExecuteReports are polled and collected by their GUID token. Login issues the token used by
 * later calls.
 */
namespace AutoGRAPHService
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Diagnostics;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Net;
	using System.Net.NetworkInformation;
	using System.Reflection;
	using System.ServiceModel;
	using System.ServiceModel.Channels;
	using System.ServiceModel.Dispatcher;
	using System.ServiceModel.Security.Tokens;
	using System.ServiceProcess;
	using System.Text;
	using System.Security.Principal;
	using AGInterfaces;
	using AGInterfaces.Classes;
	using AppLicensing;
	using AutoGRAPHShell;
	using DataServer;
	using NLog;
	using Ionic.Zip;
	using StringHelpers = AutoGRAPHShell.StringHelpers;

	/// <summary>
	/// AutoGRAPH web API
	/// </summary>
	public class AutoGRAPHSvcJSON : AutoGRAPHSvcBase, IAutoGRAPHSvcJSON
	{
		public AutoGRAPHSvcJSON ()
		{
			Name = "AutoGRAPHNETService-JSON";
		}

		/// <summary>
		/// Упаковывает в zip файлы схем amr и изображения карт
		/// </summary>
		byte[] IAutoGRAPHSvcJSON.SchemaDownload ()
		{
			// The requested schema GUIDs come from the Accept header, not from a parameter, so a
			// request without that header gets null rather than an empty archive.
			log.Info(LOG_SCHEMA_DOWNLOAD, PeerInfo, 1);

			string schemaFolder = authEnabled ? currentUser.FilesPath : commonDir;

			var request = OperationContext.Current.IncomingMessageProperties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
			if (request == null)
				return null;
			if (String.IsNullOrEmpty(request.Headers[HttpRequestHeader.Accept]))
				return null;
			// Entries must be separated by a comma and a space, e.g. "a, b", and Guid.Parse throws
			// on any entry that is not a GUID, so one bad entry fails the whole request.
			var acceptedIDs = request.Headers[HttpRequestHeader.Accept].Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

			// Duplicate GUIDs collapse to one, and an empty set means every schema in the folder
			// is sent.
			var asked = acceptedIDs.Select(Guid.Parse).GroupBy(x => x).Select(x => x.First());
			log.Info(LOG_SCHEMA_DOWNLOAD, PeerInfo, 2, asked.Any() ? asked.Select(x => x.ToString()).Aggregate((x, y) => $"{x}, {y}") : "All");

			// Entry names are encoded with code page 1251 so non-ASCII schema names survive;
			// SchemaUpload reads archives with the same encoding.
			ZipFile zip = new ZipFile(Encoding.GetEncoding(1251));

			var schemas = GetSchemas(schemaFolder).Where(x => asked.Any() == false || asked.Contains(x.UID));
			foreach (var schema in schemas)
			{
				log.Info(LOG_SCHEMA_DOWNLOAD, PeerInfo, 3, schema);

				// Each schema contributes up to six entries whose archive paths mirror the folder
				// layout, so an upload of this archive puts the files back where they came from.
				var names = new[]
				{
					"schemas/" + schema.Name + ".amr",
					"cards/white/" + schema.Name + ".bmp",
					"cards/yellow/" + schema.Name + ".bmp",
					"cards/red/" + schema.Name + ".bmp",
					"cards/driver/" + schema.Name + ".bmp",
					"cards/control/" + schema.Name + ".bmp"
				};


				foreach (string name in names)
				{
					string path = schemaFolder + Path.DirectorySeparatorChar + name;
					// Missing card bitmaps or schema files are skipped silently, so a schema may
					// appear with only some of its files.
					if (File.Exists(path))
					{
						zip.AddEntry(name, File.ReadAllBytes(path));
					}
					
				}
			}

			using (var ms = new MemoryStream())
			{
				zip.Save(ms);
				ms.Position = 0;
				return ms.ToArray();
			}
		}

		ServerSchemaEnumResult IAutoGRAPHSvcJSON.SchemaEnum()
		{
			log.Info(LOG_SCHEMA_ENUM, PeerInfo);
			string schemaFolder = authEnabled ? currentUser.FilesPath : commonDir;
			try
			{
				ServerSchemaEnumResult result = new ServerSchemaEnumResult();
				// GetSchemas throws if the schemas subfolder is missing, and that failure is
				// returned here as ok = false with the message.
				result.Schemas = GetSchemas(schemaFolder).ToArray();
				// Maps and reports are always returned as empty arrays.
				result.Maps = new ServerMapItem[] {};
				result.Reports = new ServerReportItem[] {};
				result.ok = true;
				return result;
			}
			catch (Exception ex)
			{
				log.Info(LOG_SCHEMA_ENUM, PeerInfo, ex.Message);
				log.Debug(LOG_SCHEMA_ENUM, PeerInfo, ex.StackTrace);
				return new ServerSchemaEnumResult() { ok = false, msg = ex.Message };
			}
			
		}

		/// <summary>
		/// Builds one item per .amr file by reading each file's header for its GUID and
		/// modification time. ID is only the file's position in directory enumeration order, so it
		/// can change when files are added or removed. Length is cast to int, which limits it to
		/// files under 2 GB.
		/// </summary>
		private ServerSchemaItem[] GetSchemas(string schemaFolder)
		{
			string[] fileNames = Directory.EnumerateFiles(Path.Combine(schemaFolder, "schemas"), "*.amr").ToArray();
			List<ServerSchemaItem> schemas = new List<ServerSchemaItem>();
			for (int i = 0; i < fileNames.Length; i++)
			{
				AGSchemeInfo info = new AGSchemeInfo(fileNames[i]);
				schemas.Add(new ServerSchemaItem()
				{
					ID = i,
					Name = Path.GetFileNameWithoutExtension(fileNames[i]),
					State = true,
					UID = info.GUID,
					Updated = info.Modified,
					Length = (int)new FileInfo(fileNames[i]).Length
				});
			}
			return schemas.ToArray();
		}

		SchemaOperationResult IAutoGRAPHSvcJSON.SchemaUpload(Stream file)
		{
			log.Info(LOG_SCHEMA_UPLOAD, PeerInfo, 1);
			// The whole request body is buffered in memory in 128 KiB chunks before parsing,
			// because ZipFile.Read needs a stream it can seek. A failure while reading the stream
			// is not caught by the try below.
			MemoryStream received = new MemoryStream();
			byte[] readByte = new byte[0x20000];
			while (true)
			{
				int bytes = file.Read(readByte, 0, readByte.Length);
				if (bytes == 0)
				{
					break;
				}

				received.Write(readByte, 0, bytes);
			}

			try
			{
				string schemaFolder = authEnabled ? currentUser.FilesPath : commonDir;
				received.Position = 0;
				using (ZipFile zip = ZipFile.Read(received, new ReadOptions { Encoding = Encoding.GetEncoding(1251) }))
				{

					// The list is copied so that ExtractOfType can remove each entry it extracts.
					var unzip = zip.ToList();

					// Every card folder uses the same .bmp filter, and each call takes the first
					// .bmp entry still in the list and removes it. So the first five bitmaps in
					// archive order go to yellow, red, white, control and driver in turn, and any
					// further bitmaps are ignored.
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(schemaFolder, "cards", "yellow"));
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(schemaFolder, "cards", "red"));
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(schemaFolder, "cards", "white"));
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(schemaFolder, "cards", "control"));
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(schemaFolder, "cards", "driver"));

					// An .xml entry is optional: it goes to the data folder rather than the schema
					// folder, and any failure extracting it is ignored.
					try
					{
						ExtractOfType(unzip, x => x.FileName.EndsWith(".xml"), dataDir);
					}
					catch
					{
					}

					// The schema is extracted last. Its entry name is returned only for logging,
					// and it is empty when the archive has no .amr.
					var schemaFile = ExtractOfType(unzip, x => x.FileName.EndsWith(".amr"), Path.Combine(schemaFolder, "schemas"));

					log.Info(LOG_SCHEMA_UPLOAD, PeerInfo, 2, Path.GetFileName(schemaFile));
				}
				return new SchemaOperationResult(true, null);
			}
			catch (Exception ex)
			{
				log.Info(LOG_SCHEMA_UPLOAD, PeerInfo, 2, ex.Message);
				log.Debug(LOG_SCHEMA_UPLOAD, PeerInfo, 2, ex.StackTrace);
				return new SchemaOperationResult(false, ex.Message);
			}
			

		}

		/// <summary>
		/// Extracts the first entry matching the filter into the folder and removes it from the
		/// list, so repeated calls with the same filter take successive matches. It returns "" when
		/// nothing matches.
		/// </summary>
		private string ExtractOfType (List<ZipEntry> unzip, Func<ZipEntry, bool> filter, string path)
		{
			var entry = unzip.FirstOrDefault(filter);
			if (entry == null)
				return "";
			// The trailing separator is added so that a sibling folder whose name starts with the
			// same text (e.g. "red2" against "red") does not pass the prefix test.
			string root = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string target = Path.GetFullPath(Path.Combine(root, entry.FileName));
			// An entry whose name resolves outside the folder, such as "../x.amr", throws. In
			// SchemaUpload that exception ends the whole upload with a failure result.
			if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
				throw new IOException("Archive entry '" + entry.FileName + "' is outside the target folder");
			// Existing files with the same name are replaced without warning.
			entry.Extract(path, ExtractExistingFileAction.OverwriteSilently);
			unzip.Remove(entry);
			return entry.FileName;
		}


		REnumDrivers IAutoGRAPHSvcJSON.EnumDrivers(string schemaName)
		{
			log.Info(LOG_ENUM_DRIVERS, PeerInfo, schemaName);
			return enumDrivers(schemaName);
		}

		REnumGeofences IAutoGRAPHSvcJSON.EnumGeoFences(string schemaName)
		{
			log.Info(LOG_ENUM_GEOFENCES, PeerInfo, schemaName);
			return enumGeofences(schemaName);
		}

		Dictionary<string, TachoCardItems> IAutoGRAPHSvcJSON.GetCardRecords(string SD, string ED, string cardIDs)
		{
			DateTime date1 = TextUtilities.ToDateTime(SD);
			DateTime date2 = TextUtilities.ToDateTime(ED);
			string[] cards = TextUtilities.SplitList(cardIDs, ',');
			
			log.Info(LOG_GET_CARD_RECORDS, new object[] { PeerInfo, "", date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), cardIDs });

			// Distinct prevents ToDictionary from throwing on a repeated card ID: "a,b,a" yields
			// two keys, a and b, each with its own records.
			return cards.Distinct().ToDictionary(x => x, y => getCardRecords(date1, date2, y));
		}

		TachoCardItem[] IAutoGRAPHSvcJSON.GetCardStatistic(string cardIDs)
		{
			log.Info(LOG_GET_CARD_STATISTIC, PeerInfo, "", cardIDs);

			return getCardStatistic(TextUtilities.SplitList(cardIDs, ','));
		}

		TachoCardItem[] IAutoGRAPHSvcJSON.GetCardStatisticAll()
		{
			log.Info(LOG_GET_CARD_STATISTIC, PeerInfo, "");

			// Null means no card filter, as opposed to the explicit list passed by
			// GetCardStatistic.
			return getCardStatistic(null);
		}

		REnumDevices IAutoGRAPHSvcJSON.EnumDevices(string schemaName)
		{
			log.Info(LOG_ENUM_DEVICES, PeerInfo, schemaName);
			return enumDevices(schemaName);
		}

		Dictionary<Guid, RParameters> IAutoGRAPHSvcJSON.EnumParameters(string schemaName, string deviceIDs)
		{
			Guid[] uid = TextUtilities.ParseGuids(deviceIDs);
			
			log.Info(LOG_ENUM_PARAMETERS, PeerInfo, schemaName, TextUtilities.JoinGuids(uid, null));
			return enumParameters(schemaName, uid);
		}

		RSchema[] IAutoGRAPHSvcJSON.EnumSchemas()
		{
			log.Info(LOG_ENUM_SCHEMAS, PeerInfo, "");
			return enumSchemas();
		}



		Dictionary<Guid, RGeoFence> IAutoGRAPHSvcJSON.GetGeofences(string schemaName, string IDs)
		{
			Guid[] uids = TextUtilities.ParseGuids(IDs);
			log.Info(LOG_GET_GEOFENCES, PeerInfo, schemaName, TextUtilities.JoinGuids(uids, null));
			return getGeofences(schemaName, uids);
		}

		RDeviceInfo IAutoGRAPHSvcJSON.GetDevicesInfo(string schemaName)
		{
			log.Info(LOG_GET_DEVICES_INFO, PeerInfo, schemaName);
			return getDevicesInfo(schemaName);
		}

		Dictionary<Guid, ROnlineInfo> IAutoGRAPHSvcJSON.GetOnlineInfo(string schemaName, string deviceIDs)
		{
			Guid[] uids = TextUtilities.ParseGuids(deviceIDs);

			log.Info(LOG_GET_ONLINE_INFO, PeerInfo, schemaName, TextUtilities.JoinGuids(uids, null));
			return getOnlineInfo(schemaName, uids);
		}

		Dictionary<Guid, ROnlineInfo> IAutoGRAPHSvcJSON.GetOnlineInfoAll(string schemaName)
		{
			log.Info(LOG_GET_ONLINE_INFO, PeerInfo, schemaName);
			// Null GUIDs ask the base method for every device in the schema.
			return getOnlineInfo(schemaName, null);
		}

		Dictionary<Guid, RProperties> IAutoGRAPHSvcJSON.GetProperties(string schemaName, string deviceIDs)
		{
			Guid[] uids = TextUtilities.ParseGuids(deviceIDs);
			log.Info(LOG_GET_PROPERTIES, PeerInfo, schemaName, TextUtilities.JoinGuids(uids, null));
			return getProperties(schemaName, uids);
		}

		Dictionary<Guid, object> IAutoGRAPHSvcJSON.GetProperty(string schemaName, string deviceIDs, string propertyName)
		{
			Guid[] uids = TextUtilities.ParseGuids(deviceIDs);

			log.Info(LOG_GET_PROPERTY, PeerInfo, schemaName, propertyName, TextUtilities.JoinGuids(uids, null));
			return getProperty(schemaName, uids, propertyName);
		}

		string IAutoGRAPHSvcJSON.Login(string UserName, string Password)
		{
			string logHeader = String.Format(LOG_LOGIN, Name, RemoteEndpoint.Address, RemoteEndpoint.Port, UserName);
			log.Info(LOG_LOGIN, logHeader, "");

			// With authentication off, no token is issued and an empty string is returned.
			if (!authEnabled)
				return "";

			// The password is hashed and byte-swapped before validation, so the validator compares
			// against stored hashes in that form.
			ServerUser myUser = UserValidator.Validate(UserName, StringHelpers.hashSwapBytes(StringHelpers.hashPass(Password)));
			

			if (myUser == null || !myUser.PassValid)
			{
				var rmp = new HttpResponseMessageProperty();
				rmp.StatusCode = HttpStatusCode.Forbidden;
				rmp.StatusDescription = "Bad login/password pair";
				
				// The empty return value alone cannot be told apart from the auth-disabled case,
				// so the 403 status is what signals the failure to the client.
				OperationContext.Current.OutgoingMessageProperties.Add(HttpResponseMessageProperty.Name, rmp);
				log.Error(LOG_LOGIN, logHeader, UserName, "Bad login/password pair");

				return "";
			}

			// The tick count makes every token differ even for the same user and password.
			return tokenDecoder.Issue(UserName + '\t' + Password + '\t' + DateTime.Now.Ticks);
		}

		/// <summary>
		/// The report calls run through the SOAP contract's code, as the caller of this request, so
		/// both contracts share one table of executed batches.
		/// </summary>
		private IAutoGRAPHSvc Reports
		{
			// Each access constructs a new instance, so consecutive report calls do not share one
			// object.
			get { return new AutoGRAPHSvc(); }
		}

		Dictionary<string, byte[]> IAutoGRAPHSvcJSON.GetReports
			(string schemaName, string reportNames, string deviceIDs, string SD, string ED, string splitToTrips, string format, string compress, string combine)
		{
			// bool.Parse throws on anything other than "true" or "false" (case-insensitive), so
			// each flag argument must be sent as text.
			return Reports.GetReports(schemaName, TextUtilities.SplitList(reportNames, ','), TextUtilities.ParseGuids(deviceIDs), TextUtilities.ToDateTime(SD),
				TextUtilities.ToDateTime(ED), bool.Parse(splitToTrips), TextUtilities.ToReportFormat(format), bool.Parse(compress), bool.Parse(combine));
		}

		Guid IAutoGRAPHSvcJSON.ExecuteReports
			(string schemaName, string reportNames, string deviceIDs, string SD, string ED, string splitToTrips, string format, string compress, string combine)
		{
			return Reports.ExecuteReports(schemaName, TextUtilities.SplitList(reportNames, ','), TextUtilities.ParseGuids(deviceIDs), TextUtilities.ToDateTime(SD),
				TextUtilities.ToDateTime(ED), bool.Parse(splitToTrips), TextUtilities.ToReportFormat(format), bool.Parse(compress), bool.Parse(combine));
		}

		ReportStatus IAutoGRAPHSvcJSON.GetReportsStatus(string statusToken)
		{
			// The token is the GUID returned by ExecuteReports; a malformed token makes Guid.Parse
			// throw before the report service is called.
			return Reports.GetReportsStatus(Guid.Parse(statusToken));
		}

		Dictionary<string, byte[]> IAutoGRAPHSvcJSON.GetReportsResult(string statusToken)
		{
			return Reports.GetReportsResult(Guid.Parse(statusToken));
		}

		void IAutoGRAPHSvcJSON.CancelReports(string statusToken)
		{
			Reports.CancelReports(Guid.Parse(statusToken));
		}

		RRouteSegment[] IAutoGRAPHSvcJSON.GetRoute(string router, string waypoints)
		{
			RPoint[] points = TextUtilities.ParsePoints(waypoints);

			log.Info(LOG_GET_ROUTE, new object[] { PeerInfo, "", router, TextUtilities.JoinPoints(points) });
			// The router number is cast to RouterType unchecked, so a value outside the enum
			// passes through as a number.
			return getRoute((RouterType)int.Parse(router), points);
		}

		Dictionary<Guid, RTripStage> IAutoGRAPHSvcJSON.GetStage(string schemaName, string deviceIDs, string SD, string ED, string stageName)
		{
			Guid[] uids = TextUtilities.ParseGuids(deviceIDs);
			DateTime date1 = TextUtilities.ToDateTime(SD);
			DateTime date2 = TextUtilities.ToDateTime(ED);
			log.Info(LOG_GET_STAGE, new object[] { PeerInfo, schemaName, date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), stageName, TextUtilities.JoinGuids(uids, null) });
			// Trips for the period are fetched first, and the named stage is then taken from those
			// trips.
			return getStage(schemaName, getTrips(schemaName, uids, date1, date2), stageName);
		}

		Dictionary<Guid, RTrackInfo[]> IAutoGRAPHSvcJSON.GetTrack(string schemaName, string deviceIDs, string SD, string ED)
		{
			Guid[] uids = TextUtilities.ParseGuids(deviceIDs);
			DateTime date1 = TextUtilities.ToDateTime(SD);
			DateTime date2 = TextUtilities.ToDateTime(ED);
			log.Info(LOG_GET_TRACK, new object[] { PeerInfo, schemaName, date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), TextUtilities.JoinGuids(uids, null) });
			return getTrack(schemaName, uids, date1, date2);
		}

		Dictionary<Guid, RTripItemContainer> IAutoGRAPHSvcJSON.GetTripItems(string schemaName, string deviceIDs, string SD, string ED)
		{
			Guid[] uids = TextUtilities.ParseGuids(deviceIDs);
			DateTime date1 = TextUtilities.ToDateTime(SD);
			DateTime date2 = TextUtilities.ToDateTime(ED);

			log.Info(LOG_GET_TRIP_ITEMS, new object[] { PeerInfo, schemaName, date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), TextUtilities.JoinGuids(uids, null) });

			return getTripItems(schemaName, uids, date1, date2);
		}

		Dictionary<Guid, RTrips> IAutoGRAPHSvcJSON.GetTrips(string schemaName, string deviceIDs, string SD, string ED)
		{
			Guid[] uids = TextUtilities.ParseGuids(deviceIDs);
			DateTime date1 = TextUtilities.ToDateTime(SD);
			DateTime date2 = TextUtilities.ToDateTime(ED);
			log.Info(LOG_GET_TRIPS, new object[] { PeerInfo, schemaName, date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), TextUtilities.JoinGuids(uids, null) });

			return getTrips(schemaName, uids, date1, date2);
		}

		String[] IAutoGRAPHSvcJSON.EnumReports()
		{
			log.Info(LOG_ENUM_REPORTS, PeerInfo);
			return enumReports();
		}

		Guid[] IAutoGRAPHSvcJSON.WaitData(string schemaName, string deviceIDs, string timeout, string waitAfterFirstChange)
		{
			Guid[] uids = TextUtilities.ParseGuids(deviceIDs);

			// Both values are milliseconds, e.g. "30000" gives a 30 second wait; a non-integer
			// string makes int.Parse throw.
			TimeSpan liveTo = TimeSpan.FromMilliseconds(int.Parse(timeout)), waitFor = TimeSpan.FromMilliseconds(int.Parse(waitAfterFirstChange));
			log.Info(LOG_WAIT_DATA, new object[] { PeerInfo, schemaName, (int)liveTo.TotalMilliseconds, (int)waitFor.TotalMilliseconds, TextUtilities.JoinGuids(uids, null) });
			return waitData(schemaName, uids, liveTo, waitFor);
		}
	}
}
