/*
 * Turns the registration view models' one-shot events into awaitable tasks. Each method creates a
 * TaskCompletionSource and subscribes a handler to the form's event. The handler unsubscribes
 * itself and completes the task with the event's value. The caller shows a form, awaits the
 * matching method, and continues once the user acts.
 */
using System;
using System.Threading.Tasks;

namespace Ixdalin.ST.SystemsDesigner.Common.Registration
{
    public class UserInteractionWaitHandler : IUserInteractionWaitHandler
    {
        public async Task<string> WaitSelectCountry(RegistrationCountryViewModel registrationCountryForm)
        {
            var taskCompletionSource = new TaskCompletionSource<string>();

            EventHandler<EventArgs<string>> handler = null;
            // The handler is declared as null first so the lambda can refer to itself when
            // unsubscribing. It removes itself before calling SetResult, so a second raise of the
            // event cannot complete the task twice, which would throw.
            handler = (s, e) =>
            {
                registrationCountryForm.NextRequest -= handler;
                taskCompletionSource.SetResult(e.Value);
            };

            registrationCountryForm.NextRequest += handler;

            // There is no timeout or cancellation, so the task stays pending until the form raises
            // NextRequest.
            return await taskCompletionSource.Task;
        }

        /// <summary>
        /// Completes with whichever UserAction the first pressed button carried.
        /// </summary>
        public async Task<UserAction> WaitAction(MessageViewModel messageViewModel)
        {
            var taskCompletionSource = new TaskCompletionSource<UserAction>();

            EventHandler<EventArgs<UserAction>> handler = null;
            handler = (s, e) =>
            {
                messageViewModel.RequestAction -= handler;
                taskCompletionSource.SetResult(e.Value);
            };

            messageViewModel.RequestAction += handler;

            return await taskCompletionSource.Task;
        }

        public async Task<RegistrationRequestData> WaitRegistrationInfo(RegistrationViewModel registrationForm)
        {
            var taskCompletionSource = new TaskCompletionSource<RegistrationRequestData>();

            EventHandler<EventArgs<RegistrationRequestData>> handler = null;
            handler = (s, e) =>
            {
                registrationForm.RequestRegistration -= handler;
                taskCompletionSource.SetResult(e.Value);
            };

            registrationForm.RequestRegistration += handler;

            return await taskCompletionSource.Task;
        }

        /// <summary>
        /// The result keeps the form's encoding: a code to activate, null for close, and an empty
        /// string for back.
        /// </summary>
        public async Task<string> WaitActivationCode(OfflineRegistrationViewModel registrationForm)
        {
            var taskCompletionSource = new TaskCompletionSource<string>();

            EventHandler<EventArgs<string>> handler = null;
            handler = (s, e) =>
            {
                registrationForm.Activate -= handler;
                taskCompletionSource.SetResult(e.Value);
            };

            registrationForm.Activate += handler;

            return await taskCompletionSource.Task;
        }
    }
}
