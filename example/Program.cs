/*
 * Shows the rtcaScope control in a window, with a measurement printed to the console first. Every
 * event the control raises is wired to print its own name. A generated DME X trace is then loaded
 * into both channels and measured before any window exists. The first two pulse entries and
 * channel 1's noise floor are printed, and only then is the control put on a form and the message
 * loop started.
 */
using System;
using System.Windows.Forms;
using uctrlScope;

namespace example
{
    // Hosts rtcaScope on a form, prints each event it raises and measures a DME X trace.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            rtcaScope scope = new rtcaScope();
            scope.Dock = DockStyle.Fill;
            scope.scope_measurement_switched += (sender, e) => Console.WriteLine("scope_measurement_switched");
            scope.normal_single_switched += (sender, e) => Console.WriteLine("normal_single_switched");
            scope.rising_falling_switched += (sender, e) => Console.WriteLine("rising_falling_switched");
            scope.Top_Bottom_switched += (sender, e) => Console.WriteLine("Top_Bottom_switched");
            scope.single_shot += () => Console.WriteLine("single_shot");
            scope.saveWF1 += () => Console.WriteLine("saveWF1");
            scope.saveWF2 += () => Console.WriteLine("saveWF2");
            scope.delWF += () => Console.WriteLine("delWF");
            scope.blkCntChanged += () => Console.WriteLine("blkCntChanged");
            scope.sourceSelectedCh1 += (sender, e) => Console.WriteLine("sourceSelectedCh1");
            scope.sourceSelectedCh2 += (sender, e) => Console.WriteLine("sourceSelectedCh2");
            scope.sourceSelectedTrig += (sender, e) => Console.WriteLine("sourceSelectedTrig");
            scope.enabledCh1 += (sender, e) => Console.WriteLine("enabledCh1");
            scope.enabledCh2 += (sender, e) => Console.WriteLine("enabledCh2");

            // Both channels get the same generated trace.
            scope.dataCh1 = scope.dataCh2 = scope.dmeGenerator(true, 10, 30);
            // The noise floor is taken before measuring, the same order the tests' measure helper
            // follows. noiseFloor1, printed below, comes from this step.
            scope.getNoiseFloor();
            // measureWF takes the selection as an int and returns whether a measurement was made.
            // The tests expect true for this trace.
            Console.WriteLine("measureWF(DME X): " + scope.measureWF((int)ePulseMeasurement.DME_X_P1));
            for (int i = 0; i < 2; i++)
            {
                // With the DME X selection, entries 0 and 1 are the pulse pair. The tests expect
                // them named DME X P1 and DME X P2, about 12000 ns apart and 2800 to 3200 ns wide.
                rtcaScope.PulseData pd = scope.pulseDataArray[i];
                Console.WriteLine(pd.name + ": pos " + pd.pos + " ns, width " + pd.width + " ns, powerF " + pd.powerF.ToString("F2") + " dB");
            }
            Console.WriteLine("noiseFloor1: " + scope.noiseFloor1 + " dB");

            Form form = new Form();
            form.Text = "uctrlScope example";
            // The client area takes the control's own size, which its designer layout sets to 520
            // by 144.
            form.ClientSize = scope.Size;
            form.Controls.Add(scope);
            // Application.Run blocks until the form closes, so the event lines printed after this
            // point come only from user interaction.
            Application.Run(form);
        }
    }
}
