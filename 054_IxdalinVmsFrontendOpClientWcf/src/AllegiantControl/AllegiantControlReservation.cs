/*
 * Tracks one camera's trunkline reservation: the latest successful result, if any, and the
 * callbacks waiting for results.
 */
using Ixdalin.Vms.Shared.WebServices.Contracts.SharedResourcesBroker;
using System;
using System.Collections.Generic;

namespace Ixdalin.Vms.Frontend.OpClient.Wcf.AllegiantControl
{
    internal class AllegiantControlReservation
    {
        public ReservationResult Result { get; set; }
        public List<Action<ReservationResult>> Subscribers { get; } = new List<Action<ReservationResult>>();
    }
}
