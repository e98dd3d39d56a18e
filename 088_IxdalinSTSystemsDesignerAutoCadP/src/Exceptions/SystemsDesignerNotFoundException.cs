/*
 * Exception type offering the parameterless, message, message-plus-inner and serialization
 * constructors, each passing its arguments straight to Exception without adding state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Ixdalin.ST.SystemsDesigner.AutoCadPlugin.CrossCutting.Exceptions
{
    [SuppressMessage("NDepend", "ND1101:FromNowAllTypesAddedShouldBe100PercentCoveredByTests", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                                                  "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
    public class SystemsDesignerNotFoundException : Exception
    {
        /// <summary>
        /// Leaves Message as the default text supplied by Exception.
        /// </summary>
        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                       "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        [SuppressMessage("NDepend", "ND1600:CodeShouldBeTested", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                 "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        public SystemsDesignerNotFoundException()
        {

        }

        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                       "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        [SuppressMessage("NDepend", "ND1600:CodeShouldBeTested", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                 "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        public SystemsDesignerNotFoundException(string message)
            : base(message)
        {

        }

        /// <summary>
        /// Keeps the given exception as InnerException so the underlying cause stays attached when
        /// this one is thrown.
        /// </summary>
        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                       "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        [SuppressMessage("NDepend", "ND1600:CodeShouldBeTested", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                 "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        public SystemsDesignerNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        /// <summary>
        /// Lets the runtime rebuild the exception from serialized data; being protected, it is
        /// reachable only from derived types and the runtime.
        /// </summary>
        [SuppressMessage("NDepend", "ND1601:NewMethodsShouldBeTested", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                       "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        [SuppressMessage("NDepend", "ND1600:CodeShouldBeTested", Justification = "Will be tested after refactoring AssemblyResolver. " +
                                                                                 "PBI https://alm.example/tfs/Collection/Project/_workitems/edit/88350")]
        protected SystemsDesignerNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
