/*
 * Typed WCF duplex proxy for IScanServiceContract. The constructors hand the callback instance and
 * the endpoint settings to DuplexClientBase, and each operation forwards to the channel. Calls
 * therefore reach the scan service, and its callbacks reach the given instance.
 */
using System.ServiceModel;
using BelviTor;

namespace PelvaTor
{
    public class ScanServiceContractClient : DuplexClientBase<IScanServiceContract>, IScanServiceContract
    {
        public ScanServiceContractClient(InstanceContext callbackInstance) : base(callbackInstance)
        {
        }

        public ScanServiceContractClient(InstanceContext callbackInstance, string endpointConfigurationName) : base(callbackInstance, endpointConfigurationName)
        {
        }

        public ScanServiceContractClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public ScanServiceContractClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress) : base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        public ScanServiceContractClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(callbackInstance, binding, remoteAddress)
        {
        }

        /// <summary>
        /// The scan clients' Cancel passes no file name, so null is sent through the channel.
        /// </summary>
        public void Cancel(string fileName = null)
        {
            base.Channel.Cancel(fileName);
        }

        /// <summary>
        /// All paths go in one call, and per-file results come back through the callback instance.
        /// </summary>
        public void ScanFiles(string[] filePaths)
        {
            base.Channel.ScanFiles(filePaths);
        }
    }
}
