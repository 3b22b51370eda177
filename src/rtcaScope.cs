/*
 * A WinForms user control that shows scope controls, passes their events on to the host, and
 * measures pulses in sampled channel data. The host fills dataCh1, dataCh2 and the settings
 * fields, then calls getNoiseFloor or measureWF and reads the results from public fields such as
 * pulseDataArray, selectedPulseData, the noise fields and the SPR arrays. measureWF copies the
 * start of channel 1 and finds pulses through PulseCenterPositions and findEdges. It then times
 * each pulse in measurePulse, derives a frequency, and finally names the pulses and makes their
 * positions relative in pulseNaming. The span field, which measureWF sets, controls both the edge
 * search and the power windows, so it must be chosen before those helpers run. dmeGenerator
 * separately builds a synthetic two-pulse trace from gaussian.
 */
using System;
using System.Windows.Forms;
using TPGEUtilities;
using NationalInstruments.UI.WindowsForms;
using NationalInstruments.UI;
using System.Data.SqlClient;

using System.Collections.Generic;
using System.Linq;
using NationalInstruments.Analysis.SignalGeneration;

namespace uctrlScope
{
    public partial class rtcaScope : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Fills the three combo boxes from enum names, which Enum.GetNames returns ordered by
        /// underlying value, so a SelectedIndex is the position of a name in that order.
        /// InitializeComponent runs first because the combo box fields are used right after it.
        /// </summary>
        public rtcaScope()
        {
            InitializeComponent();
            cboSrcCh1.Items.AddRange(Enum.GetNames(typeof(eSourcesChannel)));
            cboSrcCh2.Items.AddRange(Enum.GetNames(typeof(eSourcesChannel)));
            cboTrigSrc.Items.AddRange(Enum.GetNames(typeof(eTriggerSources)));
        }

        #region Definitions
        /// <summary>
        /// Backing delegates for the custom events below; each add/remove pair combines into one of
        /// these, and a field is null while nothing is subscribed, which is why every forwarder
        /// tests for null before invoking.
        /// </summary>
        private switchChanged scopeMeasurementSwitchedHandler, normalSingleSwitchedHandler, risingFallingSwitchedHandler, topBottomSwitchedHandler;
        private buttonPushed singleShotHandler, saveWF1Handler, saveWF2Handler, delWFHandler, blkCntChangedHandler;
        private comboSelectionMade sourceSelectedCh1Handler, sourceSelectedCh2Handler, sourceSelectedTrigHandler;
        private chkBoxChanged enabledCh1Handler, enabledCh2Handler;

        public event switchChanged scope_measurement_switched
        {
            add { scopeMeasurementSwitchedHandler += value; }
            remove { scopeMeasurementSwitchedHandler -= value; }
        }
        public event switchChanged normal_single_switched
        {
            add { normalSingleSwitchedHandler += value; }
            remove { normalSingleSwitchedHandler -= value; }
        }
        public event switchChanged rising_falling_switched
        {
            add { risingFallingSwitchedHandler += value; }
            remove { risingFallingSwitchedHandler -= value; }
        }
        public event switchChanged Top_Bottom_switched
        {
            add { topBottomSwitchedHandler += value; }
            remove { topBottomSwitchedHandler -= value; }
        }
        public event buttonPushed single_shot
        {
            add { singleShotHandler += value; }
            remove { singleShotHandler -= value; }
        }
        public event buttonPushed saveWF1
        {
            add { saveWF1Handler += value; }
            remove { saveWF1Handler -= value; }
        }
        public event buttonPushed saveWF2
        {
            add { saveWF2Handler += value; }
            remove { saveWF2Handler -= value; }
        }
        public event buttonPushed delWF
        {
            add { delWFHandler += value; }
            remove { delWFHandler -= value; }
        }
        public event buttonPushed blkCntChanged
        {
            add { blkCntChangedHandler += value; }
            remove { blkCntChangedHandler -= value; }
        }
        public event comboSelectionMade sourceSelectedCh1
        {
            add { sourceSelectedCh1Handler += value; }
            remove { sourceSelectedCh1Handler -= value; }
        }
        public event comboSelectionMade sourceSelectedCh2
        {
            add { sourceSelectedCh2Handler += value; }
            remove { sourceSelectedCh2Handler -= value; }
        }
        public event comboSelectionMade sourceSelectedTrig
        {
            add { sourceSelectedTrigHandler += value; }
            remove { sourceSelectedTrigHandler -= value; }
        }
        public event chkBoxChanged enabledCh1
        {
            add { enabledCh1Handler += value; }
            remove { enabledCh1Handler -= value; }
        }
        public event chkBoxChanged enabledCh2
        {
            add { enabledCh2Handler += value; }
            remove { enabledCh2Handler -= value; }
        }

        #endregion

        #region Control Events
        /// <summary>
        /// Each handler in this region forwards one control event to its matching host event,
        /// passing sender and args through unchanged.
        /// </summary>
        private void swScopeMeas_StateChanged(object sender, ActionEventArgs e)
        {
            if (scopeMeasurementSwitchedHandler != null) scopeMeasurementSwitchedHandler(sender, e);
        }
        private void swNormSingle_StateChanged(object sender, ActionEventArgs e)
        {
            if (normalSingleSwitchedHandler != null) normalSingleSwitchedHandler(sender, e);
        }
        private void swRiseFall_StateChanged(object sender, ActionEventArgs e)
        {
            if (risingFallingSwitchedHandler != null) risingFallingSwitchedHandler(sender, e);
        }
        private void swTopBottom_StateChanged(object sender, ActionEventArgs e)
        {
            if (topBottomSwitchedHandler != null) topBottomSwitchedHandler(sender, e);
        }
        /// <summary>
        /// buttonPushed delegates take no arguments, so the click and value-change forwarders drop
        /// sender and args.
        /// </summary>
        private void btnSingleShot_Click(object sender, EventArgs e)
        {
            if (singleShotHandler != null) singleShotHandler();
        }
        private void btnSaveWF1_Click(object sender, EventArgs e)
        {
            if (saveWF1Handler != null) saveWF1Handler();
        }
        private void btnSaveWF2_Click(object sender, EventArgs e)
        {
            if (saveWF2Handler != null) saveWF2Handler();
        }
        private void btnDelWF_Click(object sender, EventArgs e)
        {
            if (delWFHandler != null) delWFHandler();
        }
        private void numBlkCnt_ValueChanged(object sender, EventArgs e)
        {
            if (blkCntChangedHandler != null) blkCntChangedHandler();
        }
        private void cboSrcCh1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sourceSelectedCh1Handler != null) sourceSelectedCh1Handler(sender, e);
        }
        private void cboSrcCh2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sourceSelectedCh2Handler != null) sourceSelectedCh2Handler(sender, e);
        }
        private void cboTrigSrc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sourceSelectedTrigHandler != null) sourceSelectedTrigHandler(sender, e);
        }
        private void chkCh1_CheckedChanged(object sender, EventArgs e)
        {
            if (enabledCh1Handler != null) enabledCh1Handler(sender, e);
        }
        private void chkCh2_CheckedChanged(object sender, EventArgs e)
        {
            if (enabledCh2Handler != null) enabledCh2Handler(sender, e);
        }
        #endregion

        #region Variables
        // Set by the host before getNoiseFloor and measureWF.
        public double[] dataCh1;
        /// <summary>
        /// Only getNoiseFloor reads channel 2; every pulse and SPR measurement works on dataCh1.
        /// </summary>
        public double[] dataCh2;
        /// <summary>
        /// syncpulse selects the pulse that becomes the position reference in pulseNaming, and
        /// frqready decides in measureWF whether the frequency average is updated.
        /// </summary>
        public cIts objIts = new cIts();
        /// <summary>
        /// In measureWF, 3 and 7 select the DME frequency path, 5 and 6 a nominal of 1030, and any
        /// other value keeps 1090.
        /// </summary>
        public int filterParm;
        /// <summary>
        /// Added to 1025 to form the DME nominal frequency; a change from the previous value resets
        /// the averaging factor to 1.
        /// </summary>
        public int dmeCh;
        public bool dmeFreqNegative;
        /// <summary>
        /// Only element 0 is read; it is added to the nominal frequency, or subtracted on the DME
        /// path when dmeFreqNegative is set.
        /// </summary>
        public double[] undersampledFrqDev = new double[1];

        // Results for the host to read.
        public PulseData[] pulseDataArray = Enumerable.Range(0, 16).Select(i => new PulseData()).ToArray();
        /// <summary>
        /// Receives nominalFreq and the averaged frequency updates from measureWF.
        /// </summary>
        public PulseData selectedPulseData = new PulseData();
        /// <summary>
        /// Written only when a 16-pulse selection is named; true when exactly two pulses land in
        /// slot 0 or slot 13.
        /// </summary>
        public bool atcrbsReplyIntegrity;
        /// <summary>
        /// Filled by getNoiseFloor; lowThreshold1 and lowThreshold2 are set equal to these floors.
        /// </summary>
        public double noiseFloor1, noiseFloor2;
        public double noiseAmplitude1, noiseAmplitude2;
        public double lowThreshold1, lowThreshold2;
        /// <summary>
        /// Sample indices of the SPR slots found by measurePulse for a P6 pulse, where 0 marks an
        /// empty slot; 114 entries cover the longest slot loop.
        /// </summary>
        public int[] SPRpositions = new int[114];
        /// <summary>
        /// Slot widths in tenths of a sample, left 0 where a slot was empty.
        /// </summary>
        public int[] SPRwidths = new int[114];
        /// <summary>
        /// Last frequency passed to updateFreq, or 0 while objIts.frqready is false.
        /// </summary>
        public double emaFreq;

        // Pulses per selection (ePulseMeasurement): ATCRBS reply 16, Mode S reply preamble 4,
        // ATCRBS interrogation 5, Mode S interrogation 3, DME 2; 30 is never read.
        private static int[] pulseCnts = new int[] { 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16, 16,
            4, 4, 4, 4, 5, 5, 5, 5, 5, 3, 3, 3, 3, 3, 3, 16, 0, 2, 2, 2, 2, 16 };
        // Samples analysed per selection, 10 ns each.
        private static int[] maxLengths = Enumerable.Repeat(4000, 36).ToArray();
        /// <summary>
        /// Half-window in samples, chosen by measureWF for each call and read by findEdges and
        /// measurePulse.
        /// </summary>
        private int span;
        private int spanNormal = 5;
        private int spanDme = 50;
        /// <summary>
        /// Edge threshold in findEdges lies this far below the peak of the smoothed trace.
        /// </summary>
        private double minSignal2NoiseRatio = 10;
        /// <summary>
        /// Position of the sync pulse before subtraction; set only in pulseNaming.
        /// </summary>
        private int gblPosRef;
        /// <summary>
        /// Factor passed to updateFreq: 1 right after a reset, 0.3 after the first update.
        /// </summary>
        private double gblEmaK = 1;
        private int prev_dmeCh;
        /// <summary>
        /// One shared generator, so the noise added by gaussian differs on every call.
        /// </summary>
        private Random gblRmd = new Random();
        #endregion

        #region Private Methods
        // Where the line through samples i1 and i2 meets level, in tenths of a sample.
        private int interpolate(double[] data, int i1, int i2, double level)
        {
            // Result is in tenths of a sample. Example: data[100]=-10, data[101]=-4, level -6
            // gives frac 4/6, so (100+0.667)*10 rounds to 1007. Callers also pass i2=i1-1, and the
            // formula then steps backwards correctly. A flat pair returns i1*10.
            double slope = data[i2] - data[i1];
            double frac = (slope == 0) ? 0 : (level - data[i1]) / slope;
            return (int)Math.Round((i1 + frac * (i2 - i1)) * 10);
        }
        /// <summary>
        /// Turns measured slots lastIdx..pulseCnt-1 into named pulses: it sets pulseIdx and name
        /// (from pulseNames at that index) and subtracts the reference position. The branch is
        /// chosen by how many pulses the selection expects, and lastIdx tells how many leading
        /// slots had no pulse.
        /// </summary>
        private void pulseNaming(int lastIdx, int selIdx)
        {
            // Selection 30 has no pulses, so nothing is renamed or shifted.
            if (selIdx == 30) return; // Error generator mode 


            int i = lastIdx;
            int pulseCnt = pulseCnts[selIdx];

            // The reference is the slot syncpulse places after the first filled one, so syncpulse
            // + lastIdx must stay inside the 16 entries.
            gblPosRef = pulseDataArray[objIts.syncpulse + i].pos;

            switch (pulseCnt)
            {
                // DME selections 31 and 32 map to indices 31 and 32, and selections 33 and 34 to
                // 33 and 34.
                case 2: //  PRBS or INT/RML mode : 1,2
                    int offset = selIdx < 33 ? 31 : 33;
                    for (; i < pulseCnt; i++)
                    {
                        pulseDataArray[i].pulseIdx = i + offset;
                        pulseDataArray[i].pos -= gblPosRef;
                        pulseDataArray[i].name = pulseNames[i + offset];
                    }
                    break;
                // The five-pulse case works out which pulse is missing from how many leading slots
                // are empty and from the spacing between the remaining ones.
                case 5: // MODE S : 2, P6*, I
                    {
                        gblPosRef = pulseDataArray[i + objIts.syncpulse].pos;
                        int[] pulseIndex = new int[5];
                        switch (lastIdx)
                        {
                            // With all five pulses present the indices are simply 18 to 22, and
                            // the method returns here without reaching the shared loop below.
                            case 0: //  0 absent
                                for (; i < pulseCnt; i++)
                                {
                                    pulseDataArray[i].pulseIdx = i + 18;
                                    pulseDataArray[i].name = pulseNames[i + 18];
                                    pulseDataArray[i].pos -= gblPosRef;
                                }
                                return;
                            case 1: //  1 absent
                                // Positions are still absolute tenths of a sample here, each test
                                // allows 100 either way, and which spacing matches decides which
                                // index sequence fills slots 1 to 4.
                                if (Math.Abs(pulseDataArray[3].pos - pulseDataArray[1].pos - 4000) < 100)
                                { // REP1
                                    pulseIndex[1] = 18; pulseIndex[2] = 19; pulseIndex[3] = 20; pulseIndex[4] = 21; //REP1
                                }
                                else if ((Math.Abs(pulseDataArray[4].pos - pulseDataArray[1].pos - 12000) < 100) ||
                                    (Math.Abs(pulseDataArray[4].pos - pulseDataArray[1].pos - 25000) < 100))
                                {  // REP2
                                    pulseIndex[1] = 18; pulseIndex[2] = 19; pulseIndex[3] = 21; pulseIndex[4] = 22;
                                }
                                else
                                {   // REP3
                                    pulseIndex[1] = 19; pulseIndex[2] = 20; pulseIndex[3] = 21; pulseIndex[4] = 22;
                                }
                                break;
                            case 2: //  2 absent
                                if ((Math.Abs(pulseDataArray[3].pos - pulseDataArray[2].pos - 8000) < 100) ||
                                    (Math.Abs(pulseDataArray[3].pos - pulseDataArray[2].pos - 21000) < 100))
                                { // REP3
                                    pulseIndex[2] = 19; pulseIndex[3] = 21; pulseIndex[4] = 22;
                                }
                                else if ((Math.Abs(pulseDataArray[4].pos - pulseDataArray[3].pos - 8000) < 100) ||
                                    (Math.Abs(pulseDataArray[4].pos - pulseDataArray[3].pos - 21000) < 100))
                                { // REP2
                                    pulseIndex[2] = 18; pulseIndex[3] = 19; pulseIndex[4] = 21;
                                }
                                else
                                {   // REP3
                                    pulseIndex[2] = 19; pulseIndex[3] = 20; pulseIndex[4] = 21;
                                }
                                break;
                            case 3: //  3 absent
                                pulseIndex[3] = 19; pulseIndex[4] = 21;
                                break;
                            // With four or more slots empty, pulseIndex stays all zero, so the
                            // remaining slots get index 0 and pulseNames[0].
                            default:
                                break;
                        }
                        // Starts at lastIdx, so pulseIndex entries below it are never read.
                        for (i = lastIdx; i < pulseCnt; i++)
                        {
                            pulseDataArray[i].pulseIdx = pulseIndex[i];
                            pulseDataArray[i].name = pulseNames[pulseIndex[i]];
                            pulseDataArray[i].pos -= gblPosRef;
                        }
                    }
                    break;
                case 4: // atcrbs: P1/P2/SPR|P8/P2/P4/SSR (No need to verify P4)
                    // Slots are renamed (indices 14 to 17) and made relative only when pulses 1
                    // and 2 are 2500 ±100 tenths apart; otherwise this call leaves them untouched.
                    if (Math.Abs(pulseDataArray[2].pos - pulseDataArray[1].pos - 2500) <= 100)
                    {
                        for (i = lastIdx; i < pulseCnt; i++)
                        {
                            pulseDataArray[i].pulseIdx = i + 14;
                            pulseDataArray[i].pos -= gblPosRef;
                            pulseDataArray[i].name = pulseNames[i + 14];
                        }
                    }
                    break;
                case 16: // AIMS: P1,P2,... And Check if P1/P3 is reply
                    int nP1Cnt = 0;
                    for (; i < pulseCnt; i++)
                    {
                        // The relative position is written back and then binned into slots 1450
                        // tenths wide, offset by 310. Example: pos 2900 gives (3210)/1450 = 2, pos
                        // 10150 gives 7, which becomes 35, and pos 11600 gives 8, which shifts
                        // down to 7. A shifted 16 becomes 29.
                        int pos = pulseDataArray[i].pos -= gblPosRef;
                        int rm = ((pos + 310) / 1450);
                        if (rm == 7)
                            rm = 35;
                        else if (rm > 7)
                            rm = rm - 1;
                        if (rm == 16)
                            rm = 29;
                        // Counts pulses in slots 0 and 13, the two slot positions the integrity
                        // test expects to hold one pulse each.
                        if (rm == 0 || rm == 13)
                            nP1Cnt++;
                        pulseDataArray[i].pulseIdx = rm;
                        pulseDataArray[i].name = pulseNames[rm];
                    }
                    //nP1Cnt == 2 --> Integrity check
                    atcrbsReplyIntegrity = (nP1Cnt == 2);
                    break;
                // Three-pulse selections map slots to indices 23 to 25.
                case 3: //   Other pulse group: Skip pulse #1
                    for (; i < pulseCnt; i++)
                    {
                        pulseDataArray[i].pulseIdx = i + 23;
                        pulseDataArray[i].pos -= gblPosRef;
                        pulseDataArray[i].name = pulseNames[i + 23];
                    }
                    break;
            }
        }
        /// <summary>
        /// Uses every tenth sample of the first 2000 on each channel (200 points), so each array
        /// needs at least 1991 samples. Points within 5 of the channel minimum are averaged.
        /// Example: -60, -58, -52 keeps -60 and -58, so floor -59 and amplitude 1.
        /// </summary>
        public void getNoiseFloor()
        {
            // Find Noise-floor-level, 
            // determine lowThreshold1 spanning all data points.
            double noiseMax1 = -10000;
            double noiseMin1 = 10000;
            double noiseMax2 = -10000;
            double noiseMin2 = 10000;
            List<double> dataNL1 = new List<double>();
            for (int i = 0; i < 2000; i += 10)
            {
                dataNL1.Add(dataCh1[i]);
                if (noiseMin1 > dataCh1[i])
                { // Find min
                    noiseMin1 = dataCh1[i];
                }
            }
            List<double> dataNL2 = new List<double>();
            for (int i = 0; i < 2000; i += 10)
            {
                dataNL2.Add(dataCh2[i]);
                if (noiseMin2 > dataCh2[i])
                { // Find min
                    noiseMin2 = dataCh2[i];
                }
            }
            double avg1 = 0;
            double avg2 = 0;
            int nlCnt1 = 0;
            int nlCnt2 = 0;
            foreach (double x in dataNL1)
            {
                // The minimum itself always passes this test, so nlCnt is at least 1 and the
                // division below never divides by zero.
                if (x < noiseMin1 + 5)
                {
                    avg1 += x;
                    if (x > noiseMax1) noiseMax1 = x; // Find max
                    nlCnt1++;
                }
            }
            foreach (double y in dataNL2)
            {
                if (y < noiseMin2 + 5)
                {
                    avg2 += y;
                    if (y > noiseMax2) noiseMax2 = y; // Find max
                    nlCnt2++;
                }
            }
            // Half the spread of the kept points, not of the whole trace.
            noiseAmplitude1 = (noiseMax1 - noiseMin1) / 2;
            noiseAmplitude2 = (noiseMax2 - noiseMin2) / 2;
            lowThreshold1 = noiseFloor1 = avg1 / nlCnt1;
            lowThreshold2 = noiseFloor2 = avg2 / nlCnt2;
            // End of determining lowThreshold1   
        }
        /// <summary>
        /// Returns a dB sample: a Gaussian shape with a floor and uniform noise, shifted by pw0dB.
        /// Example: StoN_dB 20 gives SoN 0.1, so the peak lies between pw0dB and about pw0dB+0.83,
        /// and far from t0 the value lies between about pw0dB-20 and pw0dB-14.
        /// </summary>
        private double gaussian(double t, double t0, double pw0dB, double tau, double StoN_dB)
        {
            double exponential;
            double sqrAmplitude;
            double SoN = Math.Pow(10.0, -(StoN_dB / 20.0));
            double noiseBySNR = gblRmd.NextDouble() * SoN;

            exponential = (t - t0) / tau;
            sqrAmplitude = Math.Exp(-(exponential * exponential));
            // The clamp keeps the value above zero so Log10 stays finite away from the pulse.
            sqrAmplitude = (sqrAmplitude > SoN) ? sqrAmplitude : SoN;
            sqrAmplitude += noiseBySNR;
            return (20.0 * Math.Log10(sqrAmplitude)) + pw0dB;
        }
        /// <summary>
        /// Builds 4000 samples with two equal pulses centred at 300 and 1500 (isX) or at 300 and
        /// 3300. That is 1200 or 3000 samples apart, 12 or 30 µs at 10 ns per sample. Each stretch
        /// is computed from the nearer centre, split at 900 or 1800.
        /// </summary>
        public double[] dmeGenerator(bool isX, double pw0dB, double StoN_dB)
        {
            double[] tempGaussian = new double[4000];
            int i = 0;
            if (isX)
            {
                for (; i < 900; i++)
                    tempGaussian[i] = gaussian(i, 300, pw0dB, 180.168361, StoN_dB);
                for (; i < 4000; i++)
                    tempGaussian[i] = gaussian(i, 1500, pw0dB, 180.168361, StoN_dB);
            }
            else
            {
                for (; i < 1800; i++)
                    tempGaussian[i] = gaussian(i, 300, pw0dB, 180.168361, StoN_dB);
                for (; i < 4000; i++)
                    tempGaussian[i] = gaussian(i, 3300, pw0dB, 180.168361, StoN_dB);
            }
            return (tempGaussian);
        }

        #endregion
        /// <summary>
        /// Despite its name, derivativeData ends up as a smoothed level trace; the edges are where
        /// it crosses a threshold, or, for the DME span, its peaks. span must be set beforehand,
        /// and the data needs more than 2*span samples.
        /// </summary>
        private double[] findEdges(double[] data, out List<int> risingEdges, out List<int> fallingEdges)
        {
            risingEdges = new List<int>();
            fallingEdges = new List<int>();
            double peakNominal = -1000;
            double[] derivativeData = new double[data.Length];
            double[] dd2 = new double[data.Length];  // 2 nd derivative of raw data

            int s = span;
            int s2 = data.Length - s;
            // 데이터의 처음과 끝에 부분에는 평균값을 채워넣음.
            // 처음 데이터 의 s 만큼.
            double sum = 0;
            // The first and last s entries are filled with the mean of the first or last s
            // samples.
            for (int i = 0; i < s; i++) sum += data[i];
            derivativeData[0] = sum / s;
            for (int i = 1; i < s; i++) derivativeData[i] = derivativeData[0];
            // 마지막 데이터 의 s 만큼.
            sum = 0;
            for (int i = s2; i < data.Length; i++) sum += data[i];
            derivativeData[s2] = sum / s;
            for (int i = s2; i < data.Length; i++) derivativeData[i] = derivativeData[s2];
            // 원하는 s(간격)만큼의 거리의 데이터의 차이를 s로 나누어줌 == 기울기.
            for (int i = s; i < s2; i++)
            {
                // The increments telescope: for each i in range the value equals the mean of
                // data[i-s+1..i+s] plus a constant (mean of the first s samples minus mean of the
                // first 2s). The result is a moving average, and i+s never passes the last index.
                derivativeData[i] = derivativeData[i - 1] + (data[i + s] - data[i - s]) / (s * 2);
                if (peakNominal < derivativeData[i])
                {
                    peakNominal = derivativeData[i];
                }
            }
            bool markerOut = true;
            // Example: a smoothed peak of -20 with the default ratio of 10 puts the threshold at
            // -30.
            double threshold = peakNominal - minSignal2NoiseRatio;
            // Min2Noise를 정해줘야 하는데 설정값을 넣어줌.
            for (int i = span; i < data.Length - span; i++)
            {
                // Normal span alternates between looking for an upward crossing, recorded as a
                // rising edge, and a downward one, recorded as a falling edge, so the lists
                // alternate and a pulse that never falls leaves one extra rising entry.
                if (span == spanNormal)
                {
                    if (markerOut)
                    {
                        if (derivativeData[i] > threshold)
                        {
                            risingEdges.Add(i);
                            // Together with the loop increment, this skips 2s+1 samples so the
                            // same crossing is not caught again at once.
                            i += s + s;//하강 부분으로 넘어가 주기 때문에 여유 계산.
                            markerOut = false;
                        }
                    }
                    else
                    {
                        if (derivativeData[i] < threshold)
                        {
                            fallingEdges.Add(i);
                            i += s + s; //상승 부분으로 넘어가 주기 때문에 여유 계산.
                            markerOut = true;
                        }
                    }
                }
                else
                { // spanDme
                    // span 기울기를 2차 미분한 데이터.
                    dd2[i] = derivativeData[i + span] - derivativeData[i - span];
                    // 10usec 딜레이 후, 기준 10usec 떨어진 dd2의 기울기와. 딜레이전 기울기 비교하여 위치 조정.
                    if (dd2[i] < 0 && dd2[i - 1] > 0 && (derivativeData[i] - derivativeData[860]) > 6.0)
                    { 
                        // A sign change in dd2 from positive to negative marks a local maximum of
                        // the smoothed trace. It counts only if the level there exceeds the level
                        // at sample 860 by more than 6, and the same index goes into both lists.
                        fallingEdges.Add(i - 1);
                        risingEdges.Add(i - 1);
                    }
                }
            }

            // Callers here use only the edge lists.
            return derivativeData;
        }

        /// <summary>
        /// Centres are the midpoints of paired edges, paired by index up to the number of falling
        /// edges, so an unmatched trailing rising edge is dropped. Example: rising 120, falling 170
        /// gives 145. Edge search uses the span field.
        /// </summary>
        private int[] PulseCenterPositions(int span, double[] plsData) // Returns center position,span : index distance
        {
            List<int> risingEdges;
            List<int> fallingEdges;
            findEdges(plsData, out risingEdges, out fallingEdges);

            int n = fallingEdges.Count;

            int[] centerPositions = new int[n];
            if (n > 0)
            {
                for (int i = 0; i < n; i++)
                {
                    centerPositions[i] = (fallingEdges[i] + risingEdges[i]) / 2;
                }
            }

            return centerPositions;
        }

        /// <summary>
        /// Measures one pulse around centerPos in sample units and writes power, position, width
        /// and edge times into pd, all times in tenths of a sample. For a P6 pulse it also fills
        /// the SPR arrays from dataCh1.
        /// </summary>
        private void measurePulse(int centerPos, double[] plsData, ref PulseData pd, bool isP6)
        {
            int rising10dB;
            int rising6dB;
            int falling6dB;
            int falling10dB;
            int rising0dB;
            int falling0dB;

            int bundle;   // Distance from center
            int rBundle;  // rising pulse center
            int fBundle;   // falling pulse center
            if (isP6) // 측정된 Rising에서 P6 십의자리 보정.
            {
                // A P6 pulse gets two power windows, bundle samples after and before the centre.
                // The bundle is 750 when the level 1000 samples later is more than 4 lower,
                // otherwise 1450.
                bundle = plsData[centerPos] - plsData[centerPos + 1000] > 4.0 ? 750 : 1450;
                rBundle = centerPos + bundle;
                fBundle = centerPos - bundle;
                // Too little room before the centre; pd keeps what clean left in it.
                if (fBundle < 350) return; // Handling index overflow
            }
            else
            {
                rBundle = fBundle = centerPos;
                bundle = 0;
            }

            double sum = 0;
            // Power is the mean of 2*span samples starting span before the window centre.
            int i = rBundle - span; // Measure power
            for (; i < rBundle + span; i++)
            {
                sum += plsData[i];
            }
            pd.powerR = sum / (2 * span);

            if (rBundle != fBundle)
            {
                i = fBundle - span;
                sum = 0;
                for (; i < fBundle + span; i++)
                {
                    sum += plsData[i];
                }
                pd.powerF = sum / (2 * span);
            }
            else
            {
                // With a single window both powers are the same value.
                pd.powerF = pd.powerR;
            }
            double cvtdB = pd.powerR - 6; // -6dB below powerR
            double cvtdB1 = pd.powerR - 1; // -1dB below powerR

            rising10dB = 0;
            // Walks later in time while above power-6, keeping the last -1 crossing that is not
            // followed by a return above -1. If none is found, the -1 point falls back to the -6
            // stopping place.
            for (i = rBundle; plsData[i] > cvtdB; i++)
            {
                if (plsData[i] < cvtdB1)
                {
                    if (rising10dB == 0)
                    { // First index where value crosses power - 1
                        rising10dB = interpolate(plsData, i, i - 1, cvtdB1);
                    }
                }
                else
                {
                    rising10dB = 0;
                }
            }
            // The loop ends with i at the first sample at or below power-6, so both interpolations
            // use the pair (i, i-1).
            if (rising10dB == 0) rising10dB = interpolate(plsData, i, i - 1, cvtdB1);

            rising6dB = interpolate(plsData, i, i - 1, cvtdB); // Index where value crosses power - 6

            cvtdB = pd.powerF - 6;
            cvtdB1 = pd.powerF - 1; // -1dB below powerF

            falling10dB = 0;
            // Walks earlier in time; unlike the forward walk, the first -1 crossing met (nearest
            // the centre) is kept.
            for (i = fBundle; plsData[i] >= cvtdB; i--)
            {
                if ((plsData[i] < cvtdB1) && (falling10dB == 0))
                {
                    falling10dB = interpolate(plsData, i + 1, i, cvtdB1);
                }
            }
            if (falling10dB == 0)
                falling10dB = interpolate(plsData, i + 1, i, cvtdB1);

            falling6dB = interpolate(plsData, i + 1, i, cvtdB); // index where falling below power - 6dB

            // Get rising & falling 0dB crossing
            cvtdB = pd.powerF - 20;
            rising0dB = 0;
            // The -20 search runs from the later -6 point to 500 samples past the later -1 point,
            // clipped to the array end; only the first crossing is taken.
            int endRise = (rising10dB / 10) + 500;
            if (endRise >= plsData.Length) endRise = plsData.Length - 1;
            for (i = (rising6dB / 10); i <= endRise; i++)
            { // index where rising0dB crossed power - 20
                if (plsData[i] < cvtdB)
                {
                    rising0dB = interpolate(plsData, i, i - 1, cvtdB);
                    break; // As soon as detect
                }
            }
            falling0dB = 0;
            // The earlier -20 search covers at most 500 samples back from the earlier -6 point and
            // stops above sample 0.
            int startFall = (falling6dB - 5000) / 10;
            if (startFall < 0) startFall = 0;
            for (i = (falling6dB / 10); i > startFall; i--)
            { // index where falling0dB crossed power - 20
                if (i < 0) break;
                if (plsData[i] < cvtdB)
                {
                    falling0dB = interpolate(plsData, i + 1, i, cvtdB);
                    break; // As soon as detect
                }
            }

            // Example: earlier -6 crossing 1204, later 1654, gives pos 1204 and width 450 (45
            // samples). If the earlier crossing came out as 0, the position falls back to the
            // centre in tenths and the width to 0.
            if (falling6dB != 0) // Update only when measured
            {
                pd.pos = falling6dB;
                pd.width = rising6dB - falling6dB;
            }
            else
            {
                pd.pos = centerPos * 10;
                pd.width = 0;
            }
            // Each edge time runs from its -20 crossing to its -1 crossing and is 0 when that -20
            // crossing was not found.
            pd.riseT = (falling0dB != 0) ? (falling10dB - falling0dB) : 0;
            pd.fallT = (rising0dB != 0) ? (rising0dB - rising10dB) : 0;

            if (isP6)
            {
                // Mean of the two window powers, used as the reference level for finding SPR
                // slots.
                double powerRF = (pd.powerR + pd.powerF) / 2;
                int apxPosIdx;  // Positive half approximate index
                int spr0Pos = 0;
                int spr;
                int sprIdx = 1; // for SPR data points
                int dcnt = 0;
                int upperEdge = 0, lowerEdge = 0;
                // Cleared on every P6 measurement so that slots not reached stay 0.
                Array.Clear(SPRpositions, 0, SPRpositions.Length);
                Array.Clear(SPRwidths, 0, SPRwidths.Length);

                // Approximate index : 1/10 rounded
                spr0Pos = SPRpositions[0] = ((falling6dB + 5) / 10) + 125;
                // Find SPR 0
                apxPosIdx = (falling10dB / 10) + 50;
                // Starting 50 samples past the earlier -1 point, each sample more than 2 below
                // powerRF moves slot 0 to the sample before it, and the scan stops at the first
                // such sample where the level rises again. The default set just above holds if
                // none qualifies.
                for (; apxPosIdx < (falling10dB / 10) + 1000; apxPosIdx++)
                {
                    if ((dataCh1[apxPosIdx] < (powerRF - 2)))
                    {
                        SPRpositions[0] = spr0Pos = apxPosIdx - 1;
                        if (dataCh1[apxPosIdx] < dataCh1[apxPosIdx + 1])
                            break;
                    }
                }
                spr = SPRpositions[0];
                cvtdB = pd.powerF - 2; // -2dB below powerF
                // Searches up to 25 samples either side for the first samples above powerF-2. An
                // edge not found stays 0 and still enters the width below.
                for (dcnt = 0; dcnt <= 25; dcnt++)
                {
                    if ((upperEdge == 0) && (dataCh1[spr + dcnt] > cvtdB))
                    {
                        upperEdge = interpolate(dataCh1, (spr + dcnt - 1), (spr + dcnt), cvtdB);
                    }
                    if ((lowerEdge == 0) && (dataCh1[spr - dcnt] > cvtdB))
                    {
                        lowerEdge = interpolate(dataCh1, (spr - dcnt + 1), (spr - dcnt), cvtdB);
                    }
                    if (upperEdge * lowerEdge != 0) break;
                }
                SPRwidths[0] = upperEdge - lowerEdge;   // 3,6 SPR width

                // A 1450 bundle gives 113 further slots, a 750 bundle 56, each 25 samples apart
                // from 50 samples after slot 0.
                int loopStop = bundle > 800 ? 114 : 57;
                apxPosIdx = spr0Pos + 50;
                for (; sprIdx < loopStop; sprIdx++)
                {
                    for (dcnt = 0; dcnt <= 25; dcnt++)
                    {
                        // A slot is kept only if the level falls 1.2 dB under the mean power
                        // inside its 25-sample window. Otherwise it is zeroed and its width stays 0.
                        if ((dataCh1[apxPosIdx + dcnt] < (powerRF - 1.2)))
                        {
                            // The first sample at or above the level clears any position already
                            // recorded, so a slot survives only if every sample from the window
                            // start to its local minimum stays low.
                            if (SPRpositions[sprIdx] == 0) SPRpositions[sprIdx] = apxPosIdx + dcnt;
                            if (dataCh1[apxPosIdx + dcnt] < dataCh1[apxPosIdx + dcnt + 1])
                                break;
                        }
                        else
                        {
                            SPRpositions[sprIdx] = 0;
                            break;
                        }
                    }
                    // 에러가 하나 있어도 계산 멈추지 않게 처리 (심각한 에러).
                    try
                    {
                        upperEdge = 0;
                        lowerEdge = 0;
                        spr = SPRpositions[sprIdx];
                        if (spr != 0)
                        {
                            // The width threshold blends powerF toward powerR by the absolute slot
                            // index over 25*loopStop, minus 2. Example: loopStop 57, index 712,
                            // powerF -20, powerR -24 gives about -22.0, then -24.0.
                            cvtdB = (pd.powerF * (1 - (SPRpositions[sprIdx] / (25.0 * loopStop)))) + (pd.powerR * (SPRpositions[sprIdx] / (25.0 * loopStop))) - 2;
                            for (dcnt = 0; dcnt <= 25; dcnt++)
                            {
                                if ((upperEdge == 0) && (dataCh1[spr + dcnt] > cvtdB))
                                {
                                    upperEdge = interpolate(dataCh1, (spr + dcnt - 1), (spr + dcnt), cvtdB);
                                }
                                if ((lowerEdge == 0) && (dataCh1[spr - dcnt] > cvtdB))
                                {
                                    lowerEdge = interpolate(dataCh1, (spr - dcnt + 1), (spr - dcnt), cvtdB);
                                }
                                if (upperEdge * lowerEdge != 0) break;
                            }
                            SPRwidths[sprIdx] = upperEdge - lowerEdge;   // 25 * 3 SPR width
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // Index reads that go out of range in the slot search above are not inside
                    // this try and end the whole measurement through measureWF's catch.
                    apxPosIdx += 25;
                }
            }

        }

        /// <summary>
        /// Returns false when there is no signal at the end of the window, no pulses are found, or
        /// any step throws; true otherwise, and always true for selection 30. Pulses are named in
        /// both the success and failure paths.
        /// </summary>
        public bool measureWF(int selIdx) // Waveform measurement according times & amplitudes from filter modules
        {
            int lastIdx = 0;
            try
            {
                if (selIdx == 30) return true; // Error generation mode

                int pCnt = pulseCnts[selIdx];
                int maxLen = maxLengths[selIdx];

                // For previous measurement information, pick up pulse duration here
                for (int i = 0; i < pCnt; i++) pulseDataArray[i].clean(pCnt);
                if (dataCh1[maxLen - 1] < -25) return false; // Abort if no pulse present
                double[] rawData = new double[maxLen];
                // The copy is limited to maxLen samples, so dataCh1 must hold at least that many.
                Array.Copy(dataCh1, rawData, maxLen);
                // Selections 31 to 34 are the two-pulse DME ones and use the wide span.
                span = (selIdx < 31 || selIdx > 34) ? spanNormal : spanDme;
                int[] centerPositions = PulseCenterPositions(span, rawData);
                if (centerPositions.Length == 0) return false; // No pulses found
                int i2 = pCnt - 1;
                // Found pulses fill the last slots. Example: 5 expected and 4 found gives lastIdx
                // 1, so slots 1 to 4 take centres 0 to 3 and slot 0 keeps its cleaned values. When
                // more are found than expected, only the first pCnt centres are used.
                lastIdx = pCnt - centerPositions.Length;
                if (lastIdx < 0) lastIdx = 0;
                for (; i2 >= lastIdx; i2--)
                {
                    // The third slot of a three-pulse selection is measured as a P6 pulse with SPR
                    // slots.
                    measurePulse(centerPositions[i2 - lastIdx], rawData, ref pulseDataArray[i2], i2 == 2 && pCnt == 3);
                }
                double nominal = 1090;
                switch (filterParm)
                {
                    case 3: // DME
                    case 7:
                        {
                            // A new DME channel restarts the average at factor 1.
                            if (prev_dmeCh != dmeCh)
                            {
                                gblEmaK = 1;
                                prev_dmeCh = dmeCh;
                            }
                            nominal = 1025 + dmeCh;
                        }
                        break;
                    case 5:
                    case 6:
                        {
                            nominal = 1030;
                        }
                        break;
                    default:
                        break;
                }
                selectedPulseData.nominalFreq = nominal;
                // Deviation is applied after nominalFreq is stored, so nominalFreq never includes
                // it.
                if (filterParm == 7 || filterParm == 3)
                {
                    if (dmeFreqNegative)
                    {
                        nominal -= undersampledFrqDev[0];
                    }
                    else
                    {
                        nominal += undersampledFrqDev[0];
                    }
                }else
                    nominal += undersampledFrqDev[0];

                // The first ready update after a reset passes factor 1, and later ones pass 0.3; a
                // frame that is not ready resets the factor and clears emaFreq.
                if (objIts.frqready)
                {
                    emaFreq = nominal;
                    selectedPulseData.updateFreq(nominal, gblEmaK);
                    gblEmaK = 0.3;
                }
                else
                {
                    gblEmaK = 1;
                    emaFreq = 0;
                }
                pulseNaming(lastIdx, selIdx);
                return true;
            }
            catch
            {
                // Naming still runs on failure, so any slots already measured become relative to
                // the sync pulse even when false is returned.
                pulseNaming(lastIdx, selIdx);
                return false;
            }
        }
    }
}
