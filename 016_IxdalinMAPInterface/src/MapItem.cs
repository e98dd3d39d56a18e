using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdalin.MAP.Interface.Enums;
using System.Runtime.CompilerServices;
using log4net;
using log4net.Config;
using PostSharp.Aspects;
using Ixdalin.MAP.Communication;

namespace Ixdalin.MAP.Interface
{
    [Serializable]
    public class MapItem : MarshalByRefObject
    {
        #region internal Fields

        internal List<StateType> allowedStates;
        internal StateType state;

        #endregion

        #region public Fields

        public ILog logger;

        #endregion

        #region public properties

        public string Name { get; set; }
        public string Siid { get; set; }

        /// <summary>
        /// current state from map device
        /// </summary>
        public virtual StateType State
        {
            get
            {
                return state;
            }
            set
            {
                CheckAllowedState(value);
                state = value;
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initialize runs first so logger, allowed states and the Unknown state exist before the
        /// name and siid are set.
        /// </summary>
        public MapItem(string name, string siid)           
        {
            Initialize();
            Siid = siid;
            Name = name;
        }

        protected MapItem()
        {
            Initialize();
        }

        private void Initialize()
        {
            logger = LogManager.GetLogger(typeof(MapItem));

            // Error, NotSupported and PL are what the OPC server sets on every item of a panel it cannot reach.
            allowedStates = new List<StateType>
                {StateType.Unknown, StateType.PE, StateType.P4, StateType.G8, StateType.PL, StateType.Error, StateType.NotSupported};
            state = StateType.Unknown;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Throws ArgumentException for any state not in allowedStates. The message includes the
        /// subtype's own type value for Point, SystemDevice and Output, and is empty for other
        /// types.
        /// </summary>
        protected void CheckAllowedState(StateType value)
        {
            if (!allowedStates.Contains(value))
            {
                string ptype = string.Empty;
                if (this is Point)
                {
                    ptype = ((Point)this).PointType.ToString();
                }
                if (this is SystemDevice)
                {
                    ptype = ((SystemDevice)this).SystemDeviceType.ToString();
                }
                if (this is Output)
                {
                    ptype = ((Output)this).OutputType.ToString();
                }
                throw new ArgumentException(
                    string.Format(
                        "The state {0} you want to set for the {1} with type {2} is not an allowed state!", value,
                        GetType(), ptype));
            }
        }

        /// <summary>
        /// Removes the leading zeros from the SIID parts
        /// </summary>
        /// <param name="siid"></param>
        /// <param name="deviceType">deviceType area removes the 0 like: 2.01.1.0.0.0, 
        /// also the device part is only the card type and added zeros at the end is removed</param>
        /// <returns></returns>
        public string RemoveLeadingZeros(string siid, string deviceType)
        {
            string[] siidparts = siid.Split('.');
            StringBuilder builder = new StringBuilder();


            // Only the second-to-last part is rewritten, plus the last part for "area"; all other
            // parts are copied unchanged.
            for (int i = 0; i < (siidparts.Length); i++)
            {
                string normalizedPart;
                if (i == siidparts.Length - 2)
                {
                    // Device part
                    if (deviceType == "area")
                    {
                        // The area is the card not the int. device with rising address
                        //2.01.1.0 -> Trimm only first 0
                        normalizedPart = siidparts[i].TrimStart('0');
                    }
                    else
                    {
                        // Non-area device parts are normalized to at most five characters: exactly
                        // five stays, longer keeps the last five ("0012345" -> "12345"), shorter
                        // loses leading zeros ("017" -> "17").
                        if (siidparts[i].Length == 5)
                        {
                            normalizedPart = siidparts[i];
                        }
                        else if (siidparts[i].Length > 5)
                        {
                            normalizedPart = siidparts[i].Remove(0, siidparts[i].Length - 5);
                        }
                        else
                        {
                            normalizedPart = siidparts[i].TrimStart('0');
                        }
                    }
                }
                else if (i == siidparts.Length - 1 && deviceType == "area")
                {
                    // Subaddress of an area, only remove first 0
                    //2.01.1.0.17 -> do not remove postfix zeros
                    normalizedPart = siidparts[i].TrimStart('0');
                }
                else
                {
                    normalizedPart = siidparts[i];
                }
                // Each part gets a trailing dot; the last one is removed below. Split always
                // returns at least one element, so the builder is never empty at that point.
                // An all-zero part stays "0", so the SIID can still be turned into bytes.
                if (normalizedPart.Length == 0 && siidparts[i].Length > 0)
                {
                    normalizedPart = "0";
                }
                builder.AppendFormat("{0}.", normalizedPart);
            }
            builder.Remove(builder.Length - 1, 1);
            return builder.ToString();
        }
        #endregion

    }
}
