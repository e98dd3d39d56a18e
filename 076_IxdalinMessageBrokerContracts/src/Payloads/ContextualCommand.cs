/*
 * Immutable result of checking whether a command type can run, carrying the reason type and text;
 * the constructor requires a command type id and stamps the evaluation time when none is given.
 */
using System;

namespace Ixdalin.MessageBroker.Contracts.Payloads
{
    public class ContextualCommand
    {
        public ContextualCommand(string commandTypeId, bool canExecute, ReasonType reasonType, string reasonText, DateTimeOffset? evaluatedOn = null)
        {
            // An empty id is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(commandTypeId))
            {
                throw new ArgumentNullException(nameof(commandTypeId));
            }

            CommandTypeId = commandTypeId;
            ReasonText = reasonText;
            ReasonType = reasonType;
            CanExecute = canExecute;
            // Defaults to local DateTimeOffset.Now, so the stored offset is the machine's own.
            EvaluatedOn = evaluatedOn ?? DateTimeOffset.Now;
        }

        public string CommandTypeId { get; }

        public string ReasonText { get; }

        public ReasonType ReasonType { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public bool CanExecute { get; }

        [System.ComponentModel.DataAnnotations.Required]
        public DateTimeOffset EvaluatedOn { get; }
    }
}
