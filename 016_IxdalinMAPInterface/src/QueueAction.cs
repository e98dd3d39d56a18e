using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixdalin.MAP.Interface.Enums;

namespace Ixdalin.MAP.Interface
{
    /// <summary>
    /// Queue action object
    /// </summary>
    public class QueueAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueueAction" /> class.
        /// </summary>
        /// <param name="actionType">Type of the action.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="actionTime">Action Time.</param>
        /// <param name="isCommand">IsCommand to send to interface.</param>
        public QueueAction(ActionType actionType, List<object> parameters, DateTime actionTime, bool isCommand = false)
        {
            ActionType = actionType;
            // The list is stored as given, so later changes to it alter the key, equality and hash
            // code of an entry already in a queue.
            Parameters = parameters;
            ActionTime = actionTime;
            IsCommand = isCommand;
        }

        /// <summary>
        /// Gets the type of the action.
        /// </summary>
        /// <value>
        /// The type of the action.
        /// </value>
        public ActionType ActionType { get; private set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        public List<object> Parameters { get; private set; }

        /// <summary>
        /// Gets the Action Time.
        /// </summary>
        /// <value>
        /// ActionTime - The timestamp at which notification/command was issued.
        /// </value>
        public DateTime ActionTime { get; private set; }

        /// <summary>
        /// Gets the IsCommand.
        /// </summary>
        /// <value>
        /// if notification pass param as false else pass param is true.
        /// </value>
        public bool IsCommand { get; private set; }

        /// <summary>
        /// Gets the queue action key.
        /// </summary>
        /// <value>
        /// The queue action key.
        /// </value>
        public string QueueActionKey
        {
            get
            {
                // Parameters must not be null here. Each parameter adds its ToString text after a
                // separator and its length, and a null parameter adds an empty text.
                StringBuilder sb = new StringBuilder();
                sb.Append(ActionType);
                foreach (object parameter in Parameters)
                {
                    string text = Convert.ToString(parameter) ?? string.Empty;
                    sb.Append('|').Append(text.Length).Append(':').Append(text);
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with the current <see cref="System.Object" />.</param>
        /// <returns>true if the specified <see cref="System.Object" /> is equal to the current
        /// <see cref="System.Object" />; otherwise, false.</returns>
        public override bool Equals(Object obj)
        {
            bool returnValue = false;
            if (obj != null)
            {
                if (ReferenceEquals(this, obj))
                {
                    returnValue = true;
                }
                else if (obj is QueueAction)
                {
                    returnValue = Equals((QueueAction)obj);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Determines whether the specified <see cref="QueueAction" /> is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="QueueAction" /> to compare with this instance.</param>
        /// <returns><c>true</c> if the specified <see cref="QueueAction" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool Equals(QueueAction other)
        {
            bool returnValue = false;
            // The cast to object makes this check skip the overloaded == operator, which would
            // call back into Equals and recurse.
            if ((object)other != null)
            {
                if (ReferenceEquals(this, other))
                {
                    returnValue = true;
                }
                else
                {
                    // ActionTime is left out, so the same action issued at two different times
                    // counts as a duplicate. Parameters are compared by their text form, not by
                    // type or reference.
                    returnValue = other.QueueActionKey == this.QueueActionKey && other.IsCommand.Equals(this.IsCommand);
                }
            }

            return returnValue;
        }

        public override int GetHashCode()
        {
            // ActionTime stays out of the hash, matching Equals. Entries that are equal have the
            // same key and flag, so they always get the same hash. The null guard lets hashing
            // work without Parameters, unlike Equals.
            return (ActionType.GetHashCode() * 397 ^ (Parameters != null ? QueueActionKey.GetHashCode() : 0)) * 397 ^ IsCommand.GetHashCode();
        }

        public static bool operator ==(QueueAction left, QueueAction right)
        {
            // Object.Equals handles a null on either side before it calls the Equals override, so
            // comparing with null never throws.
            return Object.Equals(left, right);
        }

        public static bool operator !=(QueueAction left, QueueAction right)
        {
            return !Object.Equals(left, right);
        }
    }
}
