// Stand-in for the maker's Raltanex.Utils.ThreadingDelegates.NTimeInvoker, written for this program.
using System;

namespace Raltanex.Utils.ThreadingDelegates
{
    /// <summary>
    /// Runs the given action on every Nth call of Invoke.
    /// </summary>
    public class NTimeInvoker
    {
        private readonly int n;
        private int calls;

        public NTimeInvoker(int n)
        {
            this.n = n;
        }

        public void Invoke(Action action)
        {
            if (++calls % n == 0)
                action();
        }
    }
}
