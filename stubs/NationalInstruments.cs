// Stand-in for National Instruments Measurement Studio, which no registry serves: only the
// types that uctrlScope uses, so that the library builds and runs without it. Switch is a plain
// toggle button, not NI's drawn switch.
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
    // A two-state switch, drawn as a toggle button; StateChanged fires on each change of state.
    public class Switch : System.Windows.Forms.CheckBox
    {
        public event EventHandler<ActionEventArgs> StateChanged;

        public Switch()
        {
            Appearance = System.Windows.Forms.Appearance.Button;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (StateChanged != null) StateChanged(this, new ActionEventArgs());
        }
    }
}

namespace NationalInstruments.Analysis.SignalGeneration
{
}
