/*
 * Holds the data types of the rtcaScope control: a table of pulse names, two settings holders
 * whose defaults are set in one method, delegate signatures for control events, a private status
 * struct and PulseData, which gathers the measurements of one pulse. PulseData is used in a fixed
 * cycle. clean(pIdx) picks the pulse name, empties the sample windows and re-arms the first-sample
 * flags. Each Update(pd, freqready) then folds a new reading into the stored values, and
 * updateFreq handles frequency on its own. The extremes follow the resulting values, not the raw
 * readings.
 */
using System;
using System.Collections;

using System.Windows.Forms;
using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;
using T = System.Timers;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using System.Data.Common;

namespace uctrlScope
{
	/// <summary>
	/// RTCA_Scope_30
	/// </summary>
	
	
    public partial class rtcaScope : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Indexed by pulse number, 0 to 35, in the same order as ePulseMeasurement. Entries 25 to
        /// 28 all hold the same text. The array is static, so every control instance and every
        /// PulseData shares it. Adding a pulse means adding its name here at the matching index.
        /// </summary>
        private static string[] pulseNames = new string[]{"F1 ATCRBS Reply", 
                    "C1 ATCRBS Reply", "A1 ATCRBS Reply", "C2 ATCRBS Reply", "A2 ATCRBS Reply", "C4 ATCRBS Reply",
                    "A4 ATCRBS Reply", "B1 ATCRBS Reply", "D1 ATCRBS Reply", "B2 ATCRBS Reply", "D2 ATCRBS Reply",
                    "B4 ATCRBS Reply", "D4 ATCRBS Reply", "F2 ATCRBS Reply", "P1 Mode S Reply", "P2 Mode S Reply",
                    "P3 Mode S Reply", "P4 Mode S Reply", "S1 W/S  ATCRBS Interrogation", "P1 ATCRBS Interrogation", "P2 SLS ATCRBS Interrogation",
                    "P3 ATCRBS Interrogation", "P4 ATCRBS Interrogation", "P1 MODE S Interrogation", "P2 MODE S Interrogation", "P6 MODE S Interrogation", 
                    "P6 MODE S Interrogation", "P6 MODE S Interrogation",
                    "P6 MODE S Interrogation", "ATCRBS SPI","DF Frame Data", "DME X P1", "DME X P2", "DME Y P1", "DME Y P2","X ATCRBS Reply"};

        #region class cIts
        /// <summary>
        /// Mutable holder of instrument settings with public fields and no checks on them; the
        /// constructor fills it through defaults().
        /// </summary>
        public class cIts
        {
            public int mode;
            public int signalType;
            public int pulse;
            public int port;
            public int antenna;
            public int ws;
            public int spr;
            public byte syncpulse;
            public byte dataformat;
            public bool ready;
            public bool wasset;
            public int aa;
            public int quadrant;
            public int triggerlevel;
            public bool frqready;
            public bool RGSPhaseContinuosMode;
            public bool RGSPhaseContinuousModeOneCycle;
            public bool frqValid;
            public bool InstMode;
            public bool doingsetits;
            public TPGEUtilities.eRGS2000Versions RGSEmulatorVersion;
            public int cmdport;

            public cIts()
            {
                defaults();
            }

            /// <summary>
            /// Resets most fields. pulse 19 is P1MC_1030 in ePulseMeasurement, aa starts at 1 and
            /// triggerlevel at 480. doingsetits, RGSEmulatorVersion and cmdport are not touched
            /// here, so a later call keeps their current values.
            /// </summary>
            public void defaults()
            {
                signalType = 0;
                pulse = 19;
                port = 0;
                antenna = 0;
                ws = 0;
                spr = 0;
                mode = 0;
                syncpulse = 0;
                dataformat = 0;
                ready = false;
                wasset = false;
                aa = 1;
                quadrant = 0;
                triggerlevel = 480;
                RGSPhaseContinuosMode = false;
                RGSPhaseContinuousModeOneCycle = false;
                frqValid = false;
                frqready = false;
                InstMode = true;
            }
        }
        #endregion

        #region class pDSTSet
        /// <summary>
        /// The constructor applies defaults(), so a new instance starts with every byte field at
        /// 0xFF and Scope at 0x0FFFFFFF instead of zero.
        /// </summary>
        public class pDSTSet
        {
            public byte Ch1Src;
            public byte Ch2Src;
            public int Scope;
            public byte Filter;

            public pDSTSet()
            {
                defaults();
            }

            public void defaults()
            {
                Ch1Src = 0xFF;
                Ch2Src = 0xFF;
                Scope = 0x0FFFFFFF;
                Filter = 0xFF;
            }
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Signatures for the handlers the control forwards. Most use the NationalInstruments or
        /// WinForms (sender, args) shape, so existing event handlers fit them directly.
        /// </summary>
        public delegate void uCtrlActivation();
        public delegate void buttonPushed();
        public delegate void switchChanged(
            object sender,
            NationalInstruments.UI.ActionEventArgs e);
        public delegate void knobChanged(
            object sender,
            NationalInstruments.UI.AfterChangeNumericValueEventArgs e);

        public delegate void sliderChanged(
            object sender,
            NationalInstruments.UI.AfterChangeNumericValueEventArgs e);

        public delegate void whisper_shout_OnValueChanged(
            object sender,
            NationalInstruments.UI.AfterChangeNumericValueEventArgs e);

        public delegate void SPR_OnAfterChangeValue(
            object sender,
            NationalInstruments.UI.AfterChangeNumericValueEventArgs e);

        public delegate void numAA_OnAfterChangeValue(
           object sender,
           NationalInstruments.UI.AfterChangeNumericValueEventArgs e);

        public delegate void syncMode_OnStateChanged(
            object sender,
            NationalInstruments.UI.ActionEventArgs e);

        public delegate void Port_OnSelectedIndexChanged(
            object sender,
            EventArgs e);


        public delegate void ATE_TrigSrc_OnSelectedIndexChanged(
           object sender,
           EventArgs e);

        public delegate void cmdPreset_OnTextChanged(
            object sender,
            EventArgs e);

        public delegate void chkSignalTest_OnCheckedChanged(
            object sender,
            EventArgs e);

        public delegate void chkBoxChanged(
            object sender,
            EventArgs e);

        public delegate void cmdTrigger_OnTextChanged(
            object sender,
            EventArgs e);

        public delegate void chkAutoAtt_OnCheckedChanged(
            object sender,
            EventArgs e);

        public delegate void chkUUTInterr_OnCheckedChanged(
            object sender,
            EventArgs e);

        public delegate void cboMeasurements_OnSelectedIndexChanged(
            object sender,
            EventArgs e);

        /// <summary>
        /// Unlike the other selection delegates, this one carries an extra int filter argument
        /// after the event args.
        /// </summary>
        public delegate void cboPulseChar_OnSelectedIndexChanged(
            object sender,
            EventArgs e,int filter);

        public delegate void cboQuad_OnSelectedIndexChanged(
            object sender,
            EventArgs e);

        public delegate void cmdClearCh1_OnTextChanged(
            object sender,
            EventArgs e);

        public delegate void cmdClearCh2_OnTextChanged(
            object sender,
            EventArgs e);

        public delegate void numericUpDownChanged(
            object sender,
            EventArgs e);

        public delegate void comboSelectionMade(
            object sender,
            EventArgs e);

        /// <summary>
        /// These two take System.Timers ElapsedEventArgs, through the T alias, so they match a
        /// System.Timers.Timer Elapsed handler and not a WinForms timer.
        /// </summary>
        public delegate void timer_updatescale(
            object sender, T.ElapsedEventArgs e);
 

        public delegate void XSecsNoInterrogations_Elapsed(
            object sender, T.ElapsedEventArgs e);
        #endregion

        #region struct: Scope Status (swStatusStruct)
        /// <summary>
        /// Private value type that snapshots the scope settings. As a struct it is copied on
        /// assignment, so a changed copy does not change the stored one.
        /// </summary>
        struct swStatusStruct
        {
            public bool scp_meas;
            public int measType;
            public int pulseSelect;
            public int srcCh1;
            public int srcCh2;
            public int spr;
            public bool chkCh1;
            public bool chkCh2;
            public int trgSrc;
            public bool topBot;
            public bool norm;
            public double trgLvl;
            public int ws;
            public bool trgEdge;
            public int prt;
            public int xScl;
            public int m_scopeT;
            public int m_blkCnt;
            public int m_xSize;
            public int m_y1Size;
            public int m_y2Size;
            public double m_xPos;
            public double m_y1Pos;
            public double m_y2Pos;
            public double m_y1Move;
            public double m_y2Move;
            public int aa;
            public int quadrant;
        };
        #endregion struct: Scope Status (swStatusStruct)
        #region class PulseData

        /// <summary>
        /// Measurement state for one pulse. It keeps the shown values, sliding sample windows with
        /// running sums, min/max extremes and flags that turn averaging on or off.
        /// </summary>
        public class PulseData
        {
            /// <summary>
            /// Each pair is [min, max] and starts inverted, min high and max low, so the first
            /// updateMaxMin replaces both. Example: powerXtr {200, -200} with powerF -12 becomes
            /// {-12, -12}. resetMaxMin restores these same start values.
            /// </summary>
            public double[] powerXtr = new double[] { 200, -200 };
            public int[] posXtr = new int[] { 1000000, -1000000 };
            public int[] widthXtr = new int[] { 1000000, -1000000 };
            public double[] freqXtr = new double[] { 10000, 0 };
            /// <summary>
            /// Set only by clean(). Values 26 to 28 are folded to 25, and 25 makes updateMaxMin
            /// track posDfDataRiseEdge instead of pos.
            /// </summary>
            public int pulseIdx;
            public double powerF;
            public double powerR;
            public int pos;
            public int width;
            public int riseT;
            public int fallT;
            public string name;
            public double freq;
            public double nominalFreq;
            public int posDfDataRiseEdge;

            /// <summary>
            /// avgOnWid also governs riseT and fallT in Update, so rise and fall have no switch of
            /// their own.
            /// </summary>
            public bool avgOnPos = true;
            public bool avgOnWid = true;
            public bool avgOnPwr = true;
            public bool avgOnFreq = true;

            /// <summary>
            /// Used as the sample count of a sliding-window mean: a queue is trimmed once its count
            /// exceeds the value. Example: with emaCnstPos 8, the ninth position sample drops the
            /// first.
            /// </summary>
            public double emaCnstFreq = 64;
            public double emaCnstWid = 8;
            public double emaCnstPwr = 8;
            public double emaCnstPos = 8;

            /// <summary>
            /// While a flag is true, the next nonzero reading is copied as it is instead of
            /// averaged. resetParam itself is only cleared in Update and is never read to pick a
            /// value here.
            /// </summary>
            public bool resetParam = true;
            public bool resetParam_pos = true;
            public bool resetParam_wid = true;
            public bool resetParam_rise = true;
            public bool resetParam_fall = true;
            public bool resetParam_power = true;

            /// <summary>
            /// Each queue holds the current window, and its sum is kept in step on every enqueue
            /// and dequeue, so the mean costs one division. The integer sums are long, so adding
            /// many int readings does not overflow int.
            /// </summary>
            public Queue<double> freqSamples = new Queue<double>();
            public Queue<double> powerFSamples = new Queue<double>();
            public Queue<double> powerRSamples = new Queue<double>();
            public Queue<int> posSamples = new Queue<int>();
            public Queue<int> posDFDataSamples = new Queue<int>();
            public Queue<int> widthSamples = new Queue<int>();
            public Queue<int> riseSamples = new Queue<int>();
            public Queue<int> fallSamples = new Queue<int>();

            public double freqSum = 0;
            public double powerFSum = 0;
            public double powerRSum = 0;
            public long posSum = 0;
            public long posDFDataSum = 0;
            public long widthSum = 0;
            public long riseSum = 0;
            public long fallSum = 0;
            /// <summary>
            /// Clears values, sample windows and extremes and re-arms every first-sample flag.
            /// </summary>
            public void clean(int pIdx)
            {
                // Indexes 26 to 28 collapse to 25 so every P6 entry shares one name; the others
                // keep their own. Example: 27 becomes 25, 29 stays 29. Any index past 35 or below 0
                // throws at the name lookup further down.
                pulseIdx = ((pIdx > 25) && (pIdx < 29)) ? 25 : pIdx;

                this.powerF = 0;
                this.powerFSamples.Clear();
                this.powerFSum = 0;

                this.powerR = 0;
                this.powerRSamples.Clear();
                this.powerRSum = 0;

                this.pos = 0;
                this.posSamples.Clear();
                this.posSum = 0;
                this.posDfDataRiseEdge = 0;
                this.posDFDataSamples.Clear();
                this.posDFDataSum = 0;

                this.width = 0;
                this.widthSamples.Clear();
                this.widthSum = 0;

                this.riseT = 0;
                this.riseSamples.Clear();
                this.riseSum = 0;
                this.fallT = 0;
                this.fallSamples.Clear();
                this.fallSum = 0;
                this.name = pulseNames[this.pulseIdx];
                this.freq = 0;
                this.freqSamples.Clear();
                this.freqSum = 0;
                this.resetMaxMin();
                this.resetParam = true;
                this.resetParam_fall = true;
                this.resetParam_pos = true;
                this.resetParam_power = true;
                this.resetParam_rise = true;
                this.resetParam_wid = true;
            }

            /// <summary>
            /// Checks only power, position, width, rise and fall, not freq or posDfDataRiseEdge. An
            /// averaged result that happens to be all zeros also counts as clean.
            /// </summary>
            public bool isClean()
            {
                return this.powerF == 0 && this.powerR == 0 && this.pos == 0 && this.width == 0 && this.riseT == 0 && this.fallT == 0;
            }

            /// <summary>
            /// Merges the reading pd into this object one group at a time. A group that has
            /// averaging on and its flag armed takes the first nonzero value as is; otherwise the
            /// value goes through that group's window. The copied first value is not put into the
            /// window. Example: power first -10 is copied, the next -12 gives a window [-12] and a
            /// mean of -12. A zero reading while the flag is armed is averaged and leaves the flag
            /// set. Frequency is not touched here, and the result is always true.
            /// </summary>
            public bool Update(PulseData pd, bool freqready)
            {
                if (this.avgOnPwr)
                {
                    // Only powerF is tested for nonzero; powerR is copied or averaged along with
                    // it.
                    if (this.resetParam_power && pd.powerF != 0)
                    {
                        this.powerF = pd.powerF;
                        this.powerR = pd.powerR;
                        this.resetParam_power = false;
                    }
                    else
                    {
                        double[] retVal = this.PowerRunningAverage(pd.powerF, pd.powerR);
                        this.powerF = retVal[0];
                        this.powerR = retVal[1];
                    }
                }
                else
                {
                    this.powerR = pd.powerR;
                    this.powerF = pd.powerF;
                }

                if (this.avgOnPos)
                {
                    if (this.resetParam_pos && pd.pos != 0)
                    {
                        this.pos = pd.pos;
                        this.posDfDataRiseEdge = pd.posDfDataRiseEdge;
                        this.resetParam_pos = false;
                    }
                    else
                    {
                        this.pos = this.PosRunningAverage(pd.pos);
                        this.posDfDataRiseEdge = this.PosDFDataRunningAverage(pd.posDfDataRiseEdge);
                    }
                }
                else
                {
                    this.pos = pd.pos;
                    this.posDfDataRiseEdge = pd.posDfDataRiseEdge;
                }

                if (this.avgOnWid)
                {
                    if (this.resetParam_wid && pd.width != 0)
                    {
                        this.width = pd.width;
                        this.resetParam_wid = false;
                    }
                    else
                    {
                        this.width = this.WidthRunningAverage(pd.width);
                    }
                }
                else
                {
                    this.width = pd.width;
                }

                // Rise and fall are gated by avgOnWid and share the emaCnstWid window with width.
                if (this.avgOnWid)
                {
                    if (this.resetParam_rise && pd.riseT != 0)
                    {
                        this.riseT = pd.riseT;
                        this.resetParam_rise = false;
                    }
                    else
                    {
                        this.riseT = this.RiseRunningAverage(pd.riseT);
                    }
                }
                else
                {
                    this.riseT = pd.riseT;
                }

                if (this.avgOnWid)
                {
                    if (this.resetParam_fall && pd.fallT != 0)
                    {
                        this.fallT = pd.fallT;
                        this.resetParam_fall = false;
                    }
                    else
                    {
                        this.fallT = this.FallRunningAverage(pd.fallT);
                    }
                }
                else
                {
                    this.fallT = pd.fallT;
                }

                // Runs after every field is merged, so the extremes follow the averaged values,
                // not the raw readings.
                this.updateMaxMin(freqready);
                if (this.resetParam == true)
                {
                    this.resetParam = false;
                }
                return true;
            }

            /// <summary>
            /// An emaCnst argument of exactly 1.0, or an emaCnstFreq of 1 or less, stores the
            /// reading directly. Any other argument value is not used: the window length comes from
            /// the emaCnstFreq field. Frequency has no first-sample flag, so averaging starts with
            /// the first reading.
            /// </summary>
            public void updateFreq(double freqParm, double emaCnst)
            {
                if (emaCnst == 1.0)
                { this.freq = freqParm; return; }
                if (this.avgOnFreq)
                {
                    if (this.emaCnstFreq <= 1)
                    {
                        this.freq = freqParm;
                        return;
                    }
                    this.freq = this.FrequencyRunningAverage(freqParm);
                }
                else
                    this.freq = freqParm;
            }

            /// <summary>
            /// At most one sample leaves per call, so after emaCnstFreq is lowered the queue keeps
            /// its length instead of shrinking. Because a sample was just enqueued, the count is
            /// never zero when it is checked.
            /// </summary>
            private double FrequencyRunningAverage(double freq)
            {
                this.freqSum += freq;
                this.freqSamples.Enqueue(freq);
                if (this.freqSamples.Count > this.emaCnstFreq)
                {
                    this.freqSum -= this.freqSamples.Dequeue();
                }

                return this.freqSamples.Count > 0 ? this.freqSum / this.freqSamples.Count : 0;
            }

            /// <summary>
            /// Forward and reverse power keep separate windows but share the emaCnstPwr length.
            /// Index 0 of the result holds the forward mean and index 1 the reverse mean.
            /// </summary>
            private double[] PowerRunningAverage(double powerF, double powerR)
            {
                double[] rtVal = new double[2];

                this.powerFSum += powerF;
                this.powerFSamples.Enqueue(powerF);
                if (this.powerFSamples.Count > this.emaCnstPwr)
                {
                    this.powerFSum -= this.powerFSamples.Dequeue();
                }
                rtVal[0] = this.powerFSamples.Count > 0 ? this.powerFSum / this.powerFSamples.Count : 0;

                this.powerRSum += powerR;
                this.powerRSamples.Enqueue(powerR);
                if (this.powerRSamples.Count > this.emaCnstPwr)
                {
                    this.powerRSum -= this.powerRSamples.Dequeue();
                }

                rtVal[1] = this.powerRSamples.Count > 0 ? this.powerRSum / this.powerRSamples.Count : 0;

                return rtVal;
            }

            /// <summary>
            /// The long sum divided by the count truncates toward zero before the cast. Example: a
            /// window [500, 503] gives 1003 / 2 = 501.
            /// </summary>
            private int PosRunningAverage(int pos)
            {
                this.posSum += pos;
                this.posSamples.Enqueue(pos);
                if (this.posSamples.Count > this.emaCnstPos)
                {
                    this.posSum -= this.posSamples.Dequeue();
                }
                return this.posSamples.Count > 0 ? (int)(this.posSum / this.posSamples.Count) : 0;
            }

            /// <summary>
            /// Uses the emaCnstPos length, so the rise-edge position window stays the same size as
            /// the position window.
            /// </summary>
            private int PosDFDataRunningAverage(int pos)
            {
                this.posDFDataSum += pos;
                this.posDFDataSamples.Enqueue(pos);
                if (this.posDFDataSamples.Count > this.emaCnstPos)
                {
                    this.posDFDataSum -= this.posDFDataSamples.Dequeue();
                }
                return this.posDFDataSamples.Count > 0 ? (int)(this.posDFDataSum / this.posDFDataSamples.Count) : 0;
            }

            /// <summary>
            /// Width, rise and fall all trim against emaCnstWid, and each truncates its integer
            /// mean like the position window.
            /// </summary>
            private int WidthRunningAverage(int wid)
            {
                this.widthSum += wid;
                this.widthSamples.Enqueue(wid);

                if (this.widthSamples.Count > this.emaCnstWid)
                {
                    this.widthSum -= this.widthSamples.Dequeue();
                }

                return this.widthSamples.Count > 0 ? (int)(this.widthSum / this.widthSamples.Count) : 0;
            }

            private int RiseRunningAverage(int rise)
            {
                this.riseSum += rise;
                this.riseSamples.Enqueue(rise);

                if (this.riseSamples.Count > this.emaCnstWid)
                {
                    this.riseSum -= this.riseSamples.Dequeue();
                }

                return this.riseSamples.Count > 0 ? (int)(this.riseSum / this.riseSamples.Count) : 0;
            }

            private int FallRunningAverage(int fall)
            {
                this.fallSum += fall;
                this.fallSamples.Enqueue(fall);

                if (this.fallSamples.Count > this.emaCnstWid)
                {
                    this.fallSum -= this.fallSamples.Dequeue();
                }

                return this.fallSamples.Count > 0 ? (int)(this.fallSum / this.fallSamples.Count) : 0;
            }

            /// <summary>
            /// Scales the difference by 1000 and rounds to the nearest integer. Example: freq
            /// 1030.0032 and nominalFreq 1030 give 3.2, which rounds to 3.
            /// </summary>
            public int freqError()
            {
                return (int)Math.Round((this.freq - this.nominalFreq) * 1000);
            }

            /// <summary>
            /// The min and max are checked independently, so a single value can set both. The
            /// frequency extremes change only when freqready is true, which keeps the start pair
            /// {10000, 0} until a frequency is marked ready.
            /// </summary>
            public void updateMaxMin(bool freqready)
            {
                if (this.powerXtr[0] > this.powerF)
                {
                    this.powerXtr[0] = this.powerF;
                }
                if (this.powerXtr[1] < this.powerF)
                {
                    this.powerXtr[1] = this.powerF;
                }

                if (this.pulseIdx != 25)
                {
                    if (this.posXtr[0] > this.pos)
                    {
                        this.posXtr[0] = this.pos;
                    }
                    if (this.posXtr[1] < this.pos)
                    {
                        this.posXtr[1] = this.pos;
                    }
                }
                else
                {
                    if (this.posXtr[0] > this.posDfDataRiseEdge)
                    {
                        this.posXtr[0] = this.posDfDataRiseEdge;
                    }
                    if (this.posXtr[1] < this.posDfDataRiseEdge)
                    {
                        this.posXtr[1] = this.posDfDataRiseEdge;
                    }
                }

                if (this.widthXtr[0] > this.width)
                {
                    this.widthXtr[0] = this.width;
                }
                if (this.widthXtr[1] < this.width)
                {
                    this.widthXtr[1] = this.width;
                }

                if (freqready == true)
                {
                    if (this.freqXtr[0] > this.freq)
                    {
                        this.freqXtr[0] = this.freq;
                    }
                    if (this.freqXtr[1] < this.freq)
                    {
                        this.freqXtr[1] = this.freq;
                    }
                }
            }

            public void resetMaxMin()
            {
                this.powerXtr[0] = 200;
                this.powerXtr[1] = -200;
                this.posXtr[0] = 1000000;
                this.posXtr[1] = -1000000;
                this.widthXtr[0] = 1000000;
                this.widthXtr[1] = -1000000;
                this.freqXtr[0] = 10000;
                this.freqXtr[1] = 0;
            }

            /// <summary>
            /// Only bits 4, 8, 16 and 32 are read; any other bits are ignored. Example: 40, which
            /// is 32 plus 8, turns power and width averaging on and position and frequency
            /// averaging off.
            /// </summary>
            public void setAvgFlags(int bitMap)
            {
                // convert to bool
                this.avgOnPos = ((bitMap & 4) != 0) ? true : false;
                this.avgOnWid = ((bitMap & 8) != 0) ? true : false;
                this.avgOnFreq = ((bitMap & 16) != 0) ? true : false;
                this.avgOnPwr = ((bitMap & 32) != 0) ? true : false;
            }

            /// <summary>
            /// Rebuilds the same four bits, so a round trip drops any other bits: setAvgFlags(43)
            /// followed by getAvgFlags() returns 40.
            /// </summary>
            public int getAvgFlags()
            {
                int rtVal = this.avgOnPos ? 4 : 0;
                rtVal |= this.avgOnWid ? 8 : 0;
                rtVal |= this.avgOnFreq ? 16 : 0;
                rtVal |= this.avgOnPwr ? 32 : 0;

                return rtVal;
            }
        }
        #endregion class PulseData
    }
}
