/*
 * Drives rtcaScope's measurement end to end on synthetic traces. A generated DME X trace must
 * yield a named pulse pair. getNoiseFloor must find each channel's floor and noise amplitude while
 * ignoring a pulse. A trace ending at -30 must give no measurement. Measuring with DF_FRAMEDATA
 * must leave earlier pulse results in place. Parallel test runs are switched off for the whole
 * assembly because every test creates Forms controls.
 */
using System.Linq;
using uctrlScope;
using Xunit;

// Windows Forms under Mono is not safe to use from several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace uctrlScope.Tests
{
    public class MeasureTests
    {
        [Fact]
        public void DmeXPairIsNamedTwelveMicrosecondsApart()
        {
            rtcaScope scope = new rtcaScope();
            scope.dataCh1 = scope.dataCh2 = scope.dmeGenerator(true, 10, 30);
            scope.getNoiseFloor();

            Assert.True(scope.measureWF((int)ePulseMeasurement.DME_X_P1));

            rtcaScope.PulseData p1 = scope.pulseDataArray[0], p2 = scope.pulseDataArray[1];
            Assert.Equal("DME X P1", p1.name);
            Assert.Equal("DME X P2", p2.name);
            // P2 is expected 12000 ns after P1, within 100 ns.
            Assert.InRange(p2.pos - p1.pos, 11900, 12100);
            Assert.InRange(p1.width, 2800, 3200);
            Assert.InRange(p2.width, 2800, 3200);
            Assert.InRange(p1.powerF, 9, 11);
        }

        [Fact]
        public void NoiseFloorIsFoundPerChannelWithoutThePulses()
        {
            rtcaScope scope = new rtcaScope();
            // Floors at -40 and -60, each sample 1 dB off the floor, and a pulse on channel 2.
            scope.dataCh1 = Enumerable.Range(0, 4000).Select(i => i % 20 < 10 ? -41.0 : -39.0).ToArray();
            // Samples 500 to 599 sit at 0 dB. A mean that counted them could not land on exactly
            // -60, so the expected floor shows the pulse is left out of the estimate.
            scope.dataCh2 = Enumerable.Range(0, 4000).Select(i => i >= 500 && i < 600 ? 0.0 : i % 20 < 10 ? -61.0 : -59.0).ToArray();

            scope.getNoiseFloor();

            Assert.Equal(-40, scope.noiseFloor1, 6);
            Assert.Equal(-60, scope.noiseFloor2, 6);
            // Every sample is 1 dB off its floor, so both channels expect a noise amplitude of
            // exactly 1.
            Assert.Equal(1, scope.noiseAmplitude1, 6);
            Assert.Equal(1, scope.noiseAmplitude2, 6);
            Assert.Equal(scope.noiseFloor1, scope.lowThreshold1);
            Assert.Equal(scope.noiseFloor2, scope.lowThreshold2);
        }

        [Fact]
        public void TraceEndingBelowMinus25HasNoPulse()
        {
            rtcaScope scope = new rtcaScope();
            scope.dataCh1 = scope.dataCh2 = scope.dmeGenerator(true, 10, 30);
            // Lowering only the last sample must make measureWF return false, even without
            // getNoiseFloor having run.
            scope.dataCh1[3999] = -30;

            Assert.False(scope.measureWF((int)ePulseMeasurement.DME_X_P1));
        }

        [Fact]
        public void ErrorGeneratorSelectionLeavesPulsesUntouched()
        {
            rtcaScope scope = new rtcaScope();
            scope.dataCh1 = scope.dataCh2 = scope.dmeGenerator(true, 10, 30);
            // This first measurement only fills pulseDataArray as a baseline for the comparison
            // below.
            scope.measureWF((int)ePulseMeasurement.DME_X_P1);
            string[] names = scope.pulseDataArray.Select(pd => pd.name).ToArray();
            int[] positions = scope.pulseDataArray.Select(pd => pd.pos).ToArray();

            // DF_FRAMEDATA must still report success while keeping every name and position from
            // the DME measurement.
            Assert.True(scope.measureWF((int)ePulseMeasurement.DF_FRAMEDATA));

            Assert.Equal(names, scope.pulseDataArray.Select(pd => pd.name));
            Assert.Equal(positions, scope.pulseDataArray.Select(pd => pd.pos));
        }
    }
}
