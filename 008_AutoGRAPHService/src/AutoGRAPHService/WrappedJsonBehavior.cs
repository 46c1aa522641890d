using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace AutoGRAPHService
{
    /// <summary>
    /// The web behaviour of the JSON host. Mono's formatter reads a wrapped request of two or
    /// more parameters (Login's {"UserName": ..., "Password": ...}) as if it had one, and fails;
    /// this one reads each member of the wrapper into the parameter of its name.
    /// </summary>
    public class WrappedJsonBehavior : WebHttpBehavior
    {
        protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operation, ServiceEndpoint endpoint)
        {
            var invoke = operation.Behaviors.Find<WebInvokeAttribute>();
            if (invoke == null || invoke.BodyStyle != WebMessageBodyStyle.WrappedRequest)
                return base.GetRequestDispatchFormatter(operation, endpoint);
            return new WrappedRequestFormatter(operation);
        }

        private class WrappedRequestFormatter : IDispatchMessageFormatter
        {
            private readonly OperationDescription operation;
            public WrappedRequestFormatter(OperationDescription operation) { this.operation = operation; }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                var parts = operation.Messages[0].Body.Parts;
                using (var reader = message.GetReaderAtBodyContents())
                {
                    reader.ReadStartElement("root");
                    while (reader.IsStartElement())
                    {
                        var part = parts.FirstOrDefault(p => p.Name == reader.LocalName);
                        if (part == null) reader.Skip();
                        else parameters[part.Index] = new DataContractJsonSerializer(part.Type, part.Name).ReadObject(reader);
                    }
                }
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                throw new NotSupportedException();
            }
        }
    }
}
