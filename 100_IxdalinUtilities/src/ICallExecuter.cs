/*
 * Executes an action, or a function whose result it returns.
 */
using System;

namespace Ixdalin.Utilities
{
    public interface ICallExecuter
    {
        void Execute(Action operation);

        TResult Execute<TResult>(Func<TResult> function);
    }
}
