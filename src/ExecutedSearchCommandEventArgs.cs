/*
 * Event data carrying one integer command code, set once in the constructor and exposed read-only.
 */
using System;

namespace QBSearchUI
{
    public class ExecutedSearchCommandEventArgs : EventArgs
    {
        readonly int _command;
        public ExecutedSearchCommandEventArgs(int command)
        {
            _command = command;
        }

        public int Command
        {
            get { return _command; }
        }
    }
}
