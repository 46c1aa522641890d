using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;
using AutoGRAPHShell;
using AutoGRAPHShell.Classes;
using DataServer;

namespace AutoGRAPHService
{
    public static class Program
    {
        /// <summary>
        /// Opens the SOAP host of AutoGRAPHSvc and the JSON host of AutoGRAPHSvcJSON.
        /// </summary>
        public static ServiceHostBase[] Open(string soapAddress, string jsonAddress)
        {
            var soap = new ServiceHost(typeof(AutoGRAPHSvc), new Uri(soapAddress));
            soap.AddServiceEndpoint(typeof(IAutoGRAPHSvc), new BasicHttpBinding(), "");
            var json = new WebServiceHost(typeof(AutoGRAPHSvcJSON), new Uri(jsonAddress));
            json.AddServiceEndpoint(typeof(IAutoGRAPHSvcJSON), new WebHttpBinding(), "").Behaviors.Add(new WrappedJsonBehavior());
            // a service object a call: each call runs as the user its own headers name
            foreach (var host in new ServiceHostBase[] { soap, json })
                host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
            soap.Open();
            json.Open();
            return new ServiceHostBase[] { soap, json };
        }

        /// <summary>
        /// Reads App.config (relative folders are taken from the program's folder), opens the
        /// hosts and runs until stopped.
        /// </summary>
        public static void Main()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var config = ConfigurationManager.AppSettings;
            AutoGRAPHSvcBase.commonDir = config["commonDir"];
            AutoGRAPHSvcBase.dataDir = config["dataDir"];
            AutoGRAPHSvcBase.shellFolder = config["shellFolder"];
            AutoGRAPHSvcBase.dddDir = config["dddDir"];
            AutoGRAPHSvcBase.authEnabled = bool.Parse(config["authEnabled"]);
            AutoGRAPHSvcBase.UserValidator = new FileUserValidator(config["usersFile"]);
            ServiceSettings.AppStorage = new LocalDiskStorage(GlobalSettings.logger, GlobalSettings.serializerXmlSettings,
                GlobalSettings.serializerBinarySettings, 30, System.IO.Path.Combine(AutoGRAPHSvcBase.commonDir, "RU_"));
            Open(config["soapAddress"], config["jsonAddress"]);
            GlobalSettings.logger.Info("Listening: {0} {1}", config["soapAddress"], config["jsonAddress"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
