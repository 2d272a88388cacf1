// Stand-in for the maker's MeltaRel.Common library: the runtime error thrown by the library.
using System;

namespace MeltaRel.Common.Exceptions
{
    public class RuntimeError : Exception
    {
        public RuntimeError(string message)
            : base(message)
        {
        }
    }
}
