/*
 * Turns device state changes into OPC notifications. When Settings.UseDA is on and
 * OnHandleStateChangeEvent has a subscriber, StateMapper maps the state to a number, which is
 * raised as a decimal string through that event. Otherwise the mapped BisState is fired as an
 * alarm-and-event on the category given to the constructor. Settings are read on each call, so
 * switching modes takes effect at the next change.
 */
using OpcServerFramework;
using Ixdalin.MAP.OPC.Interface.Config;
using Ixdalin.MAP.Interface.Enums;
using log4net;
using System;
using Ixdalin.MAP.Interface.Config;

namespace Ixdalin.MAP.OPC.Interface
{

    public class StateChangedHandler
    {
        private readonly StateMapper stateMapper;
        private readonly IAeCategory aeCategory;

        public delegate void DelegateHandleStateChangeEvent(Object sender, ICombiLeaf node, String stateTypeString);

        public event DelegateHandleStateChangeEvent OnHandleStateChangeEvent;

        readonly ILog logger;

        public StateChangedHandler(IAeCategory category)
        {
            aeCategory = category;
            stateMapper = StateMapper.GetInstance();
            logger = LogManager.GetLogger(typeof(StateChangedHandler));
        }

        public void HandleStateChange(ICombiLeaf node, StateType stateType)
        {
            // If UseDA is on but the event has no subscriber, the change still falls through to
            // the AE branch.
            if (Settings.Instance.UseDA && OnHandleStateChangeEvent != null)
            {
                // Generate DAChangeEvent;
                var state = Convert.ToInt32(stateMapper.GetStateNumber(stateType));
                OnHandleStateChangeEvent(this, node, state.ToString());
            }
            else // AE Event;
            {
                logger.DebugFormat("Perform HandleStateChange for AE");
                FireEvent(node, stateMapper.GetStateNumber(stateType));
            }
        }

        public void HandleReadyToArmStateChange(ICombiLeaf node, ReadyToArmStateType readyToArmStateType)
        {
            // Same routing as HandleStateChange, but using the ready-to-arm mapping.
            if (Settings.Instance.UseDA && OnHandleStateChangeEvent != null)
            {
                // Generate DAChangeEvent;
                var state = Convert.ToInt32(stateMapper.GetReadyToArmStateNumber(readyToArmStateType));
                OnHandleStateChangeEvent(this, node, state.ToString());
            }
            else // AE Event;
            {
                logger.DebugFormat("Perform HandleReadyToArmStateChange for AE");
                FireEvent(node, stateMapper.GetReadyToArmStateNumber(readyToArmStateType));
            }
        }

        /// <summary>
        /// Keeps the prepared event in a local variable, so concurrent calls from refresh timer
        /// threads each fire their own event.
        /// </summary>
        private void FireEvent(ICombiLeaf leaf, BisState bisState)
        {
            logger.DebugFormat("Firing Event for node {0} with state {1}", leaf.Name, bisState);
            // The event is prepared against the category passed to the constructor and fired at
            // once.
            var preparedEvent = aeCategory.PrepareAeEvent(leaf, bisState);
            preparedEvent.Fire();
        }
    }
}
