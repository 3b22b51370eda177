/*
 * Pins the arithmetic of rtcaScope.PulseData and the defaults of cIts and pDSTSet. The PulseData
 * tests trace several behaviours: Update's running average over a window of 2, the averaging flags
 * that make a field copy the raw reading instead, and clean's reset and index folding. They also
 * cover updateFreq, the extreme-value tracking and the flag round trip. DefaultsTests gives every
 * field a non-default value, calls defaults, then checks which fields are restored and which keep
 * their value.
 */
using uctrlScope;
using Xunit;

namespace uctrlScope.Tests
{
    public class PulseDataTests
    {
        // One reading with every value set to v.
        static rtcaScope.PulseData reading(int v)
        {
            rtcaScope.PulseData pd = new rtcaScope.PulseData();
            pd.powerF = pd.powerR = v;
            pd.pos = pd.posDfDataRiseEdge = pd.width = pd.riseT = pd.fallT = v;
            return pd;
        }

        static void assertValues(rtcaScope.PulseData pd, int power, int pos, int width)
        {
            // Fields are grouped so that one Assert.Equal covers both powers, another both
            // positions, and a third width together with rise and fall time.
            Assert.Equal(new double[] { power, power }, new[] { pd.powerF, pd.powerR });
            Assert.Equal(new[] { pos, pos }, new[] { pd.pos, pd.posDfDataRiseEdge });
            Assert.Equal(new[] { width, width, width }, new[] { pd.width, pd.riseT, pd.fallT });
        }

        static rtcaScope.PulseData windowOf2()
        {
            rtcaScope.PulseData pd = new rtcaScope.PulseData();
            // A window of 2 for power, position and width keeps each averaging step small enough
            // to trace by hand.
            pd.emaCnstPwr = pd.emaCnstPos = pd.emaCnstWid = 2;
            return pd;
        }

        [Fact]
        public void UpdateTakesTheFirstNonzeroReadingWholeThenAveragesOverTheWindow()
        {
            rtcaScope.PulseData pd = windowOf2();

            // Update returns true for the all-zero reading and the values stay 0. The next nonzero
            // reading is then taken whole rather than averaged with the zeros.
            Assert.True(pd.Update(reading(0), false));
            assertValues(pd, 0, 0, 0);
            pd.Update(reading(10), false);
            assertValues(pd, 10, 10, 10);
            // With a window of 2, a reading of 20 leaves the values at 10. A following 30 then
            // gives 25, the mean of 20 and 30.
            pd.Update(reading(20), false);
            assertValues(pd, 10, 10, 10);
            pd.Update(reading(30), false);
            assertValues(pd, 25, 25, 25);
        }

        [Theory]
        [InlineData(8, 30, 30, 25)]
        [InlineData(4 | 32, 25, 25, 30)]
        public void UpdateCopiesWhereTheFlagIsOffAndRiseAndFallFollowWidth(int flags, int power, int pos, int width)
        {
            rtcaScope.PulseData pd = windowOf2();
            // Only fields whose averaging bit is set are averaged. With 8 alone, power and
            // position copy the last reading (30) while width averages to 25. With 4 | 32 it is
            // the reverse. In both cases rise and fall times match width.
            pd.setAvgFlags(flags);

            pd.Update(reading(10), false);
            pd.Update(reading(20), false);
            pd.Update(reading(30), false);

            assertValues(pd, power, pos, width);
        }

        [Fact]
        public void CleanDropsTheOldRiseAndFallReadings()
        {
            rtcaScope.PulseData pd = new rtcaScope.PulseData();
            // Three readings of 100 fill the history at the default window sizes.
            for (int i = 0; i < 3; i++) pd.Update(reading(100), false);

            // After clean, two readings of 40 must give exactly 40 everywhere, including rise and
            // fall. So no earlier 100 may survive in any average.
            pd.clean((int)ePulseMeasurement.P1MC_1030);
            Assert.True(pd.isClean());
            pd.Update(reading(40), false);
            pd.Update(reading(40), false);

            assertValues(pd, 40, 40, 40);
        }

        [Theory]
        [InlineData(24, 24, "P2 MODE S Interrogation")]
        [InlineData(26, 25, "P6 MODE S Interrogation")]
        [InlineData(31, 31, "DME X P1")]
        public void CleanFoldsIndexes26To28IntoP6(int pIdx, int pulseIdx, string name)
        {
            rtcaScope.PulseData pd = reading(10);
            // freq is set here so the test can show that clean zeroes it.
            pd.freq = 1030;

            // Per the test name, indexes 26 to 28 fold into 25 (P6). The cases check 26, plus 24
            // and 31 on either side, which keep their own index.
            pd.clean(pIdx);

            Assert.Equal(pulseIdx, pd.pulseIdx);
            Assert.Equal(name, pd.name);
            Assert.True(pd.isClean());
            Assert.Equal(0, pd.freq);
        }

        [Fact]
        public void UpdateFreqBypassesAveragesOverItsWindowOrTakesTheRawValue()
        {
            rtcaScope.PulseData pd = new rtcaScope.PulseData();
            pd.emaCnstFreq = 2;

            // With 1.0 as the second argument the value is taken raw (1000). At 0.3, readings of
            // 10 then 20 give 15, so the bypassed 1000 never enters the window. A further 30 then
            // gives 25.
            pd.updateFreq(1000, 1.0);
            Assert.Equal(1000, pd.freq);
            pd.updateFreq(10, 0.3);
            pd.updateFreq(20, 0.3);
            Assert.Equal(15, pd.freq);
            pd.updateFreq(30, 0.3);
            Assert.Equal(25, pd.freq);

            // A window of 1 makes the averaged value equal the raw one.
            pd.emaCnstFreq = 1;
            pd.updateFreq(50, 0.3);
            Assert.Equal(50, pd.freq);
        }

        [Fact]
        public void ExtremesWidenAndFrequencyOnlyWhenReady()
        {
            rtcaScope.PulseData pd = new rtcaScope.PulseData();
            pd.powerF = 5; pd.pos = 100; pd.width = 30; pd.freq = 1030;
            // With false, freqXtr is left untouched. Only the second call, with true, records
            // 1031, as both its min and its max.
            pd.updateMaxMin(false);
            pd.powerF = 7; pd.pos = 50; pd.width = 40; pd.freq = 1031;
            pd.updateMaxMin(true);

            Assert.Equal(new double[] { 5, 7 }, pd.powerXtr);
            Assert.Equal(new[] { 50, 100 }, pd.posXtr);
            Assert.Equal(new[] { 30, 40 }, pd.widthXtr);
            Assert.Equal(new double[] { 1031, 1031 }, pd.freqXtr);

            // The reset puts each minimum high and each maximum low, so the next update overwrites
            // both ends.
            pd.resetMaxMin();
            Assert.Equal(new double[] { 200, -200 }, pd.powerXtr);
            Assert.Equal(new[] { 1000000, -1000000 }, pd.posXtr);
            Assert.Equal(new[] { 1000000, -1000000 }, pd.widthXtr);
            Assert.Equal(new double[] { 10000, 0 }, pd.freqXtr);

            // A P6 entry tracks the DF data rise edge as its position.
            pd.pulseIdx = 25; pd.posDfDataRiseEdge = 777;
            // Both ends become 777 because the reset left them at their start values.
            pd.updateMaxMin(false);
            Assert.Equal(new[] { 777, 777 }, pd.posXtr);
        }

        [Fact]
        public void AvgFlagsRoundTripBits4To32Only()
        {
            rtcaScope.PulseData pd = new rtcaScope.PulseData();
            foreach (int bit in new[] { 4, 8, 16, 32 })
            {
                pd.setAvgFlags(bit);
                Assert.Equal(bit, pd.getAvgFlags());
            }
            // 127 sets bits 1 through 64. Only 4, 8, 16 and 32 survive, and 4 + 8 + 16 + 32 = 60.
            pd.setAvgFlags(127);
            Assert.Equal(60, pd.getAvgFlags());
        }
    }

    public class DefaultsTests
    {
        [Fact]
        public void ItsDefaultsRestoreAllButPortVersionAndSetItsFlag()
        {
            // Every field gets a non-default value first, so the checks can tell restored fields
            // from kept ones.
            rtcaScope.cIts its = new rtcaScope.cIts();
            its.mode = its.signalType = its.pulse = its.port = its.antenna = its.ws = its.spr = its.aa = its.quadrant = its.triggerlevel = 7;
            its.syncpulse = its.dataformat = 7;
            its.ready = its.wasset = its.frqready = its.RGSPhaseContinuosMode = its.RGSPhaseContinuousModeOneCycle = its.frqValid = true;
            its.InstMode = false;
            its.cmdport = 5;
            its.doingsetits = true;
            its.RGSEmulatorVersion = (TPGEUtilities.eRGS2000Versions)3;

            its.defaults();

            // defaults is expected to set pulse to 19, aa to 1 and triggerlevel to 480, zero the
            // rest, clear the boolean flags and set InstMode to true.
            Assert.Equal(new[] { 0, 0, 19, 0, 0, 0, 0, 1, 0, 480 }, new[] { its.mode, its.signalType, its.pulse, its.port, its.antenna, its.ws, its.spr, its.aa, its.quadrant, its.triggerlevel });
            Assert.Equal(new byte[] { 0, 0 }, new[] { its.syncpulse, its.dataformat });
            Assert.Equal(new[] { false, false, false, false, false, false, true }, new[] { its.ready, its.wasset, its.frqready, its.RGSPhaseContinuosMode, its.RGSPhaseContinuousModeOneCycle, its.frqValid, its.InstMode });
            // cmdport and RGSEmulatorVersion keep what was set. doingsetits is true afterwards.
            Assert.Equal(5, its.cmdport);
            Assert.True(its.doingsetits);
            Assert.Equal(3, (int)its.RGSEmulatorVersion);
        }

        [Fact]
        public void DstDefaultsRestoreEveryField()
        {
            rtcaScope.pDSTSet dst = new rtcaScope.pDSTSet();
            dst.Ch1Src = dst.Ch2Src = dst.Filter = 1;
            dst.Scope = 1;

            dst.defaults();

            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF }, new[] { dst.Ch1Src, dst.Ch2Src, dst.Filter });
            Assert.Equal(0x0FFFFFFF, dst.Scope);
        }
    }
}
