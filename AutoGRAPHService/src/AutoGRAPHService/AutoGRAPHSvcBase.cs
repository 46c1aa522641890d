/*
 * Resolves a schema name to a loaded GlobalSettings and turns what its shell providers return into
 * the service's response objects: device, driver and geofence trees, online values, properties,
 * trips, stages, tracks, routes, tachograph card data and rendered reports. Most operations first
 * go through the string indexer. It chooses the per-user or common directory and storage, loads
 * the schema into the static SettingsCache once, and reloads it when its source files are newer.
 * The caller is resolved from HTTP headers by currentUser and kept per instance in `user`. The
 * static directories, authEnabled and UserValidator must be set before any call. waitData and
 * fw_Changed share per-wait state through dicFSW, keyed by watcher.
 */
using System;
using System.IO;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Threading.Tasks;
using System.Threading;
using AGInterfaces;
using AGInterfaces.Extenders;
using AutoGRAPHShell;
using AutoGRAPHShell.Classes;
using AutoGRAPHShell.Modules.StagesViewer;
using AppLicensing;
using DataServer;
using KML;
using Tachograph;
using BrariNo.GeoRouting;
using NLog;

namespace AutoGRAPHService {
  [ServiceBehavior( IncludeExceptionDetailInFaults = true )]
  public partial class AutoGRAPHSvcBase {
    /// <summary>
    /// The log templates start with two tab-separated fields, followed by operation-specific
    /// values. The enumSchemas warning fills these first two fields with PeerInfo and an empty
    /// string.
    /// </summary>
    protected string LOG_ENUM_GEOFENCES = "{0}\t{1}\tEnumGeofences";
    /// <summary>
    /// This is the first field of every PeerInfo string, so it prefixes each log line built from
    /// PeerInfo.
    /// </summary>
    protected string Name = "WCF AutoGRAPHNETService";
    protected const string LOG_ENUM_DRIVERS = "{0}\t{1}\tEnumDrivers";
    private const string MSG_INVALID_DDD = "Invalid DDD file: {0}, file: {1}";
    /// <summary>
    /// Limits getTrack and the first getTrips overload to two devices processed at a time. The
    /// geofence overload of getTrips sets its own degree of two through PLINQ.
    /// </summary>
    protected readonly ParallelOptions POPTIONS = new ParallelOptions() { MaxDegreeOfParallelism = 2 };
    protected readonly DateTime baseDate = new DateTime( 2000, 1, 1 );
    protected const string DTFMT = "dd.MM.yyyy HH:mm:ss";
    /// <summary>
    /// createStorage joins this prefix with "_" inside the user directory, so that storage's files
    /// are named RU_ followed by the rest of the name.
    /// </summary>
    private const string PATH_PREFIX = "RU";
    /// <summary>
    /// Name of the HTTP request header that carries the encrypted login token which currentUser
    /// decodes.
    /// </summary>
    private const string HEADER_NAME = "AG-TOKEN";
    protected const string MSG_USER_NOT_FOUND = "User not found or password mismatch";
    protected const string MSG_USER_CANT = "User dont't have upload rights";
    protected const string MSG_AUTH_NOT_SUPPORTED = "Service authentication disabled, you don't need to call Login method";
    private const string MSG_COMMONDIR_NOT_EXISTS = "GlobalSettings.commonDir not exists: ";
    private const string MSG_COMMONDIR_NULL = "GlobalSettings.commonDir is NULL";
    private const string MSG_SHELLFOLDER_NULL = "GlobalSettings.shellFolder is NULL";
    private const string MSG_DATADIR_NULL = "GlobalSettings.dataDir is NULL";
    private const string MSG_LOAD_TIMEOUT = "Schema loading wait timeout error";
    private const string MSG_AUTH_REQUIRED = "Authentication required";
    private const string MSG_SCHEMA_NOT_LOADED = "Can't find or load schema: ";
    private const string LOG_ENUM_SCHEMAS_NO_DIR = "{0}\t{1}\tEnumSchemas: directory not exists: {2}";
    /// <summary>
    /// Decrypts the AG-TOKEN header value in loginDecode.
    /// </summary>
    internal readonly TokenIssuer tokenDecoder = new TokenIssuer();
    /// <summary>
    /// Links each watcher that waitData creates to its wait state, so the single fw_Changed handler
    /// can tell which wait a file event belongs to. waitData adds the entry before it enables
    /// events and removes it in its finally block.
    /// </summary>
    private readonly ConcurrentDictionary<FileSystemWatcher, FileWatchState> dicFSW = new ConcurrentDictionary<FileSystemWatcher, FileWatchState>();
    protected const string DDD_FILE_MASK = "*.ddd";

    /// <summary>
    /// Shared by every service instance. Keys are lower-cased schema names. When a user is
    /// resolved, the key is prefixed with the user's full login and "_", so the same schema name
    /// for two users gives two separate entries.
    /// </summary>
    internal static readonly ConcurrentDictionary<string, GlobalSettings> SettingsCache = new ConcurrentDictionary<string, GlobalSettings>();
    /// <summary>
    /// The indexer uses commonDir only when there is no current user. dddDir holds the tachograph
    /// .ddd files. dataDir is watched by waitData and handed to the database module. shellFolder
    /// supplies the dictionary file.
    /// </summary>
    public static string commonDir = null;
    public static string dddDir = null;
    public static string dataDir = null;
    public static string shellFolder = null;
    internal static int[] ModuleIds = null;
    /// <summary>
    /// Acts as a whitelist in filterProps: a property whose declared type is not listed here is
    /// dropped from the result.
    /// </summary>
    internal static readonly PropType[] PropTypeTable = new PropType[]
    {
      PropType.STRING,
      PropType.INT,
      PropType.SINGLE,
      PropType.DOUBLE,
      PropType.DATETIME,
      PropType.BIGSTRING,
      PropType.UNKNOWN,
      PropType.HIDDENSTRING,
      PropType.EXTERNALLINK,
      PropType.IMAGE,
      PropType.FILE
    };
    internal static IUserValidator UserValidator = null;
    /// <summary>
    /// While this is false, currentUser returns null. Every call then uses commonDir and the shared
    /// AppStorage, and enumDevices marks every device as allowed.
    /// </summary>
    internal static bool authEnabled = false;
    /// <summary>
    /// executeReport looks up the output extension here. A format that is not listed throws before
    /// the report file is opened, and the finally block there still sets doneSignal.
    /// </summary>
    private static readonly Dictionary<ReportFormat, string> formatToExtension = 
      new Dictionary<ReportFormat, string>()
      {
        { ReportFormat.PDF, ".pdf" },
        { ReportFormat.RTF, ".rtf" },
        { ReportFormat.Excel2007, ".xlsx" },
        { ReportFormat.Word2007, ".docx" },
        { ReportFormat.XPS, ".xps" },
        { ReportFormat.ODS, ".ods" },
        { ReportFormat.ODT, ".odt" }
      };

    protected const string LOG_ENUM_DEVICES = "{0}\t{1}\tEnumDevices";
    protected const string LOG_ENUM_PARAMETERS = "{0}\t{1}\tEnumParameters\tIDs={2}";
    protected const string LOG_ENUM_SCHEMAS = "{0}\t{1}\tEnumSchemas";
    protected const string LOG_GET_GEOFENCES = "{0}\t{1}\tGetGeofences\tIDs={2}";
    protected const string LOG_GET_DEVICES_INFO = "{0}\t{1}\tGetDevicesInfo";
    protected const string LOG_GET_ONLINE_ALL = "{0}\t{1}\tGetOnlineInfoAll";
    protected const string LOG_GET_ONLINE_INFO = "{0}\t{1}\tGetOnlineInfo\tIDs={2}";
    protected const string LOG_GET_PROPERTIES = "{0}\t{1}\tGetProperties\tIDs={2}";
    protected const string LOG_GET_PROPERTY = "{0}\t{1}\tGetProperty\tPropName={2}\tIDs={3}";
    protected const string LOG_GET_ROUTE = "{0}\t{1}\tGetRoute\tRouter={2}\tPoints={3}";
    protected const string LOG_GET_STAGE = "{0}\t{1}\tGetStage\tSD={2}\tED={3}\tStage={4}\tIDs={5}";
    protected const string LOG_GET_TRACK = "{0}\t{1}\tGetTrack\tSD={2}\tED={3}\tIDs={4}";
    protected const string LOG_WAIT_DATA = "{0}\t{1}\tWaitData\tTimeout={2}\twaitAfterFirstChange={3}\tIDs={4}";
    #region service methods implementations
    /// <summary>
    /// Reads the whole driver tree from the root (Guid.Empty) as a flat node list. It splits the
    /// nodes into NODE groups and ELEMENT items. The hierarchy is kept only through ParentID, which
    /// is null for top-level nodes.
    /// </summary>
    protected REnumDrivers enumDrivers( string schemaName ) {
      var settings = this[schemaName];
      if( settings == null )
        throw new InvalidOperationException( "Schema not found: " + schemaName );
      var ih = settings.getModule<IDeviceDataHandler>( true );
      // The returned nodes are filtered twice, once per node type. Parent links are kept as GUIDs
      // rather than as nesting.
      var drivers = settings.currentDeviceSelector.ShellProvider.GetElementNodes( ElementType.Driver, Guid.Empty );
      var result = new REnumDrivers() {
        Groups = drivers.Where( g => g.Type == GroupNodeType.NODE ).Select( g => new RGroupItem() {
          ID = g.GUID, Name = g.Name, ParentID = g.Parent == null ? null : ( Guid? )g.Parent.GUID
        } ).ToArray(),
        Items = drivers.Where( d => d.Type == GroupNodeType.ELEMENT ).Select( d => new RDriverItem() {
          ID = d.GUID, Name = d.Name, ParentID = d.Parent == null ? null : ( Guid? )d.Parent.GUID
        } ).ToArray()
      };
      return result;
    }
    /// <summary>
    /// Same shape as enumDrivers, but for the geofence tree: groups and items stay flat and are
    /// linked through ParentID.
    /// </summary>
    protected REnumGeofences enumGeofences( string schemaName ) {
      var settings = this[schemaName];
      var geofences = settings.currentDeviceSelector.ShellProvider.GetElementNodes( ElementType.Geofence, Guid.Empty );
      var result = new REnumGeofences() {
        Groups = geofences.Where( g => g.Type == GroupNodeType.NODE ).Select( g => new RGroupItem() {
          ID = g.GUID, Name = g.Name, ParentID = g.Parent == null ? null : ( Guid? )g.Parent.GUID
        } ).ToArray(),
        Items = geofences.Where( g => g.Type == GroupNodeType.ELEMENT ).Select( g => new RGeofenceItem() {
          ID = g.GUID, Name = g.Name, ParentID = g.Parent == null ? null : ( Guid? )g.Parent.GUID
        } ).ToArray()
      };
      return result;
    }
    /// <summary>
    /// Merges every .ddd file whose name contains the card number. Vehicle uses, events, places and
    /// activity changes are kept only if their time falls in [SD, ED], inclusive at both ends.
    /// Duplicates from overlapping downloads are removed, and the result becomes time-ordered
    /// activities and events, each tagged with the vehicle used at that moment.
    /// </summary>
    protected TachoCardItems getCardRecords( DateTime SD, DateTime ED, string card ) {
      // When the tachograph directory is missing, the result holds empty arrays rather than nulls.
      if( !Directory.Exists( dddDir ) ) {
        var x = new TachoCardItems();
        x.Activities = new TachoActivityItem[ 0 ];
        x.Events = new TachoEventItem[ 0 ];
        return x;
      }
      var VU = new List<TA_VehicleUsed>();
      var EVT = new List<TA_EventData>();
      var PL = new List<TA_Place>();
      var CAI = new List<TA_CardActivityChangeInfo>();
      // For card "AB12" the mark is "_ab12_". The file name is lower-cased before the test, so
      // "X_AB12_Y.ddd" matches while "XAB12Y.ddd" does not.
      var cardMark = string.Concat( "_", card, "_" ).ToLower();
      foreach( var k in Directory.EnumerateFiles( dddDir, DDD_FILE_MASK )
        .Where( filename => filename.ToLower().Contains( cardMark ) )
        .Select( a => new { DDD = new DDDFile( File.ReadAllBytes( a ), TimeZoneInfo.Utc, a ) } ) ) {
        // An invalid file is logged with its validation result and skipped, so one damaged
        // download does not fail the whole request.
        if( k.DDD.IsValid != DDDValidation.OK ) {
          log.Warn( MSG_INVALID_DDD, k.DDD.IsValid, k.DDD.FileName );
          continue;
        }
        if( k.DDD.CardVehicleUsed != null && k.DDD.CardVehicleUsed.Items != null )
          VU.AddRange( k.DDD.CardVehicleUsed.Items.Where( a => a.StartTime >= SD && a.StartTime <= ED ) );
        if( k.DDD.EventsData != null && k.DDD.EventsData.Items != null )
          EVT.AddRange( k.DDD.EventsData.Items.Where( a => a.SD >= SD && a.SD <= ED ) );
        if( k.DDD.Places != null && k.DDD.Places.Items != null )
          PL.AddRange( k.DDD.Places.Items.Where( a => a.DT >= SD && a.DT <= ED ) );
        if( k.DDD.CardDriverActivities != null && k.DDD.CardDriverActivities.Items != null )
          CAI.AddRange( k.DDD.CardDriverActivities.Items.Where( a => a.Items != null && a.Date != null ).SelectMany(
            a => a.Items.Where( b => ( b.DT >= SD && b.DT <= ED ) ) ) );
      }
      // The custom comparers drop records repeated across several downloads of the same card.
      // Sorting puts vehicles in start-time order before VehicleAt looks them up.
      var vehicles = VU.Distinct( new EC_VehicleUsed() ).OrderBy( a => a.StartTime ).ToArray();
      EVT = EVT.Distinct( new EC_EventData() ).OrderBy( a => a.SD ).ToList();
      PL = PL.Distinct( new EC_Place() ).OrderBy( a => a.DT ).ToList();
      CAI = CAI.Distinct( new EC_CardActivityChangeInfo() ).OrderBy( a => a.DT ).ToList();
      var ACTs = new List<TachoActivityItem>();
      TachoActivityItem act = null;
      // Each activity's Duration is filled in only when the next change arrives, as the gap
      // between the two starts. For example, changes at 08:00 and 08:45 give the first one 45
      // minutes. The last activity keeps the default Duration.
      foreach( var activity in CAI ) {
        // DT.Value is reached only for changes that passed the range filter. That filter's lifted
        // comparisons are false for a null DT, so null times never get here.
        if( act != null ) act.Duration = activity.DT.Value.Subtract( act.DT );
        act = new TachoActivityItem() { DT = activity.DT.Value, State = ( TR_ActivityType )activity.Type,
          IsCrew = activity.Driver == TA_CardActivityDriver.Crew };
        // When no vehicle record covers the moment, Vehicle and the odometer fields are left
        // unset.
        var veh = vehicles.VehicleAt( activity.DT.Value );
        if( veh != null ) {
          act.Vehicle = veh.Vehicle != null ? veh.Vehicle.Number : null;
          act.Odometer = veh.OdometerBegin; act.OdometerEnd = veh.OdometerEnd;
        }
        ACTs.Add( act );
      }
      var EVTs = new List<TachoEventItem>();
      foreach( var item in PL ) {
        // Places become events: the place's daily work period value is cast straight to the event
        // type, and its odometer is carried over.
        var atEvt = new TachoEventItem() { DT = item.DT.Value, Event = ( TR_EventType )item.DailyWorkPeriod, Odometer = item.Odometer };
        var veh = vehicles.VehicleAt( atEvt.DT );
        if( veh != null && veh.Vehicle != null ) atEvt.Vehicle = veh.Vehicle.Number;
        EVTs.Add( atEvt );
      }
      // Only events with a start time and a type ordered below VU_GeneralError are kept. Their
      // code is scaled by 100, so an event type of value 3 becomes event 300.
      foreach( var item in EVT.Where( a => a.SD != null && a.EventType < TA_EventFaultType.VU_GeneralError ) ) {
        var atEvt = new TachoEventItem() { DT = item.SD.Value, Event = ( TR_EventType )( ( int )item.EventType * 100 ) };
        var veh = vehicles.VehicleAt( atEvt.DT );
        if( veh != null && veh.Vehicle != null ) atEvt.Vehicle = veh.Vehicle.Number;
        EVTs.Add( atEvt );
      }
      // OrderBy is stable, so events with equal times keep their insertion order, with place
      // events before the other card events.
      var result = new TachoCardItems() { Activities = ACTs.OrderBy( a => a.DT ).ToArray(),
        Events = EVTs.OrderBy( a => a.DT ).ToArray() };
      return result;
    }
    /// <summary>
    /// Builds card entries from file names only, without opening the files. Each matching file
    /// gives one item, so a card downloaded several times is listed several times.
    /// </summary>
    protected TachoCardItem[] getCardStatistic( string[] cardIDs ) {
      if( !Directory.Exists( dddDir ) ) return new TachoCardItem[ 0 ];
      string[] _cardIDs = null;
      // A null or empty list means every .ddd file. Otherwise duplicate IDs are removed, and each
      // ID is wrapped in underscores and lower-cased, as in getCardRecords.
      if( cardIDs != null && cardIDs.Any() ) {
        _cardIDs = cardIDs.Distinct().Select( a => string.Concat( "_", a, "_" ).ToLower() ).ToArray();
      }
      IEnumerable<string> files = Directory.EnumerateFiles( dddDir, DDD_FILE_MASK );
      if( _cardIDs != null )
        files = files.Where( filename => _cardIDs.Any( cardid => filename.ToLower().Contains( cardid ) ) );
      var result = new List<TachoCardItem>();
      foreach( var item in files ) {
        // The name is parsed without its extension. Files whose name yields no card ID are
        // skipped.
        var parsed = DDDFile.ParseFileName( Path.GetFileNameWithoutExtension( item ) );
        if( !string.IsNullOrEmpty( parsed.CardID ) ) result.Add( new TachoCardItem() {
          ID = parsed.CardID, Created = parsed.DT, DriverName = parsed.DriverName
        } );
      }
      return result.ToArray();
    }
    #endregion

    /// <summary>
    /// A missing setting comes back as an empty string, which enumReports treats as "no reports".
    /// </summary>
    protected string DirectoryReports
    {
      get {
        var result = ConfigurationManager.AppSettings["DirectoryReports"];
        return result ?? "";
      }
    }
    protected Logger log
    {
      get { return GlobalSettings.logger; }
    }

    /// <summary>
    /// Resolves a schema to loaded settings. Exactly one caller loads a new entry, while concurrent
    /// callers for the same key wait up to 30 seconds. A LOADED entry is replaced when its schema,
    /// devices or KML file is newer than the time recorded at load. For example, a login "l1"
    /// asking for schema "Fleet" uses the cache key "l1_fleet" and files under l1's FilesPath.
    /// </summary>
    protected GlobalSettings this[string name]
    {
      get {
        // The name is joined into file paths below, so characters that are invalid in file names
        // are rejected here. A null name passes this check.
        if( name != null && name.IndexOfAny( Path.GetInvalidFileNameChars() ) >= 0 ) {
          throw new ArgumentException( "Invalid schema name: " + name );
        }
        // _name keeps the bare schema name for building file paths and error messages, while name
        // becomes the per-user cache key.
        var _name = name;
        var path = "";
        IStorage storage;
        // A resolved user gets files from their own FilesPath and a new local storage. Without a
        // user, the common directory and the shared AppStorage are used.
        if( currentUser != null ) {
          path = currentUser.FilesPath;
          if( !Directory.Exists( path ) ) {
            throw new InvalidDataException( "User's directory not found: " + path );
          }
          storage = createStorage( path );
          name = currentUser.LoginFull + "_" + name;
        } else {
          path = commonDir;
          if( string.IsNullOrEmpty( commonDir ) ) {
            throw new InvalidDataException( MSG_COMMONDIR_NULL );
          }
          storage = ServiceSettings.AppStorage;
        }
        if( string.IsNullOrEmpty( shellFolder ) ) {
          throw new InvalidDataException( MSG_SHELLFOLDER_NULL );
        }
        if( string.IsNullOrEmpty( dataDir ) ) {
          throw new InvalidDataException( MSG_DATADIR_NULL );
        }
        // A fresh UID is made on every call and stamped by GetOrAdd's factory. If the stored entry
        // carries this call's UID, this call created it and must load it, even if the factory also
        // ran on another thread whose value was discarded.
        var UID = Guid.NewGuid();
        var settings = SettingsCache.GetOrAdd( name.ToLower(), n => new GlobalSettings( UID ) { storage = storage } );
        switch( settings.State ) {
          // This is the loading path. A failed load removes the entry, so the next request for the
          // name starts a new load instead of finding a dead entry.
          case GlobalSettingsState.UNINITIALIZED: {
            if( settings.UID == UID ) {
              if( !loadSchema( _name, path, settings ) ) {
                SettingsCache.TryRemove( name.ToLower(), out settings );
                throw new InvalidOperationException( "Schema not found: " + _name );
              }
            } else {
              log.Debug( "{0}\t{1}", "AUTOGRAPH SHELL:\tSCHEMA SERVICE_WAIT", _name );
              if( settings.InLoadingEvent != null ) {
                if( !settings.InLoadingEvent.WaitOne( 30000 ) ) throw new Exception( MSG_LOAD_TIMEOUT );
              }
            }
            break;
          }
          case GlobalSettingsState.LOADING: {
            log.Debug( "{0}\t{1}", "AUTOGRAPH SHELL:\tSCHEMA SERVICE_WAIT", _name );
            if( settings.InLoadingEvent != null ) {
              if( !settings.InLoadingEvent.WaitOne( 30000 ) ) throw new Exception( MSG_LOAD_TIMEOUT );
            }
            break;
          }
          // Compares the source files' write times with those loadSchema recorded. A missing KML
          // file counts as DateTime.MinValue, so it never triggers a reload on its own.
          case GlobalSettingsState.LOADED: {
            var kmlPath = GlobalSettings.KmlFilePath( path, _name );
            var schemaTime = new FileInfo( path + Path.DirectorySeparatorChar + "DevicesSchemes_" + _name + ".xml" ).LastWriteTime;
            var devicesTime = new FileInfo( path + Path.DirectorySeparatorChar + "DevicesElements_" + _name + ".agd" ).LastWriteTime;
            var geoFencesTime = File.Exists( kmlPath ) ? new FileInfo( kmlPath ).LastWriteTime : DateTime.MinValue;
            if( schemaTime > settings.LWSchemaFile || devicesTime > settings.LWDevicesFile || geoFencesTime > settings.LWGeoFencesFile ) {
              // The newer files are loaded into a separate instance, so callers already holding
              // the old settings keep using them untouched.
              var reloaded = new GlobalSettings( shellFolder, shellFolder ) { storage = storage };
              if( !loadSchema( _name, path, reloaded ) ) {
                throw new InvalidOperationException( "Schema not found: " + _name );
              }
              // The new instance overwrites whatever is cached under the key, so later calls get
              // the reloaded schema.
              SettingsCache.AddOrUpdate( name.ToLower(), reloaded, ( a, b ) => reloaded );
              return reloaded;
            }
            // A LOADED entry is returned from here without updating LastTouch. Only the two
            // waiting paths reach the LastTouch update below.
            return settings;
          }
        }
        settings.LastTouch = DateTime.Now;
        return settings;
      }
    }

    /// <summary>
    /// Fills the settings from the schema directory: modules and dictionary first, then the schema
    /// XML, the required devices file, and the optional shell-element, geofence, extension and KML
    /// files. It records their write times for the indexer's reload check. Any exception resets the
    /// state to UNINITIALIZED and returns false. Removing the cache entry is left to the caller.
    /// </summary>
    private bool loadSchema( string name, string path, GlobalSettings settings ) {
      try {
        settings.State = GlobalSettingsState.LOADING;
        log.Debug( "{0}\t{1}", "AUTOGRAPH SHELL:\tSCHEMA SERVICE", name );
        settings.addAvailableModules();
        var modified = false;
        var recompiled = false;
        // This is a plain concatenation, so shellFolder must already end with a directory
        // separator.
        var shellFile = shellFolder + IApplicationDictionary.DICTIONARY_FILE;
        settings.loadDictionary( shellFile, shellFolder );
        // These two file names, DevicesSchemes_<name>.xml and DevicesElements_<name>.agd, are
        // rebuilt by the indexer when it checks write times, so the two places must stay in step.
        var schemaPath = path + Path.DirectorySeparatorChar + "DevicesSchemes_" + name + ".xml";
        var devicesPath = path + Path.DirectorySeparatorChar + "DevicesElements_" + name + ".agd";
        var shellElementsPath = GlobalSettings.ShellElementsPath( path, name );
        var extElementsPath = path + Path.DirectorySeparatorChar + "ExtElements_" + name + ".agd";
        var geoFencesPath = GlobalSettings.GeoFencesPath( path, name );
        var kmlPath = GlobalSettings.KmlFilePath( path, name );
        log.Debug( "{0}\t{1}", "AUTOGRAPH SHELL:\tSCHEMA SERVICE", kmlPath );
        // Without a KML file, an empty KML object named after the expected file is used, so
        // loadCurrentScheme still receives valid geofence inputs.
        KMLFile kmlFile = File.Exists( kmlPath ) ? new KMLFile( kmlPath, 100 ) :
          new KMLFile( Path.GetFileName( kmlPath ), new KMLBaseObject[ 0 ] );
        var messages = new List<string>();
        var parsedSchema = settings.storage.Load<SchemeStore>( name, schemaPath, true );
        settings.loadCurrentScheme(
          parsedSchema,
          new DesktopStore(),
          new DesktopStore(),
          settings.storage.AGDLoad<ElementsStore>( name,
            new MemoryStream( File.ReadAllBytes( devicesPath ) ), new ProgressStatusStub() ),
          kmlFile.Items,
          kmlFile,
          File.Exists( shellElementsPath ) ? settings.storage.AGDLoad<ElementsStore>( name,
            new MemoryStream( File.ReadAllBytes( shellElementsPath ) ), new ProgressStatusStub() ) : new ElementsStore(),
          File.Exists( geoFencesPath ) ? settings.storage.AGDLoad<ElementsStore>( name,
            new MemoryStream( File.ReadAllBytes( geoFencesPath ) ), new ProgressStatusStub() ) : new ElementsStore(),
          File.Exists( extElementsPath ) ? settings.storage.AGDLoad<ElementsStore>( name,
            new MemoryStream( File.ReadAllBytes( extElementsPath ) ), new ProgressStatusStub() ) : new ElementsStore(),
          null, ref recompiled, ref settings.recompiledWhileLoading, ref modified, messages );
        settings.updateDeviceSelectorSettings( parsedSchema );
        // Write times are recorded only after loadCurrentScheme succeeds. Without a KML file,
        // LWGeoFencesFile keeps its earlier value.
        settings.LWDevicesFile = new FileInfo( devicesPath ).LastWriteTime;
        if( File.Exists( kmlPath ) )
          settings.LWGeoFencesFile = new FileInfo( kmlPath ).LastWriteTime;
        settings.LWSchemaFile = new FileInfo( schemaPath ).LastWriteTime;
        // Only a database module of type IDeviceDataBase is pointed at dataDir, which is the same
        // folder waitData watches.
        if( settings.currentDeviceDatabase != null && settings.currentDeviceDatabase.Module is IDeviceDataBase ) {
          ( settings.currentDeviceDatabase.Module as IDeviceDataBase ).SetDataFolder( dataDir );
        }
        // loadCurrentScheme sets this flag by ref. It is cleared here before the state becomes
        // LOADED.
        if( settings.recompiledWhileLoading ) {
          settings.recompiledWhileLoading = false;
        }
        settings.State = GlobalSettingsState.LOADED;
        log.Debug( "{0}\tUID={1}\tcompile={2}\trecomp={3}", "AUTOGRAPH SHELL:\tSCHEMA LOAD OK", name, settings.recompiledWhileLoading, modified );
        return true;
      } catch( Exception ex ) {
        settings.State = GlobalSettingsState.UNINITIALIZED;
        log.Error( "{0}\t{1}\t{2}", "AUTOGRAPH SHELL:\tSCHEMA PARSE ERROR", name, ex.Message );
        log.Debug( "{0}\t{1}\t{2}", "AUTOGRAPH SHELL:\tSCHEMA PARSE ERROR", name, ex.StackTrace );
        return false;
      }
    }

    /// <summary>
    /// Returns only device properties that have both a value and a declared type in PropTypeTable.
    /// A null answer from either provider call is treated as empty.
    /// </summary>
    protected Dictionary<string, object> filterProps( IAutoGRAPHShell shellProvider, Guid elementId ) {
      var allProps = shellProvider.GetPropTypes( ElementType.Device, elementId, true ) ?? new Dictionary<string, PropType>();
      var driverProps = shellProvider.GetPropValues( ElementType.Device, elementId, true ) ?? new SortedDictionary<string, object>();
      return driverProps.Where( p => {
        PropType type;
        return allProps.TryGetValue( p.Key, out type ) && PropTypeTable.Contains( type );
      } ).ToDictionary( p => p.Key, p => p.Value );
    }

    protected RemoteEndpointMessageProperty RemoteEndpoint
    {
      get {
        // Mono's HTTP channel gives no client address: the log shows it empty there.
        return OperationContext.Current.IncomingMessageProperties[ RemoteEndpointMessageProperty.Name ]
          as RemoteEndpointMessageProperty ?? new RemoteEndpointMessageProperty( "", 0 );
      }
    }

    /// <summary>
    /// Built from the service Name, the client address and port, plus the full login when a user is
    /// resolved. It fills the first field of the service's log lines.
    /// </summary>
    protected string PeerInfo
    {
      get {
        var u = currentUser;
        if( u == null )
          return string.Format( "{0}\t{1}\t{2}", Name, RemoteEndpoint.Address, RemoteEndpoint.Port );
        return string.Format( "{0}\t{1}\t{2}\t{3}", Name, RemoteEndpoint.Address, RemoteEndpoint.Port, u.LoginFull );
      }
    }

    private ServerUser user = null;
    /// <summary>
    /// Resolution order is as follows. Auth off gives null, and a user already cached is returned.
    /// No HTTP request property gives null. Otherwise the AG-TOKEN header is decrypted into a login
    /// and password. Failing that, URL-encoded "user" and "pass" headers are used. If neither
    /// header is present, a fault is thrown. Invalid credentials throw an
    /// UnauthorizedAccessException fault.
    /// </summary>
    public ServerUser currentUser
    {
      get {
        if( !authEnabled ) return null;
        // A validated user is cached for this service instance. Failures throw instead of caching,
        // so the next access validates again.
        if( user != null ) return user;
        var msgProp = OperationContext.Current.IncomingMessageProperties[ HttpRequestMessageProperty.Name ]
          as HttpRequestMessageProperty;
        if( msgProp == null ) {
          return null;
        }
        var token = msgProp.Headers[ HEADER_NAME ];
        if( !string.IsNullOrEmpty( token ) ) {
          var credentials = loginDecode( token );
          // Both header paths hash the password and then swap its bytes before validation, so the
          // stored form is compared against the same transformation.
          var login = UserValidator.Validate( credentials.Item1, StringHelpers.hashSwapBytes( StringHelpers.hashPass( credentials.Item2 ) ) );
          if( login == null || !login.PassValid || !login.CanLogin() ) {
            throw new FaultException<UnauthorizedAccessException>( new UnauthorizedAccessException(),
              new FaultReason( MSG_USER_NOT_FOUND ) );
          }
          return user = login;
        }
        var userHeader = msgProp.Headers[ "user" ];
        if( !string.IsNullOrEmpty( userHeader ) ) {
          // A missing "pass" header is treated as an empty password before hashing.
          var login = UserValidator.Validate( Uri.UnescapeDataString( msgProp.Headers[ "user" ] ),
            StringHelpers.hashSwapBytes( StringHelpers.hashPass( Uri.UnescapeDataString( msgProp.Headers[ "pass" ] ?? "" ) ) ) );
          if( login == null || !login.PassValid || !login.CanLogin() ) {
            throw new FaultException<UnauthorizedAccessException>( new UnauthorizedAccessException(),
              new FaultReason( MSG_USER_NOT_FOUND ) );
          }
          // Upload rights are checked only on the user/pass header path, not on the token path.
          if( !login.UploadEnabled )
            throw new FaultException<UnauthorizedAccessException>( new UnauthorizedAccessException(),
              new FaultReason( MSG_USER_CANT ) );
          return user = login;
        }
        throw new FaultException<UnauthorizedAccessException>( new UnauthorizedAccessException(),
          new FaultReason( MSG_AUTH_NOT_SUPPORTED ) );
      }
    }

    /// <summary>
    /// The decrypted token is expected to read "login&lt;TAB&gt;password". Empty entries are
    /// removed, so doubled tabs add no blank parts, and anything after the second part is ignored.
    /// For example, "demo\tsecret" gives ("demo", "secret").
    /// </summary>
    private Tuple<string, string> loginDecode( string token ) {
      var decrypted = tokenDecoder.DecryptAES192( token );
      var parts = decrypted.Split( new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries );
      return new Tuple<string, string>( parts[ 0 ], parts[ 1 ] );
    }

    /// <summary>
    /// Storage for a user directory. Its files are named under FilesPath with the RU_ prefix, and
    /// it is given a 30-day clean timeout.
    /// </summary>
    protected IStorage createStorage( string directory ) {
      return new LocalDiskStorage( log, GlobalSettings.serializerXmlSettings,
        GlobalSettings.serializerBinarySettings, cleanTimeoutDays: 30, filePrefix: Path.Combine( directory, PATH_PREFIX + "_" ) );
    }

    /// <summary>
    /// Lists the device tree. Devices without a serial in the active device database are left out
    /// of Items. Allowed is true when there is no user or the user has no device map. Otherwise the
    /// serial must map to a non-null entry: with {101: x, 102: null}, serial 101 is allowed, 102 is
    /// not, and 103 is not.
    /// </summary>
    protected REnumDevices enumDevices( string schemaName ) {
      var settings = this[schemaName];
      if( settings == null )
        throw new InvalidOperationException( "Schema not found: " + schemaName );
      var ih = settings.getModule<IDeviceDataHandler>( true );
      var devices = settings.currentDeviceSelector.ShellProvider.GetElementNodes( ElementType.Device, Guid.Empty );
      var cUser = currentUser;
      var defDevices = cUser == null ? null : cUser.Devices;
      // Serials are keyed by device GUID and come from the active database's parameters. Each
      // serial also becomes RDeviceItem.Serial, which waitData turns into a folder name.
      var serials = settings.currentDeviceSelector.GetDevicesSerial( settings.currentDeviceSelector.GetActiveDeviceDbPrms() );
      var result = new REnumDevices() {
        Groups = devices.Where( g => g.Type == GroupNodeType.NODE ).Select( g => new RGroupItem() {
          ID = g.GUID, Name = g.Name, ParentID = g.Parent == null ? null : ( Guid? )g.Parent.GUID
        } ).ToArray(),
        Items = devices.Where( d => d.Type == GroupNodeType.ELEMENT ).Select( d => new { Item = d, serial = serials.ContainsKey( d.GUID ) ? ( int? )serials[ d.GUID ] : null } ).Where( a => a.serial.HasValue ).Select( d =>
          new RDeviceItem() {
            Allowed = defDevices == null ? true : ( defDevices.ContainsKey( d.serial.Value ) && defDevices[ d.serial.Value ] != null ),
            ID = d.Item.GUID, Name = d.Item.Name, ParentID = d.Item.Parent == null ? null : ( Guid? )d.Item.Parent.GUID,
            Serial = d.serial.Value
          } ).ToArray()
      };
      return result;
    }

    /// <summary>
    /// Requested IDs that are unknown or not allowed for the user are silently left out. Each
    /// remaining device gets the three name lists for its module index.
    /// </summary>
    protected Dictionary<Guid, RParameters> enumParameters( string schemaName, Guid[] deviceIDs ) {
      var settings = this[schemaName];
      var deviceList = this.enumDevices( schemaName ).Items.
        Where( a => a.Allowed ).ToDictionary( a => a.ID );
      return deviceIDs.Where( a => deviceList.ContainsKey( a ) ).ToDictionary( a => a, a => {
        var names = settings.currentDeviceSelector.GetAllPrmNames( settings.currentDeviceSelector.GetDeviceModuleIndex( a ) );
        return new RParameters( deviceList[ a ], names.Item1, names.Item2, names.Item3 ); } );
    }

    /// <summary>
    /// Schema names are the storage's scheme file names without their extension. A user whose
    /// directory is missing gets a logged warning and an empty list, not an exception.
    /// </summary>
    protected RSchema[] enumSchemas() {
      var u = currentUser;
      if( u != null ) {
        if( !Directory.Exists( u.FilesPath ) ) {
          log.Warn( LOG_ENUM_SCHEMAS_NO_DIR, PeerInfo, "", u.FilesPath );
          return new RSchema[ 0 ];
        }
        var files = createStorage( u.FilesPath ).EnumSchemes();
        return files.Select( f => new RSchema() {
          Name = Path.GetFileNameWithoutExtension( f )
        } ).ToArray();
      }
      var files2 = ServiceSettings.AppStorage.EnumSchemes();
      return files2.Select( f => new RSchema() {
        Name = Path.GetFileNameWithoutExtension( f )
      } ).ToArray();
    }

    /// <summary>
    /// A requested element ID adds itself, while a group ID adds every element beneath it, at any
    /// depth. Unknown IDs are ignored, and the result key prevents duplicates. Icons come from the
    /// first HANDLER module, or are null when there is none.
    /// </summary>
    protected Dictionary<Guid, RGeoFence> getGeofences( string schemaName, Guid[] IDs ) {
      var settings = this[schemaName];
      var module = settings.installedModules.FirstOrDefault( a => a.ModuleInfo.moduleType.HasFlag( ModuleType.HANDLER ) );
      var geoFenceGuids = settings.geoFenceGuids;
      var result = new Dictionary<Guid, RGeoFence>();
      foreach( var k in IDs ) {
        if( geoFenceGuids.ContainsKey( k ) ) {
          var elm = geoFenceGuids[ k ];
          switch( elm.Type ) {
            case GroupNodeType.ELEMENT: {
              if( !result.ContainsKey( k ) ) {
                var icon = module == null ? null : module.ShellProvider.GetImageProps( ElementType.Geofence, k );
                result.Add( k, new RGeoFence( elm, icon ) );
              }
              break;
            }
            case GroupNodeType.NODE: {
              foreach( var child in getElements( elm ) ) {
                if( !result.ContainsKey( child.GUID ) ) {
                  var icon = module == null ? null : module.ShellProvider.GetImageProps( ElementType.Geofence, child.GUID );
                  result.Add( child.GUID, new RGeoFence( child, icon ) );
                }
              }
              break;
            }
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Flattens lazily through SelectMany. A non-node returns itself, and a node with null Children
    /// yields nothing. For example, group G holding E1 and subgroup H, which holds E2, yields E1
    /// and then E2.
    /// </summary>
    private IEnumerable<GroupOrElementInfo> getElements( GroupOrElementInfo parent ) {
      if( parent.Type != GroupNodeType.NODE ) {
        return new GroupOrElementInfo[] { parent };
      }
      return ( parent.Children ?? new GroupOrElementInfo[ 0 ] ).SelectMany( child => getElements( child ) );
    }

    /// <summary>
    /// Collects stage definitions from the individual settings of modules with one specific type
    /// name. Modules whose settings do not convert or have no stages are skipped, and stages whose
    /// filter is NONE are left out.
    /// </summary>
    protected RDeviceInfo getDevicesInfo( string schemaName ) {
      var settings = this[schemaName];
      var modules = settings.installedModules.Where( a =>
        a.ModuleInfo.TypeName == "com.garsatia.UniversalModuleHandler" ).ToArray();
      var stages = new List<RDeviceStage>();
      foreach( var module in modules.Select( a => Helpers.To<ModIndSettings>( a.IndividualSettings ) )
        .Where( a => a != null && a.listParamTabStages != null && a.listParamTabStages.Any() ) ) {
        stages.AddRange( module.listParamTabStages.Where( a => a.filter != ParametersFilter.NONE ).Select( b => new RDeviceStage( b ) ) );
      }
      var result = new RDeviceInfo() {
        Stages = stages.ToArray()
      };
      return result;
    }

    /// <summary>
    /// Returns an empty result when there is no data handler. A null deviceIDs means every allowed
    /// device. An exception for one device is logged and replaced by a record filled with
    /// NULLSPECIAL, so one device's failure does not lose the others.
    /// </summary>
    protected Dictionary<Guid, ROnlineInfo> getOnlineInfo( string schemaName, Guid[] deviceIDs ) {
      var settings = this[schemaName];
      var ih = settings.getModuleProvider<IDeviceDataHandler>( true );
      if( ih == null ) return new Dictionary<Guid, ROnlineInfo>();
      var devices = this.enumDevices( schemaName ).Items.
        Where( a => a.Allowed ).ToDictionary( a => a.ID );
      if( deviceIDs != null ) {
        devices = devices.Where( a => deviceIDs.Contains( a.Key ) ).ToDictionary( a => a.Key, a => a.Value );
      }
      return devices.ToDictionary( a => a.Key, a => {
        try {
          var ps = ih.OnlineGetPrms( a.Key, new DevOnlineParameters( 1, 0, false, 0, false ) );
          var online = ih.GetOnlineInfo( a.Key );
          // Marks the device as external (outerID 1) when some devicesInfo entry with the same
          // serial has a module index different from the one for its own provider's module type.
          var isExt = settings.currentDeviceSelector.devicesInfo.Any( b => b.serial == a.Value.Serial && b.moduleIndex != settings.currentDeviceSelector.AccessManager.GetModuleIndex( b.ioProvider.Module.GetType().FullName ) );
          var res = new ROnlineInfo() {
            Driver = ps.SafeGet( v => v.FirstOrDefault( x => settings.currentDeviceSelector.DriverPrms.Any( d => x.amParameterName == d.amParameterName ) ) ),
            Crew = ps.SafeGet( v => v.FirstOrDefault( x => settings.currentDeviceSelector.CoDriverPrms.Any( d => x.amParameterName == d.amParameterName ) ) ),
            Flag = ps.SafeGet( v => v.FirstOrDefault( x => settings.currentDeviceSelector.FlagPrms.Any( d => x.amParameterName == d.amParameterName ) &&
              x.value.safeConvert<ulong>() != 0 ) ),
            DI = ps.SafeGet( v => v.FirstOrDefault( x => x.amParameterName == "DI" || x.amParameterName == "Датчик зажигания" ) ),
            Charging = ps.SafeGet( v => v.FirstOrDefault( x => x.amParameterName == "Charging" || x.amParameterName == "Зарядка" ) ),
            Latitude = ps.SafeGet( v => v.FirstOrDefault( x => x.amParameterName == "Latitude" || x.amParameterName == "Широта" ) ),
            Longitude = ps.SafeGet( v => v.FirstOrDefault( x => x.amParameterName == "Longitude" || x.amParameterName == "Долгота" ) ),
            Speed = ps.SafeGet( v => v.FirstOrDefault( x => x.amParameterName == "Speed" || x.amParameterName == "Скорость" ) ),
            Geofences = ps.SafeGet( v => v.FirstOrDefault( x => settings.currentDeviceSelector.GeofencePrms.Any( d => x.amParameterName == d.amParameterName ) ) ),
            Temperature = ps.SafeGet( v => v.FirstOrDefault( x => settings.currentDeviceSelector.TotalPrms.Any( d => x.amParameterName == d.amParameterName ) ) ),
            outerID = isExt ? 1 : 0
          };
          return res;
        } catch( Exception ex ) {
          ex.toLog( this );
          return new ROnlineInfo() {
            Driver = AbstractAutoGRAPHService.NULLSPECIAL,
            Crew = AbstractAutoGRAPHService.NULLSPECIAL,
            Flag = AbstractAutoGRAPHService.NULLSPECIAL,
            DI = AbstractAutoGRAPHService.NULLSPECIAL,
            Charging = AbstractAutoGRAPHService.NULLSPECIAL,
            Latitude = AbstractAutoGRAPHService.NULLSPECIAL,
            Longitude = AbstractAutoGRAPHService.NULLSPECIAL,
            Speed = AbstractAutoGRAPHService.NULLSPECIAL,
            Geofences = AbstractAutoGRAPHService.NULLSPECIAL,
            Temperature = AbstractAutoGRAPHService.NULLSPECIAL
          };
        }
      } );
    }

    /// <summary>
    /// Applies filterProps to each requested device that is allowed. Other IDs are left out of the
    /// result.
    /// </summary>
    protected Dictionary<Guid, RProperties> getProperties( string schemaName, Guid[] deviceIDs ) {
      var settings = this[schemaName];
      var iac = settings.currentDeviceSelector.ShellProvider;
      var devices = this.enumDevices( schemaName ).Items.Where( a => a.Allowed ).ToDictionary( a => a.ID );
      return deviceIDs.Where( a => devices.ContainsKey( a ) ).ToDictionary( a => a, a => new RProperties( a, devices[ a ].Name, filterProps( iac, a ) ) );
    }

    protected Dictionary<Guid, object> getProperty( string schemaName, Guid[] deviceIDs, string propertyName ) {
      var settings = this[schemaName];
      var iac = settings.currentDeviceSelector.ShellProvider;
      var devices = this.enumDevices( schemaName ).Items.Where( a => a.Allowed ).ToDictionary( a => a.ID );
      return deviceIDs.Where( a => devices.ContainsKey( a ) ).ToDictionary( a => a, a => getPropertyValue( iac, a, propertyName ) );
    }

    /// <summary>
    /// The property name must match a declared type key exactly, including case. Otherwise the
    /// result is null. GetProps then fills prop.value in place, and that value is returned.
    /// </summary>
    private object getPropertyValue( IAutoGRAPHShell shellProvider, Guid elementId, string propertyName ) {
      var types = shellProvider.GetPropTypes( ElementType.Device, elementId, true ) ?? new Dictionary<string, PropType>();
      var name = types.Where( b => b.Key == propertyName ).Select( b => b.Key ).FirstOrDefault();
      if( name == null ) return null;
      var prop = new RegistryProperty() { name = name };
      shellProvider.GetProps( ElementType.Device, elementId, true, new RegistryProperty[] { prop } );
      return prop.value;
    }

    /// <summary>
    /// Loads the report template from t.outputFolder, treated here as a file path. Templates with a
    /// dialog page are skipped and add no entry. Output is stored under the title with the format's
    /// extension, so "Trips.frx" as PDF becomes "Trips.pdf". doneSignal is set on every exit,
    /// including exceptions, so a waiter does not hang.
    /// </summary>
    protected void executeReport( object o ) {
      var t = o as ReportJob;
      try {
        var ext = formatToExtension[ t.reportFormat ];
        using( var report = FastReport.Report.FromFile( t.outputFolder ) ) {
          var objs = report.AllObjects;
          if( objs.OfType<FastReport.Dialog.DialogPage>().Any() ) return;
          var newName = Path.ChangeExtension( t.reportTitle, ext );
          var b = makeReport( t.settings, t.reportTitle, t.fromDate, t.toDate, t.deviceIds, report, t.useCache, t.reportFormat );
          t.renderedBytes.TryAdd( newName, b );
        }
      } finally {
        t.doneSignal.Set();
      }
    }

    /// <summary>
    /// The FastReport configuration and the function hooks are static, so they are process-wide and
    /// the most recent call's settings apply. The lock keeps one registration from interleaving
    /// with another.
    /// </summary>
    protected void initReport( GlobalSettings settings ) {
      FastReport.Utils.Config.TempFolder = Path.GetTempPath();
      FastReport.Utils.Config.WebMode = true;
      FastReport.Utils.Config.ReportSettings.ShowProgress = false;
      FastReport.Utils.Config.ReportSettings.ShowPerformance = false;
      lock( FastReportsExtFunctions.syncObject ) {
        ElementsInfo.currentSettings = settings;
        FastReportsExtFunctions.getMySettings = settings.getMySettingsService;
        FastReportsExtFunctions.getProps = settings.getPropsService;
        FastReportsExtFunctions.RegisterFastReportsFunctions();
      }
    }

    /// <summary>
    /// A null or empty list gives no segments. A single point gives one segment with just that
    /// point and zero distance. Otherwise every routed step with points becomes a segment whose
    /// Distance is the sum of the gaps between consecutive points: A, B, C gives d(A,B) + d(B,C).
    /// </summary>
    protected RRouteSegment[] getRoute( RouterType router, RPoint[] waypoints ) {
      if( waypoints == null || !waypoints.Any() )
        return new RRouteSegment[ 0 ];
      if( waypoints.Length < 2 ) return new RRouteSegment[]{new RRouteSegment() {
        Points = new RPoint[] { new RPoint( waypoints[0].Lat, waypoints[0].Lng ) } }};
      var route = GRFactory.Route( router, waypoints.ToArray().Select( a => new PNT() {
        Lat = a.Lat, Lng = a.Lng } ).ToArray() );
      var result = new List<RRouteSegment>();
      foreach( var r in route.Segments ) {
        foreach( var s in r.Steps.Where( a => a.Points != null && a.Points.Any() ) ) {
          var ps = s.Points.ToArray();
          var segment = new RRouteSegment() {
            Points = ps.Select( a => new RPoint( a.Lat, a.Lng ) ).ToArray()
          };
          for( var i = 1; i < ps.Length; ++i )
            segment.Distance += ps[ i ].DistanceTo( ps[ i - 1 ] );
          result.Add( segment );
        }
      }
      return result.ToArray();
    }

    /// <summary>
    /// For each device, gathers the stages matching stageName across all its trips. A name
    /// containing NULLSPECIAL or "*" is used as a mask. Alias, name and parameters come from the
    /// first match. Items are concatenated and renumbered from 1, and statuses are deduplicated by
    /// Value, keeping the first. Devices without trips are left out, and devices with no match map
    /// to null.
    /// </summary>
    protected Dictionary<Guid, RTripStage> getStage( string schemaName, Dictionary<Guid, RTrips> trips, string stageName ) {
      var result = new Dictionary<Guid, RTripStage>();
      foreach( var t in trips ) {
        if( t.Value == null ) continue;
        if( t.Value.Trips == null ) continue;
        if( !t.Value.Trips.Any() ) continue;
        RTripStage stage = null;
        var items = new List<RTripStageItem>();
        var statuses = new List<RParameterStatus>();
        var mask = stageName.Contains( AbstractAutoGRAPHService.NULLSPECIAL ) || stageName.Contains( "*" ) ?
          new MaskFinder( stageName ) : null;
        foreach( var rt in t.Value.Trips ) {
          var matching = mask == null ? rt.Stages.Where( a => a.Name == stageName ).ToArray() :
            rt.Stages.Where( a => mask.IsMatch( a.Name ) ).ToArray();
          if( !matching.Any() ) continue;
          if( stage == null ) {
            stage = new RTripStage() { Alias = matching[ 0 ].Alias, Name = matching[ 0 ].Name, Params = matching[ 0 ].Params };
          }
          statuses.AddRange( matching.Where( a => a.Statuses != null ).SelectMany( a => a.Statuses ) );
          items.AddRange( matching.SelectMany( a => a.Items ) );
        }
        if( stage != null ) {
          stage.Items = items.ToArray();
          stage.Statuses = statuses.GroupBy( a => a.Value ).Select( a => a.First() ).ToArray();
          for( int i = 0; i < stage.Items.Length; ++i ) {
            stage.Items[ i ].Index = i + 1;
          }
        }
        result.Add( t.Key, stage );
      }
      return result;
    }

    /// <summary>
    /// Fetches report data for each allowed device, two at a time, and turns every trip found into
    /// a track of its points. Devices that are not allowed are left out, and a device with no trips
    /// gets an empty array.
    /// </summary>
    protected Dictionary<Guid, RTrackInfo[]> getTrack( string schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED ) {
      var settings = this[schemaName];
      var devices = this.enumDevices( schemaName ).Items.Where( a => a.Allowed ).ToDictionary( a => a.ID );
      var results = new ConcurrentDictionary<Guid, RTrackInfo[]>();
      Parallel.ForEach( deviceIDs, POPTIONS, id => {
        if( !devices.ContainsKey( id ) ) return;
        var timeSpan = new ReportTimeSpan( SD, ED );
        var dataArrays = new DataArrays();
        settings.currentTripSelector.ShellProvider.TripsSelector_GetReportInfo( settings.currentDeviceSelector.GUID,
          id, null, false, dataArrays,
          new SourceInfo() { dataBaseGuid = settings.currentDeviceDatabase.GUID, sourceType = SourceType.INTERNET }, timeSpan,
          addMovingPointsImplementTimeSpan:true, handlerContainsAllDataArrays:null, getTimeSpanDelegate:null,
          imagesSizeDeviceIcons:ImagesSize.SIZE_12, imagesSizeFenceIcons:ImagesSize.SIZE_12 ); // fill dataArrays
        var tracks = ( dataArrays.tripsInfo ?? new SharedTripInfo[ 0 ] ).Select( a => new RTrackInfo(
          dataArrays.TrackPoints( a ) ) ).ToArray();
        results.TryAdd( id, tracks );
      } );
      return results.ToDictionary( a => a.Key, a => a.Value );
    }

    /// <summary>
    /// Builds per-device trip containers from the first getTrips overload, so the same
    /// allowed-device filtering applies.
    /// </summary>
    public Dictionary<Guid, RTripItemContainer> getTripItems( string schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED ) {
      var trips = getTrips( schemaName, deviceIDs, SD, ED );
      var result = trips.ToDictionary( a => a.Key, a => a.Value.BuildContainer() );
      return result;
    }

    /// <summary>
    /// Fetches trips without geofences for each allowed device, two at a time. Unknown or
    /// disallowed IDs are left out of the result.
    /// </summary>
    protected Dictionary<Guid, RTrips> getTrips( string schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED ) {
      var settings = this[schemaName];
      var timeSpan = new ReportTimeSpan( SD, ED );
      var devices = this.enumDevices( schemaName ).Items.Where( a => a.Allowed ).ToDictionary( a => a.ID );
      var results = new ConcurrentDictionary<Guid, RTrips>();
      Parallel.ForEach( deviceIDs, POPTIONS, id => {
        if( !devices.ContainsKey( id ) ) return;
        results.TryAdd( id, getDeviceTrips( settings, timeSpan, id, devices[ id ].Name ) );
      } );
      return results.ToDictionary( a => a.Key, a => a.Value );
    }

    /// <summary>
    /// With geofences, the viewer report is tried from the INTERNET source and then from POSTGRES.
    /// Without them, the trip selector tries INTERNET, then POSTGRES, and retries with the
    /// moving-points flag off when data exists but no trips were formed. Every retry starts from
    /// new DataArrays so partial results do not mix.
    /// </summary>
    private RTrips getDeviceTrips( GlobalSettings settings, ReportTimeSpan timeSpan, Guid id, string deviceName,
      RGeoFence[] geofences = null ) {
      var dataArrays = new DataArrays();
      if( geofences != null ) {
        var geoFenceArrays = new GeoFenceArrays( geofences.Where( a => a != null ).ToArray() );
        var onlineInfo = settings.currentViewer.ShellProvider.Viewer_GetReportInfo( Guid.Empty, id, SourceType.INTERNET,
          null, dataArrays, true, timeSpan, ImagesSize.SIZE_12, ImagesSize.SIZE_12, geoFenceArrays ); // fill dataArrays
        if( onlineInfo == null ) {
          dataArrays = new DataArrays();
          onlineInfo = settings.currentViewer.ShellProvider.Viewer_GetReportInfo( Guid.Empty, id, SourceType.POSTGRES,
            null, dataArrays, true, timeSpan, ImagesSize.SIZE_12, ImagesSize.SIZE_12, geoFenceArrays ); // fill dataArrays
        }
      } else {
        var sourceInfo = new SourceInfo() {
          sourceType = SourceType.INTERNET,
          dataBaseGuid = settings.currentDeviceDatabase.GUID
        };
        var tripsInfo = settings.currentTripSelector.ShellProvider.TripsSelector_GetReportInfo( settings.currentDeviceSelector.GUID,
          id, null, true, dataArrays, sourceInfo, timeSpan, true, (bool[])null );
        if( tripsInfo == null ) {
          sourceInfo.sourceType = SourceType.POSTGRES;
          dataArrays = new DataArrays();
          tripsInfo = settings.currentTripSelector.ShellProvider.TripsSelector_GetReportInfo( settings.currentDeviceSelector.GUID,
            id, null, true, dataArrays, sourceInfo, timeSpan, true, (bool[])null );
        }
        if( dataArrays.udt != null && dataArrays.udt.Length > 1 && dataArrays.tripsInfo == null ) {
          dataArrays = new DataArrays();
          tripsInfo = settings.currentTripSelector.ShellProvider.TripsSelector_GetReportInfo( settings.currentDeviceSelector.GUID,
            id, null, true, dataArrays, sourceInfo, timeSpan, false, (bool[])null );
        }
      }
      var index = 0;
      var trips = new List<RTrip>();
      if( dataArrays.tripsInfo != null && dataArrays.udt != null ) {
        // Keys are parameter names, suffixed with "_" and the value type unless the type is NONE:
        // value type X on "Speed" gives "Speed_X". On duplicate keys the first item is kept.
        var cache = dataArrays.tripPrmsGroupInfoArray.Flatten().Select( a => new { Name = a.addValueType == AddValueType.NONE ? a.name :
          a.name + "_" + a.addValueType.ToString(), Item = a } ).GroupBy( b => b.Name ).ToDictionary( c => c.Key, c => c.First().Item );
        var cache_t = dataArrays.tabularPrmsGroupInfoArray.Flatten().Select( a => new { Name = a.addValueType == AddValueType.NONE ? a.name :
          a.name + "_" + a.addValueType.ToString(), Item = a } ).GroupBy( b => b.Name ).ToDictionary( c => c.Key, c => c.First().Item );
        var geofencesGuids = convertGeofencesInfo( dataArrays, settings.geoFenceGuids );
        foreach( var trip in dataArrays.tripsInfo ) {
          var rt = new RTrip( dataArrays, trip ) { Index = index };
          rt.Stages = trip.rangeStages == null ? new RTripStage[ 0 ] : trip.rangeStages.Select(
            rs => new RTripStage( dataArrays, cache, cache_t, geofencesGuids, rs ) ).ToArray();
          // Total is read from the device-wide parameter cache after this trip's stages have been
          // built.
          rt.Total = cache.ToDictionary( a => a.Key, a => a.Value.GetValue() ).ToAnswers();
          trips.Add( rt );
          ++index;
        }
      }
      var result = new RTrips( id, deviceName, dataArrays, trips.ToArray() );
      return result;
    }

    /// <summary>
    /// Maps each geofence status index to the known geofences among its four GUID slots. Empty and
    /// unknown GUIDs are dropped, and indexes left with none are omitted. This runs only when
    /// geofence arrays exist and are not empty. If an index repeats, its first occurrence wins.
    /// </summary>
    private Dictionary<int, GroupOrElementInfo[]> convertGeofencesInfo( DataArrays dataArrays,
      Dictionary<Guid, GroupOrElementInfo> gfGuids ) {
      var geofences = new Dictionary<int, GroupOrElementInfo[]>();
      if( dataArrays.computeInfo != null ) {
        if( dataArrays.computeInfo.initInfo != null && dataArrays.computeInfo.initInfo.geoFenceArrays != null ) {
          var geoFences = dataArrays.computeInfo.initInfo.geoFenceArrays;
          if( geoFences.geoFences != null && geoFences.geoFences.Length > 0 && geoFences.geoFences[ 0 ].Length > 0 &&
            dataArrays.computeInfo.initInfo.gfStatuses != null ) {
            foreach( var k in dataArrays.computeInfo.initInfo.gfStatuses ) {
              if( !geofences.ContainsKey( k.Value ) ) {
                var quadro = new Guid[] { k.Key.q1, k.Key.q2, k.Key.q3, k.Key.q4 };
                var gf = quadro.Where( g => g != Guid.Empty ).Select( g => gfGuids.ContainsKey( g ) ? gfGuids[ g ] : null )
                  .Where( g => g != null ).ToArray();
                if( gf.Length > 0 ) geofences.Add( k.Value, gf );
              }
            }
          }
        }
      }
      return geofences;
    }

    /// <summary>
    /// Forces PLINQ to run two devices in parallel. Unknown or disallowed IDs are filtered out
    /// first, so each remaining ID reaches the dictionary exactly once.
    /// </summary>
    protected Dictionary<Guid, RTrips> getTrips( string schemaName, Guid[] deviceIDs, DateTime SD, DateTime ED, RGeoFence[] geofences ) {
      var settings = this[schemaName];
      var timeSpan = new ReportTimeSpan( SD, ED );
      var devices = this.enumDevices( schemaName ).Items.Where( a => a.Allowed ).ToDictionary( a => a.ID );
      var results = deviceIDs.Where( id => devices.ContainsKey( id ) ).AsParallel().WithDegreeOfParallelism( 2 ).WithExecutionMode( ParallelExecutionMode.ForceParallelism )
        .ToDictionary( id => id, id => getDeviceTrips( settings, timeSpan, id, devices[ id ].Name, geofences ) );
      return results;
    }

    /// <summary>
    /// Lists every .cfg file under the reports directory, at any depth. Each entry is
    /// "key#fullpath", where the key is the lower-cased part of the file name before
    /// TA_EventData.SEP. For example, "Trips&lt;SEP&gt;A4.cfg" gives "trips#" followed by the
    /// file's full path.
    /// </summary>
    protected string[] enumReports() {
      if( DirectoryReports.Length == 0 ) return new string[ 0 ];
      if( !Directory.Exists( DirectoryReports ) ) return new string[ 0 ];
      var result = Directory.EnumerateFiles( DirectoryReports, "*.cfg", SearchOption.AllDirectories ).Select( a => {
        var relative = a.Substring( DirectoryReports.Length );
        var parts = Path.GetFileNameWithoutExtension( relative ).Split( TA_EventData.SEP );
        return parts[ 0 ].ToLower() + "#" + a;
      } ).ToArray();
      return result;
    }

    /// <summary>
    /// Waits up to timeout for a first .ain change in any requested device's folder under dataDir.
    /// If not every device has changed by then, it waits up to waitAfterFirstChange for the rest.
    /// It returns the IDs whose files changed, an empty array when nothing changed, or null when no
    /// requested device exists.
    /// </summary>
    protected Guid[] waitData( string schemaName, Guid[] deviceIDs, TimeSpan timeout, TimeSpan waitAfterFirstChange ) {
      var hashDIDs = new HashSet<Guid>( deviceIDs );
      var devices = this.enumDevices( schemaName ).Items.Where( a => hashDIDs.Contains( a.ID ) );
      // Folder names are serials in at least four lower-case hex digits: serial 26 gives "001a"
      // and 70000 gives "11170". Devices sharing a serial keep only the first ID.
      var dicSerials = devices.GroupBy( a => a.Serial ).ToDictionary( a => a.Key.ToString( "x4" ), a => a.First().ID );
      if( !dicSerials.Any() ) return null;
      var changed = new ManualResetEvent( false );
      // Subdirectories are included because the changed files sit inside per-serial folders, which
      // fw_Changed matches by their first path segment.
      var watcher = new FileSystemWatcher( dataDir, "*.ain" ) { InternalBufferSize = 65000, IncludeSubdirectories = true };
      var state = new FileWatchState( watcher, changed, dicSerials );
      // The state is registered before events are enabled, so the first event can already find it.
      dicFSW.TryAdd( watcher, state );
      try {
        watcher.Created += fw_Changed;
        watcher.Changed += fw_Changed;
        watcher.EnableRaisingEvents = true;
        if( !changed.WaitOne( timeout ) ) return new Guid[ 0 ];
        // если не все журналы обработали в течении timeout, ждем до следующего waitAfterFirstChange
        if( state.pendingNames.Count() < state.guidsByName.Count() ) {
          CountdownEvent countdown;
          // The countdown is created under the lock on state. fw_Changed therefore either sees no
          // countdown, with its device already counted in pendingNames, or sees this countdown and
          // signals it.
          lock( state ) countdown = state.countdown = new CountdownEvent( state.guidsByName.Count() - state.pendingNames.Count() );
          // A return from Wait, whether because the countdown reached zero or the wait timed out,
          // needs no check: the result is read from pendingNames either way.
          countdown.Wait( waitAfterFirstChange );
        }
      } finally {
        // Events are disabled before the state is removed and the watcher disposed, so a late
        // handler finds no entry and returns.
        watcher.EnableRaisingEvents = false;
        dicFSW.TryRemove( watcher, out state );
        watcher.Dispose();
      }
      // Devices seen during the first wait are included as well as those seen during the second.
      return state.pendingNames.Select( a => a.Key ).ToArray();
    }
    #region fw_Changed
    /// <summary>
    /// e.Name is relative to dataDir. Its first segment must be a known serial folder: "001a"
    /// followed by a separator and "log.ain" gives the key "001a". Files directly in dataDir, or in
    /// unknown folders, are ignored.
    /// </summary>
    private void fw_Changed( object sender, FileSystemEventArgs e ) {
      var separator = e.Name.IndexOf( Path.DirectorySeparatorChar );
      if( separator < 0 ) return;
      FileWatchState state;
      // Events from a watcher whose wait has already ended find no state and are dropped.
      if( !dicFSW.TryGetValue( sender as FileSystemWatcher, out state ) ) return;
      var key = e.Name.Substring( 0, separator );
      Guid did;
      if( !state.guidsByName.TryGetValue( key, out did ) ) return;
      lock( state ) {
        // the countdown counts the devices not yet changed when it was made: each signals it once
        if( !state.pendingNames.TryAdd( did, e.Name ) ) state.pendingNames[ did ] = e.Name;
        else if( state.countdown != null ) { state.countdown.Signal(); }
      }
      // The stop event is set on every matched change, not only the first. Extra sets after
      // waitData's first wait has returned do no harm.
      state.stopEvent.Set();
      Thread.Sleep( 0 );
    }
    #endregion
  }
}
