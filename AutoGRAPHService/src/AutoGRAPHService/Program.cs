using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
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
        /// Takes the folders, the authentication switch and the users file from the settings,
        /// and opens the SOAP host of AutoGRAPHSvc and the JSON host of AutoGRAPHSvcJSON.
        /// </summary>
        public static ServiceHostBase[] Start(NameValueCollection config)
        {
            AutoGRAPHSvcBase.commonDir = config["commonDir"];
            AutoGRAPHSvcBase.dataDir = config["dataDir"];
            AutoGRAPHSvcBase.shellFolder = config["shellFolder"];
            AutoGRAPHSvcBase.dddDir = config["dddDir"];
            AutoGRAPHSvcBase.authEnabled = bool.Parse(config["authEnabled"]);
            AutoGRAPHSvcBase.UserValidator = new FileUserValidator(config["usersFile"]);
            ServiceSettings.AppStorage = new LocalDiskStorage(GlobalSettings.logger, GlobalSettings.serializerXmlSettings,
                GlobalSettings.serializerBinarySettings, 30, Path.Combine(AutoGRAPHSvcBase.commonDir, "RU_"));

            var soap = new ServiceHost(typeof(AutoGRAPHSvc), new Uri(config["soapAddress"]));
            soap.AddServiceEndpoint(typeof(IAutoGRAPHSvc), new BasicHttpBinding(), "");
            var json = new WebServiceHost(typeof(AutoGRAPHSvcJSON), new Uri(config["jsonAddress"]));
            json.AddServiceEndpoint(typeof(IAutoGRAPHSvcJSON), new WebHttpBinding(), "").Behaviors.Add(new WrappedJsonBehavior());
            // a service object a call: each call runs as the user its own headers name
            foreach (var host in new ServiceHostBase[] { soap, json })
                host.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.PerCall;
            soap.Open();
            json.Open();
            GlobalSettings.logger.Info("Listening: {0} {1}", config["soapAddress"], config["jsonAddress"]);
            return new ServiceHostBase[] { soap, json };
        }

        /// <summary>
        /// Runs with App.config's settings, its folders taken from the program's folder, until stopped.
        /// </summary>
        public static void Main()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Start(ConfigurationManager.AppSettings);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
