/*
 * Supplies the fixed identity values the OPC server framework asks for: the AeGuid and DaGuid
 * class ids, a description and the ProgId. Each getter returns the same literal value on every
 * call, and the GUIDs are parsed again from their strings each time.
 */
using OpcServerFramework;

using System;

namespace Ixdalin.MAP.OPC.Server
{
    internal class OpcServerFrameworkDefinitions : IOpcServerFrameworkDefinitions
    {
        public Guid AeGuid
        {
            get
            {
                return new Guid("{2740ac6c-8cbd-46ff-abff-14c155f30796}");
            }
        }

        public Guid DaGuid
        {
            get
            {
                return new Guid("{e17e10fd-98d6-41df-b941-a8930475f43f}");
            }
        }

        public string Description
        {
            get
            {
                return "Ixdalin MAP 5000 OPC Server";
            }
        }

        public string ProgId
        {
            get
            {
                return "MAP5000OPCServer";
            }
        }
    }
}
