// Stand-in for National Instruments Measurement Studio, which no registry serves: only the
// types that uctrlScope uses, so that the library builds and runs without it.
using System;

namespace NationalInstruments.UI
{
    public class ActionEventArgs : EventArgs
    {
    }

    public class AfterChangeNumericValueEventArgs : EventArgs
    {
    }
}

namespace NationalInstruments.UI.WindowsForms
{
}

namespace NationalInstruments.Analysis.SignalGeneration
{
}
