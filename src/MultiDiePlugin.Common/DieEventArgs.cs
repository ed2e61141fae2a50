/*
 * Event data that names one die by number and label; the constructor sets both, and they can't
 * change afterwards.
 */
using System;

namespace MultiDiePlugin.Common
{
    public class DieEventArgs : EventArgs
    {
        public DieEventArgs(int dieNumber, string label)
        {
            DieNumber = dieNumber;
            Label = label;
        }

        public int DieNumber { get; }

        public string Label { get; }
    }
}
