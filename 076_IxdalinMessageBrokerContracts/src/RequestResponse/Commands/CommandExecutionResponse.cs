/*
 * Bond schema for a command execution result: success flag, error message and code, and a string
 * payload.
 */
namespace Ixdalin.MessageBroker.Contracts.RequestResponse.Commands
{
    using System.Collections.Generic;

    using Bond;

    [Schema]
    public sealed class CommandExecutionResponse : IResponse
    {
        /// <summary>
        /// Field ids fix the wire layout, so changing them breaks data already written.
        /// </summary>
        [Id(0)]
        public bool Success { get; set; }

        [Id(1)]
        public string ErrorMessage { get; set; }

        [Id(2)]
        public int ErrorCode { get; set; }

        [Id(3)]
        [Type(typeof(Dictionary<string, string>))]
        public IDictionary<string, string> Payload { get; set; }
    }
}
