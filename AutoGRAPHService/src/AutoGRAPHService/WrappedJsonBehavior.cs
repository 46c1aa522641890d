using System;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace AutoGRAPHService
{
    /// <summary>
    /// The web behaviour of the JSON host, for two things Mono's lacks. Its formatter reads a
    /// wrapped request of two or more parameters (Login's {"UserName": ..., "Password": ...}) as
    /// if it had one, and fails: this one reads each member of the wrapper into the parameter of
    /// its name. And it answers with its own HTTP status: this one sends the status that the
    /// operation put in its outgoing message properties.
    /// </summary>
    public class WrappedJsonBehavior : WebHttpBehavior
    {
        public override void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            base.ApplyDispatchBehavior(endpoint, endpointDispatcher);
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(new ResponseStatus());
        }

        private class ResponseStatus : IDispatchMessageInspector
        {
            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext) { return null; }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                object status;
                if (reply != null && OperationContext.Current.OutgoingMessageProperties.TryGetValue(HttpResponseMessageProperty.Name, out status))
                    reply.Properties[HttpResponseMessageProperty.Name] = status;
            }
        }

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
