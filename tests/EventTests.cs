/*
 * Checks that each child control of rtcaScope, found by its designer name, raises exactly one
 * matching public event when changed, and with which sender. The constructor subscribes a recorder
 * to all fourteen events, so each test sees every event fired and can assert that only the
 * expected one appears. Switches, combo boxes and check boxes must pass the child control itself
 * as sender. The button and block-count events take no arguments and are recorded with null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using NationalInstruments.UI.WindowsForms;
using uctrlScope;
using Xunit;

namespace uctrlScope.Tests
{
    public class EventTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test case, so every case gets its own
        /// control and an empty fired list.
        /// </summary>
        readonly rtcaScope scope = new rtcaScope();
        // Each event that fired, with the sender it passed (null for the buttonPushed events).
        readonly List<KeyValuePair<string, object>> fired = new List<KeyValuePair<string, object>>();

        public EventTests()
        {
            scope.scope_measurement_switched += (sender, e) => add("scope_measurement_switched", sender);
            scope.normal_single_switched += (sender, e) => add("normal_single_switched", sender);
            scope.rising_falling_switched += (sender, e) => add("rising_falling_switched", sender);
            scope.Top_Bottom_switched += (sender, e) => add("Top_Bottom_switched", sender);
            scope.single_shot += () => add("single_shot", null);
            scope.saveWF1 += () => add("saveWF1", null);
            scope.saveWF2 += () => add("saveWF2", null);
            scope.delWF += () => add("delWF", null);
            scope.blkCntChanged += () => add("blkCntChanged", null);
            scope.sourceSelectedCh1 += (sender, e) => add("sourceSelectedCh1", sender);
            scope.sourceSelectedCh2 += (sender, e) => add("sourceSelectedCh2", sender);
            scope.sourceSelectedTrig += (sender, e) => add("sourceSelectedTrig", sender);
            scope.enabledCh1 += (sender, e) => add("enabledCh1", sender);
            scope.enabledCh2 += (sender, e) => add("enabledCh2", sender);
        }

        void add(string name, object sender)
        {
            fired.Add(new KeyValuePair<string, object>(name, sender));
        }

        T control<T>(string name) where T : Control
        {
            // Controls[name] matches the Name set in the designer. Assert.IsType fails on null or
            // a wrong type, and it returns the control already cast.
            return Assert.IsType<T>(scope.Controls[name]);
        }

        void assertOnly(string name, object sender)
        {
            // The whole recorded list is compared to a single entry, so an extra event, a missing
            // event or a different sender all fail.
            Assert.Equal(new[] { new KeyValuePair<string, object>(name, sender) }, fired);
        }

        [Theory]
        [InlineData("swScopeMeas", "scope_measurement_switched")]
        [InlineData("swNormSingle", "normal_single_switched")]
        [InlineData("swRiseFall", "rising_falling_switched")]
        [InlineData("swTopBottom", "Top_Bottom_switched")]
        public void SwitchRaisesItsEvent(string name, string eventName)
        {
            Switch sw = control<Switch>(name);
            // Inverting the current state guarantees a change. The Switch raises StateChanged from
            // OnCheckedChanged.
            sw.Checked = !sw.Checked;
            assertOnly(eventName, sw);
        }

        [Theory]
        [InlineData("btnSingleShot", "single_shot")]
        [InlineData("btnSaveWF1", "saveWF1")]
        [InlineData("btnSaveWF2", "saveWF2")]
        [InlineData("btnDelWF", "delWF")]
        public void ButtonRaisesItsEvent(string name, string eventName)
        {
            control<Button>(name).PerformClick();
            assertOnly(eventName, null);
        }

        [Fact]
        public void BlockCountRaisesBlkCntChanged()
        {
            // UpButton adds one increment to the value, so ValueChanged should fire exactly once.
            control<NumericUpDown>("numBlkCnt").UpButton();
            assertOnly("blkCntChanged", null);
        }

        [Theory]
        [InlineData("cboSrcCh1", "sourceSelectedCh1", 20)]
        [InlineData("cboSrcCh2", "sourceSelectedCh2", 20)]
        [InlineData("cboTrigSrc", "sourceSelectedTrig", 7)]
        public void SourceSelectionRaisesItsEvent(string name, string eventName, int items)
        {
            ComboBox cbo = control<ComboBox>(name);
            // The lists must already hold 20 channel sources, or 7 trigger sources, as soon as the
            // control is built.
            Assert.Equal(items, cbo.Items.Count);
            // This relies on index 2 not already being selected. Otherwise no change event fires
            // and assertOnly fails.
            cbo.SelectedIndex = 2;
            assertOnly(eventName, cbo);
        }

        [Theory]
        [InlineData("chkCh1", "enabledCh1")]
        [InlineData("chkCh2", "enabledCh2")]
        public void ChannelEnableRaisesItsEvent(string name, string eventName)
        {
            CheckBox chk = control<CheckBox>(name);
            // Setting true counts as a change only if the box starts unchecked, which the test
            // depends on.
            chk.Checked = true;
            assertOnly(eventName, chk);
        }
    }
}
