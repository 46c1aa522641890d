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
			log.Info(LOG_SCHEMA_DOWNLOAD, PeerInfo, 1);

			string cus = authEnabled ? currentUser.FilesPath : commonDir;

			var oc = OperationContext.Current;
			var rmp = oc.IncomingMessageProperties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
			if (rmp == null)
				return null;
			if (String.IsNullOrEmpty(rmp.Headers[HttpRequestHeader.Accept]))
				return null;
			var tt = rmp.Headers[HttpRequestHeader.Accept].Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);

			var asked = tt.Select(Guid.Parse).GroupBy(x => x).Select(x => x.First());
			log.Info(LOG_SCHEMA_DOWNLOAD, PeerInfo, 2, asked.Any() ? asked.Select(x => x.ToString()).Aggregate((x, y) => $"{x}, {y}") : "All");

			ZipFile zip = new ZipFile(Encoding.GetEncoding(1251));

			var schemas = GetSchemas(cus).Where(x => asked.Any() == false || asked.Contains(x.UID));
			foreach (var schema in schemas)
			{
				log.Info(LOG_SCHEMA_DOWNLOAD, PeerInfo, 3, schema);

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
					string path = cus + Path.DirectorySeparatorChar + name;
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
			string cus = authEnabled ? currentUser.FilesPath : commonDir;
			try
			{
				ServerSchemaEnumResult result = new ServerSchemaEnumResult();
				result.Schemas = GetSchemas(cus).ToArray();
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

		private ServerSchemaItem[] GetSchemas(string cus)
		{
			string[] fileNames = Directory.EnumerateFiles(Path.Combine(cus, "schemas"), "*.amr").ToArray();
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
			MemoryStream cms = new MemoryStream();
			byte[] readByte = new byte[0x20000];
			while (true)
			{
				int bytes = file.Read(readByte, 0, readByte.Length);
				if (bytes == 0)
				{
					break;
				}

				cms.Write(readByte, 0, bytes);
			}

			try
			{
				string cus = authEnabled ? currentUser.FilesPath : commonDir;
				cms.Position = 0;
				using (ZipFile zip = ZipFile.Read(cms, new ReadOptions { Encoding = Encoding.GetEncoding(1251) }))
				{

					var unzip = zip.ToList();

					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(cus, "cards", "yellow"));
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(cus, "cards", "red"));
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(cus, "cards", "white"));
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(cus, "cards", "control"));
					ExtractOfType(unzip, x => x.FileName.EndsWith(".bmp"), Path.Combine(cus, "cards", "driver"));

					try
					{
						ExtractOfType(unzip, x => x.FileName.EndsWith(".xml"), dataDir);
					}
					catch
					{
					}

					var de = ExtractOfType(unzip, x => x.FileName.EndsWith(".amr"), Path.Combine(cus, "schemas"));

					log.Info(LOG_SCHEMA_UPLOAD, PeerInfo, 2, Path.GetFileName(de));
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

		private string ExtractOfType (List<ZipEntry> unzip, Func<ZipEntry, bool> file, string path)
		{
			var fl = unzip.FirstOrDefault(file);
			if (fl == null)
				return "";
			string root = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string target = Path.GetFullPath(Path.Combine(root, fl.FileName));
			if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
				throw new IOException("Archive entry '" + fl.FileName + "' is outside the target folder");
			fl.Extract(path, ExtractExistingFileAction.OverwriteSilently);
			unzip.Remove(fl);
			return fl.FileName;
		}


		REnumDrivers IAutoGRAPHSvcJSON.EnumDrivers(string sn)
		{
			log.Info(LOG_ENUM_DRIVERS, PeerInfo, sn);
			return enumDrivers(sn);
		}

		REnumGeofences IAutoGRAPHSvcJSON.EnumGeoFences(string age)
		{
			log.Info(LOG_ENUM_GEOFENCES, PeerInfo, age);
			return enumGeofences(age);
		}

		Dictionary<string, TachoCardItems> IAutoGRAPHSvcJSON.GetCardRecords(string date1, string date2, string drivers)
		{
			DateTime iDate1 = TextUtilities.ToDateTime(date1);
			DateTime iDate2 = TextUtilities.ToDateTime(date2);
			string[] iDrivers = TextUtilities.SplitList(drivers, ',');
			
			log.Info(LOG_GET_CARD_RECORDS, new object[] { PeerInfo, "", iDate1.ToString(LOG_DATE_FORMAT), iDate2.ToString(LOG_DATE_FORMAT), drivers });

			return iDrivers.Distinct().ToDictionary(x => x, y => getCardRecords(iDate1, iDate2, y));
		}

		TachoCardItem[] IAutoGRAPHSvcJSON.GetCardStatistic(string drivers)
		{
			log.Info(LOG_GET_CARD_STATISTIC, PeerInfo, "", drivers);

			return getCardStatistic(TextUtilities.SplitList(drivers, ','));
		}

		TachoCardItem[] IAutoGRAPHSvcJSON.GetCardStatisticAll()
		{
			log.Info(LOG_GET_CARD_STATISTIC, PeerInfo, "");

			return getCardStatistic(null);
		}

		REnumDevices IAutoGRAPHSvcJSON.EnumDevices(string age)
		{
			log.Info(LOG_ENUM_DEVICES, PeerInfo, age);
			return enumDevices(age);
		}

		Dictionary<Guid, RParameters> IAutoGRAPHSvcJSON.EnumParameters(string age, string sns)
		{
			Guid[] uid = TextUtilities.ParseGuids(sns);
			
			log.Info(LOG_ENUM_PARAMETERS, PeerInfo, age, TextUtilities.JoinGuids(uid, null));
			return enumParameters(age, uid);
		}

		RSchema[] IAutoGRAPHSvcJSON.EnumSchemas()
		{
			log.Info(LOG_ENUM_SCHEMAS, PeerInfo, "");
			return enumSchemas();
		}



		Dictionary<Guid, RGeoFence> IAutoGRAPHSvcJSON.GetGeofences(string age, string sn)
		{
			Guid[] uids = TextUtilities.ParseGuids(sn);
			log.Info(LOG_GET_GEOFENCES, PeerInfo, age, TextUtilities.JoinGuids(uids, null));
			return getGeofences(age, uids);
		}

		RDeviceInfo IAutoGRAPHSvcJSON.GetDevicesInfo(string age)
		{
			log.Info(LOG_GET_DEVICES_INFO, PeerInfo, age);
			return getDevicesInfo(age);
		}

		Dictionary<Guid, ROnlineInfo> IAutoGRAPHSvcJSON.GetOnlineInfo(string age, string sns)
		{
			Guid[] uids = TextUtilities.ParseGuids(sns);

			log.Info(LOG_GET_ONLINE_INFO, PeerInfo, age, TextUtilities.JoinGuids(uids, null));
			Dictionary<Guid, ROnlineInfo> result = getOnlineInfo(age, uids);
			return result;
		}

		Dictionary<Guid, ROnlineInfo> IAutoGRAPHSvcJSON.GetOnlineInfoAll(string age)
		{
			log.Info(LOG_GET_ONLINE_INFO, PeerInfo, age);
			return getOnlineInfo(age, null);
		}

		Dictionary<Guid, RProperties> IAutoGRAPHSvcJSON.GetProperties(string age, string sns)
		{
			Guid[] uids = TextUtilities.ParseGuids(sns);
			log.Info(LOG_GET_PROPERTIES, PeerInfo, age, TextUtilities.JoinGuids(uids, null));
			return getProperties(age, uids);
		}

		Dictionary<Guid, object> IAutoGRAPHSvcJSON.GetProperty(string age, string uid, string fs)
		{
			Guid[] uids = TextUtilities.ParseGuids(uid);

			log.Info(LOG_GET_PROPERTY, PeerInfo, age, fs, TextUtilities.JoinGuids(uids, null));
			return getProperty(age, uids, fs);
		}

		string IAutoGRAPHSvcJSON.Login(string u, string p1)
		{
			string logHeader = String.Format(LOG_LOGIN, Name, RemoteEndpoint.Address, RemoteEndpoint.Port, u);
			string debugID = logHeader;
			log.Info(LOG_LOGIN, debugID, "");

			if (!authEnabled)
				return "";

			ServerUser myUser = UserValidator.Validate(u, StringHelpers.hashSwapBytes(StringHelpers.hashPass(p1)));
			

			if (myUser == null || !myUser.PassValid)
			{
				var rmp = new HttpResponseMessageProperty();
				rmp.StatusCode = HttpStatusCode.Forbidden;
				rmp.StatusDescription = "Bad login/password pair";
				
				OperationContext.Current.OutgoingMessageProperties.Add(HttpResponseMessageProperty.Name, rmp);
				log.Error(LOG_LOGIN, debugID, u, "Bad login/password pair");

				return "";
			}

			return tokenDecoder.Issue(u + '\t' + p1 + '\t' + DateTime.Now.Ticks);
		}

		/// <summary>
		/// The report calls run through the SOAP contract's code, as the caller of this request, so
		/// both contracts share one table of executed batches.
		/// </summary>
		private IAutoGRAPHSvc Reports
		{
			get { return new AutoGRAPHSvc(); }
		}

		Dictionary<string, byte[]> IAutoGRAPHSvcJSON.GetReports
			(string age, string rage, string html, string file, string imgs, string ou, string uid, string chla, string dates)
		{
			return Reports.GetReports(age, TextUtilities.SplitList(rage, ','), TextUtilities.ParseGuids(html), TextUtilities.ToDateTime(file),
				TextUtilities.ToDateTime(imgs), bool.Parse(ou), TextUtilities.ToReportFormat(uid), bool.Parse(chla), bool.Parse(dates));
		}

		Guid IAutoGRAPHSvcJSON.ExecuteReports
			(string age, string rage, string html, string file, string imgs, string ou, string uid, string chla, string dates)
		{
			return Reports.ExecuteReports(age, TextUtilities.SplitList(rage, ','), TextUtilities.ParseGuids(html), TextUtilities.ToDateTime(file),
				TextUtilities.ToDateTime(imgs), bool.Parse(ou), TextUtilities.ToReportFormat(uid), bool.Parse(chla), bool.Parse(dates));
		}

		ReportStatus IAutoGRAPHSvcJSON.GetReportsStatus(string guid)
		{
			return Reports.GetReportsStatus(Guid.Parse(guid));
		}

		Dictionary<string, byte[]> IAutoGRAPHSvcJSON.GetReportsResult(string guid)
		{
			return Reports.GetReportsResult(Guid.Parse(guid));
		}

		void IAutoGRAPHSvcJSON.CancelReports(string guid)
		{
			Reports.CancelReports(Guid.Parse(guid));
		}

		RRouteSegment[] IAutoGRAPHSvcJSON.GetRoute(string rt, string ncs)
		{
			RPoint[] points = TextUtilities.ParsePoints(ncs);

			log.Info(LOG_GET_ROUTE, new object[] { PeerInfo, "", rt, TextUtilities.JoinPoints(points) });
			return getRoute((RouterType)int.Parse(rt), points);
		}

		Dictionary<Guid, RTripStage> IAutoGRAPHSvcJSON.GetStage(string age, string sn, string d1, string d2, string url)
		{
			Guid[] uids = TextUtilities.ParseGuids(sn);
			DateTime date1 = TextUtilities.ToDateTime(d1);
			DateTime date2 = TextUtilities.ToDateTime(d2);
			log.Info(LOG_GET_STAGE, new object[] { PeerInfo, age, date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), url, TextUtilities.JoinGuids(uids, null) });
			Dictionary<Guid, RTripStage> result = getStage(age, getTrips(age, uids, date1, date2), url);
			return result;
		}

		Dictionary<Guid, RTrackInfo[]> IAutoGRAPHSvcJSON.GetTrack(string age, string sn, string d1, string d2)
		{
			Guid[] uids = TextUtilities.ParseGuids(sn);
			DateTime date1 = TextUtilities.ToDateTime(d1);
			DateTime date2 = TextUtilities.ToDateTime(d2);
			log.Info(LOG_GET_TRACK, new object[] { PeerInfo, age, date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), TextUtilities.JoinGuids(uids, null) });
			Dictionary<Guid, RTrackInfo[]> result = getTrack(age, uids, date1, date2);
			return result;
		}

		Dictionary<Guid, RTripItemContainer> IAutoGRAPHSvcJSON.GetTripItems(string age, string sn, string d1, string d2)
		{
			Guid[] uids = TextUtilities.ParseGuids(sn);
			DateTime date1 = TextUtilities.ToDateTime(d1);
			DateTime date2 = TextUtilities.ToDateTime(d2);

			log.Info(LOG_GET_TRIP_ITEMS, new object[] { PeerInfo, age, date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), TextUtilities.JoinGuids(uids, null) });

			return getTripItems(age, uids, date1, date2);
		}

		Dictionary<Guid, RTrips> IAutoGRAPHSvcJSON.GetTrips(string age, string sn, string d1, string d2)
		{
			Guid[] uids = TextUtilities.ParseGuids(sn);
			DateTime date1 = TextUtilities.ToDateTime(d1);
			DateTime date2 = TextUtilities.ToDateTime(d2);
			log.Info(LOG_GET_TRIPS, new object[] { PeerInfo, age, date1.ToString(LOG_DATE_FORMAT), date2.ToString(LOG_DATE_FORMAT), TextUtilities.JoinGuids(uids, null) });

			return getTrips(age, uids, date1, date2);
		}

		String[] IAutoGRAPHSvcJSON.EnumReports()
		{
			log.Info(LOG_ENUM_REPORTS, PeerInfo);
			return enumReports();
		}

		Guid[] IAutoGRAPHSvcJSON.WaitData(string age, string sn, string t, string t1)
		{
			Guid[] uids = TextUtilities.ParseGuids(sn);

			TimeSpan liveTo = TimeSpan.FromMilliseconds(int.Parse(t)), waitFor = TimeSpan.FromMilliseconds(int.Parse(t1));
			log.Info(LOG_WAIT_DATA, new object[] { PeerInfo, age, (int)liveTo.TotalMilliseconds, (int)waitFor.TotalMilliseconds, TextUtilities.JoinGuids(uids, null) });
			return waitData(age, uids, liveTo, waitFor);
		}
	}
}
