using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AGInterfaces;
using AutoGRAPHShell;
using AutoGRAPHShell.Classes;

namespace AutoGRAPHService {
  public partial class AutoGRAPHSvcBase {
    // The log formats take no more arguments than their shortest call gives.
    protected const string EXODATETIMEFORMAT = "yyyyMMdd-HHmmss";
    protected const string LOG_DATE_FORMAT = DTFMT;
    protected const string LOG_LOGIN = "{0}\t{1}\tLogin";
    protected const string LOG_LOGIN_ERROR = "{0}\t{1}\tLogin error: {2}";
    protected const string LOG_SCHEMA_DOWNLOAD = "{0}\tSchemaDownload\t{1}";
    protected const string LOG_SCHEMA_ENUM = "{0}\tSchemaEnum";
    protected const string LOG_SCHEMA_UPLOAD = "{0}\tSchemaUpload\t{1}";
    protected const string LOG_GET_CARD_RECORDS = "{0}\t{1}\tGetCardRecords\tSD={2}\tED={3}\tIDs={4}";
    protected const string LOG_GET_CARD_STATISTIC = "{0}\t{1}\tGetCardStatistic";
    protected const string LOG_GET_TRIPS = "{0}\t{1}\tGetTrips\tSD={2}\tED={3}\tIDs={4}";
    protected const string LOG_GET_TRIP_ITEMS = "{0}\t{1}\tGetTripItems\tSD={2}\tED={3}\tIDs={4}";
    protected const string LOG_ENUM_REPORTS = "{0}\tEnumReports";

    /// <summary>
    /// Renders a report of the devices' trips over the period. The template gets the parameters
    /// Title, From, To and Format, and the data source Devices: a row a device with its ID, Name,
    /// Trips and the totals Distance, Duration and MaxSpeed.
    /// </summary>
    protected byte[] makeReport( GlobalSettings settings, string title, DateTime from, DateTime to, Guid[] deviceIds,
      FastReport.Report report, bool useCache, ReportFormat format ) {
      var span = new ReportTimeSpan( from, to );
      var rows = deviceIds.Select( id => {
        var trips = getDeviceTrips( settings, span, id, ElementsInfo.DeviceName( id ) );
        var row = new Dictionary<string, object>( trips.Total ) { { "ID", id }, { "Name", trips.Name }, { "Trips", trips.Trips.Length } };
        return (IDictionary<string, object>)row;
      } ).ToArray();
      report.SetParameterValue( "Title", Path.GetFileNameWithoutExtension( title ) );
      report.SetParameterValue( "From", from.ToString( DTFMT ) );
      report.SetParameterValue( "To", to.ToString( DTFMT ) );
      report.SetParameterValue( "Format", format );
      report.RegisterData( rows, "Devices" );
      report.Prepare();
      using( var ms = new MemoryStream() ) {
        report.Export( ms );
        return ms.ToArray();
      }
    }
  }

  public partial class AutoGRAPHSvc {
    private sealed partial class ReportRunner {
      public void GetReportsThreadStart() {
        owner.executeReport( worker );
      }
    }
  }
}
