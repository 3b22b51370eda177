/*
 * Builds synthetic traces of trapezoid pulses and checks how rtcaScope names and places each group
 * a selection asks for. The groups are Mode S reply preambles, ATCRBS interrogations with pulses
 * missing, Mode S interrogations with P6 phase reversals, ATCRBS replies and their framing, and
 * the DME frequency readout. Each case runs getNoiseFloor then measureWF, and keeps only entries
 * with nonzero width, so pulseDataArray's order fixes the order compared. Expected names come from
 * PulseData.clean itself, so the tests check the chosen index rather than a spelling.
 */
using System;
using System.Linq;
using uctrlScope;
using Xunit;
using E = uctrlScope.ePulseMeasurement;

namespace uctrlScope.Tests
{
    public class PulseGroupTests
    {
        // 4000 samples on a -24 dB floor; pulses at 0 dB with 5-sample linear edges, given as
        // (start, width) pairs in ns from sample 1000.
        static double[] trace(params int[] startWidthNs)
        {
            // Sample 1000 is time 0 and each sample is 10 ns. For example, a start of -2000 ns
            // lands at sample 800.
            double[] data = Enumerable.Repeat(-24.0, 4000).ToArray();
            for (int k = 0; k < startWidthNs.Length; k += 2)
            {
                // For example, the pair (1000, 500) covers samples 1100 to 1149. The ramp reaches
                // 0 dB 5 samples in from each end.
                int start = 1000 + startWidthNs[k] / 10, end = start + startWidthNs[k + 1] / 10;
                for (int i = start; i < end; i++)
                    data[i] = -24 + 24 * Math.Min(Math.Min(i - start, end - 1 - i) / 5.0, 1.0);
            }
            return data;
        }

        // Runs getNoiseFloor and measureWF as a host does; returns the measured pulses.
        static rtcaScope.PulseData[] measure(rtcaScope scope, E selection, double[] data)
        {
            scope.dataCh1 = scope.dataCh2 = data;
            scope.getNoiseFloor();
            Assert.True(scope.measureWF((int)selection));
            // An entry with width 0 counts as not found, so only detected pulses remain, in array
            // order.
            return scope.pulseDataArray.Where(pd => pd.width != 0).ToArray();
        }

        // The name that the control's own table gives a pulse.
        static string nameOf(E pulse)
        {
            rtcaScope.PulseData pd = new rtcaScope.PulseData();
            // clean on a fresh entry fills pulseIdx and name from the index alone.
            pd.clean((int)pulse);
            return pd.name;
        }

        static void assertGroup(rtcaScope.PulseData[] pulses, E[] names, int[] positions)
        {
            // Indexes and names must match in order. Positions need only fall within 30 ns of the
            // expected value.
            Assert.Equal(names.Select(n => (int)n), pulses.Select(pd => pd.pulseIdx));
            Assert.Equal(names.Select(nameOf), pulses.Select(pd => pd.name));
            for (int i = 0; i < positions.Length; i++)
                Assert.InRange(pulses[i].pos, positions[i] - 30, positions[i] + 30);
        }

        [Fact]
        public void ModeSReplyPreambleIsNamedOnlyWithP3TwoAndAHalfMicrosecondsAfterP2()
        {
            // P3 starts 2500 ns after P2, so all four pulses must be named as a Mode S reply
            // preamble.
            rtcaScope.PulseData[] pulses = measure(new rtcaScope(), E.P1MS_1090, trace(0, 500, 1000, 500, 3500, 500, 4500, 500));
            assertGroup(pulses, new[] { E.P1MS_1090, E.P2MS_1090, E.P3MS_1090, E.P4MS_1090 }, new[] { 0, 1000, 3500, 4500 });

            // With P3 only 2000 ns after P2, four pulses are still found, but none may carry a
            // Mode S Reply name.
            pulses = measure(new rtcaScope(), E.P1MS_1090, trace(0, 500, 1000, 500, 3000, 500, 4500, 500));
            Assert.Equal(4, pulses.Length);
            Assert.DoesNotContain(pulses, pd => pd.name.Contains("Mode S Reply"));
        }

        [Theory]
        [InlineData(new[] { -2000, 0, 2000, 8000, 10000 }, new[] { E.S1MC_1030, E.P1MC_1030, E.P2MC_1030, E.P3MC_1030, E.P4MC_1030 })]
        [InlineData(new[] { -2000, 0, 2000, 8000 }, new[] { E.S1MC_1030, E.P1MC_1030, E.P2MC_1030, E.P3MC_1030 })]
        [InlineData(new[] { -2000, 0, 8000, 10000 }, new[] { E.S1MC_1030, E.P1MC_1030, E.P3MC_1030, E.P4MC_1030 })]
        [InlineData(new[] { 0, 2000, 8000, 10000 }, new[] { E.P1MC_1030, E.P2MC_1030, E.P3MC_1030, E.P4MC_1030 })]
        [InlineData(new[] { 0, 8000, 10000 }, new[] { E.P1MC_1030, E.P3MC_1030, E.P4MC_1030 })]
        [InlineData(new[] { -2000, 0, 8000 }, new[] { E.S1MC_1030, E.P1MC_1030, E.P3MC_1030 })]
        [InlineData(new[] { 0, 2000, 8000 }, new[] { E.P1MC_1030, E.P2MC_1030, E.P3MC_1030 })]
        [InlineData(new[] { 0, 8000 }, new[] { E.P1MC_1030, E.P3MC_1030 })]
        public void AtcrbsInterrogationIsNamedFromTheSpacingOfThePulsesPresent(int[] startsNs, E[] names)
        {
            // Each start becomes an 800 ns pulse. The cases drop S1, P2 or P4 in turn, so names
            // must follow from spacing alone. For example, in { 0, 8000 } the second pulse is P3.
            double[] data = trace(startsNs.SelectMany(start => new[] { start, 800 }).ToArray());
            rtcaScope.PulseData[] pulses = measure(new rtcaScope(), E.P1MC_1030, data);
            // Positions are relative to the first pulse present, the sync pulse.
            assertGroup(pulses, names, startsNs.Select(start => start - startsNs[0]).ToArray());
        }

        [Fact]
        public void ModeSInterrogationMeasuresTheThirdPulseAsP6WithItsPhaseReversal()
        {
            rtcaScope scope = new rtcaScope();
            // P1 and P2 are 800 ns each, followed by a 16250 ns P6 at 3500 ns. The dip sits at
            // sample 1000 + 350 + 125 = 1475, 6 dB deep at its centre and 2 dB shallower per
            // sample.
            double[] data = trace(0, 800, 2000, 800, 3500, 16250);
            int dip = 1000 + 350 + 125;
            for (int i = -3; i <= 3; i++) data[dip + i] -= 6 - 2 * Math.Abs(i);

            rtcaScope.PulseData[] pulses = measure(scope, E.P6MS_1030, data);

            assertGroup(pulses, new[] { E.P1MS_1030, E.P2MS_1030, E.P6MS_1030_Rise }, new[] { 0, 2000, 3500 });
            // P6's width must survive the dip. SPR 0 must be found within 2 samples of it, with a
            // positive width.
            Assert.InRange(pulses[2].width, 16000, 16250);
            Assert.InRange(scope.SPRpositions[0], dip - 2, dip + 2);
            Assert.True(scope.SPRwidths[0] > 0);
        }

        [Fact]
        public void LaterSprSlotOfADroopingP6IsMeasuredAtTheLevelBlendedTowardPowerR()
        {
            rtcaScope scope = new rtcaScope();
            // P1, P2 and a P6 that droops 8 dB, with phase reversals at samples 875 and 1400.
            double[] data = trace(-6000, 800, -4000, 800, -2500, 16250);
            // P6 spans samples 750 (1000 - 250) to 2374, and its level falls linearly by up to 8
            // dB across that span.
            for (int i = 750; i < 2375; i++) data[i] -= 8.0 * (i - 750) / 1625;
            // Each dip is 8 dB deep at its centre and 1 dB shallower per sample, out to 7 samples.
            foreach (int dip in new[] { 875, 1400 })
                for (int i = -7; i <= 7; i++) data[dip + i] -= 8 - Math.Abs(i);

            measure(scope, E.P6MS_1030, data);

            // Slots start 25 samples apart from 50 after SPR 0; the dip at 1400 is the 20th. At
            // 1399 / 1425 of the way from powerF (-0.3) to powerR (-7.7), less 2 dB, it is 3.3
            // samples wide; it never climbs back to powerF - 2.
            Assert.Equal(874, scope.SPRpositions[0]);
            // 874 + 50 + 19 × 25 = 1399, so slot 20 lands on the second dip.
            Assert.Equal(1399, scope.SPRpositions[20]);
            Assert.InRange(scope.SPRwidths[20], 30, 36);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AtcrbsReplyIsNamedByBinAndNeedsBothFramingPulses(bool withF2)
        {
            // Starts are in ns and every pulse is 450 ns wide. Without F2 the remaining pulses are
            // still named, but atcrbsReplyIntegrity must come out false.
            int[] starts = withF2 ? new[] { 0, 2900, 10150, 13050, 20300, 24650 } : new[] { 0, 2900, 10150, 13050, 24650 };
            E[] names = withF2 ? new[] { E.F1, E.A1, E.ATCRBS_X, E.D1, E.F2, E.ATCRBS_SPI } : new[] { E.F1, E.A1, E.ATCRBS_X, E.D1, E.ATCRBS_SPI };
            rtcaScope scope = new rtcaScope();

            rtcaScope.PulseData[] pulses = measure(scope, E.F1, trace(starts.SelectMany(start => new[] { start, 450 }).ToArray()));

            assertGroup(pulses, names, starts);
            Assert.Equal(withF2, scope.atcrbsReplyIntegrity);
        }

        [Theory]
        [InlineData(3, true, 1035, 1034.75)]
        [InlineData(7, false, 1035, 1035.25)]
        [InlineData(5, true, 1030, 1030.25)]
        [InlineData(0, true, 1090, 1090.25)]
        public void NominalFrequencyAndDeviationFollowTheFilter(int filterParm, bool dmeFreqNegative, double nominal, double freq)
        {
            rtcaScope scope = new rtcaScope();
            // frqready must be true for a frequency to be set. The last test shows the value is
            // held when it is false.
            scope.objIts.frqready = true;
            scope.filterParm = filterParm;
            scope.dmeCh = 10;
            scope.dmeFreqNegative = dmeFreqNegative;
            // With dmeCh 10, filters 3 and 7 expect a nominal 1035. The 0.25 deviation is
            // subtracted when dmeFreqNegative is set and added otherwise. Filter 5 gives 1030 and
            // filter 0 gives 1090, and both add 0.25 even with the flag set.
            scope.undersampledFrqDev[0] = 0.25;

            measure(scope, E.DME_X_P1, scope.dmeGenerator(true, 10, 30));

            Assert.Equal(nominal, scope.selectedPulseData.nominalFreq);
            Assert.Equal(freq, scope.selectedPulseData.freq, 6);
        }

        [Fact]
        public void FrequencyIsAveragedUntilTheDmeChannelChangesAndHeldWhenNotReady()
        {
            rtcaScope scope = new rtcaScope();
            double[] data = scope.dmeGenerator(true, 10, 30);
            // The reference is taken before measuring. Later asserts read it, so they rely on
            // selectedPulseData staying the same object across measurements.
            rtcaScope.PulseData selected = scope.selectedPulseData;
            scope.objIts.frqready = true;
            scope.filterParm = 3;
            scope.dmeCh = 37;
            scope.undersampledFrqDev[0] = 0.5;
            scope.dmeFreqNegative = true;

            // dmeCh 37 with filter 3 gives a nominal 1062, so freq is 1062 - 0.5 = 1061.5.
            // freqError is the deviation times 1000, here -500.
            measure(scope, E.DME_X_P1, data);
            Assert.Equal(1061.5, selected.freq, 6);
            Assert.Equal(-500, selected.freqError());

            scope.dmeFreqNegative = false;
            measure(scope, E.DME_X_P1, data);
            scope.undersampledFrqDev[0] = 0.1;
            // The next two measurements give raw values of 1062.5 and 1062.1, and freq is expected
            // at their mean while dmeCh stays at 37.
            measure(scope, E.DME_X_P1, data);
            Assert.Equal((1062.5 + 1062.1) / 2, selected.freq, 6);

            scope.dmeCh = 40;
            // Changing dmeCh restarts the average. Nominal 1065 + 0.1 = 1065.1 is taken raw, and
            // freqError is +100.
            measure(scope, E.DME_X_P1, data);
            Assert.Equal(1065.1, selected.freq, 6);
            Assert.Equal(100, selected.freqError());

            scope.objIts.frqready = false;
            scope.undersampledFrqDev[0] = 0.9;
            // With frqready false, freq holds 1065.1 despite the new 0.9 deviation, and emaFreq
            // reads 0.
            measure(scope, E.DME_X_P1, data);
            Assert.Equal(1065.1, selected.freq, 6);
            Assert.Equal(0, scope.emaFreq);
        }
    }
}
