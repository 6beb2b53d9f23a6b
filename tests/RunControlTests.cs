/*
 * Tests the run control options. A RunOptions and its sets must survive an XML round trip through
 * XmlSerializer, and a set must turn its size and unit pairs into TimeSpans. Paired flags in
 * RunSettings and RunSchedules must clear one another. Replacing a set in RunControlSets must
 * raise ListChanged only when a different item goes in.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Valnoria.LightRidge.Runcontrol;
using Xunit;

namespace Valnoria.Tests
{
    public class RunControlTests
    {
        [Fact]
        public void RunOptionsSavedAsXmlComeBackWithTheirSets()
        {
            // The program keeps its run options in an XML file between sessions.
            RunOptions options = new RunOptions();
            // AddNew creates the set inside the list and returns it, so the edits below change the
            // listed set.
            RunControlSet set = options.RunControlSetsObj.AddNew();
            set.SetName = "Hourly";
            set.NumberOfPasses = 3;
            set.RunSettingsObj.IsHistorical = true;
            set.DataWindowObj.DataWindowSize = 2;
            set.DataWindowObj.DataWindowUnits = "Hrs";
            set.DataWindowObj.StartTime = new DateTime(2024, 3, 1, 6, 0, 0);
            // Index 0 selects the one set just added, and the same index is used to read it back
            // after the round trip.
            options.SelectedRunControlIndex = 0;

            XmlSerializer serializer = new XmlSerializer(typeof(RunOptions));
            StringWriter text = new StringWriter();
            serializer.Serialize(text, options);
            // Only what XmlSerializer writes comes back, so each value checked below must be a
            // public member it serializes.
            RunOptions back = (RunOptions)serializer.Deserialize(new StringReader(text.ToString()));

            RunControlSet read = back.RunControlSetsObj[back.SelectedRunControlIndex];
            Assert.Equal("Hourly", read.SetName);
            Assert.Equal(3, read.NumberOfPasses);
            Assert.True(read.RunSettingsObj.IsHistorical);
            Assert.Equal(new DateTime(2024, 3, 1, 6, 0, 0), read.DataWindowObj.StartTime);
            // The window size of 2 with units "Hrs" gives two hours.
            Assert.Equal(TimeSpan.FromHours(2), read.GetDataWindowSpan());
        }

        [Fact]
        public void SpansFollowTheirUnits()
        {
            RunControlSet set = new RunControlSet();
            set.DataWindowObj.DataWindowSize = 3;
            set.DataWindowObj.DataWindowUnits = "Days";
            set.RunSettingsObj.LagTime = 90;
            set.RunSettingsObj.LagTimeUnits = "Sec";
            set.RunSchedulesObj.TimeIncrement = 15;
            set.RunSchedulesObj.TimeIncrementUnits = "Min";
            // Each size is read with its own unit string: 3 with "Days", 90 with "Sec" and 15 with
            // "Min".
            Assert.Equal(TimeSpan.FromDays(3), set.GetDataWindowSpan());
            Assert.Equal(TimeSpan.FromSeconds(90), set.GetLagSpan());
            Assert.Equal(TimeSpan.FromMinutes(15), set.GetTimeIncrementSpan());

            set.RunSchedulesObj.TimeIncrementUnits = "Weeks";
            // A unit string that is not recognised gives TimeSpan.Zero rather than throwing.
            Assert.Equal(TimeSpan.Zero, set.GetTimeIncrementSpan());
        }

        [Fact]
        public void RunModesAndDataSetOrdersExcludeEachOther()
        {
            RunSettings settings = new RunSettings();
            settings.IsCurrent = true;
            // Setting ForwardLooking clears IsCurrent. Clearing ForwardLooking afterwards restores
            // neither IsCurrent nor IsHistorical.
            settings.ForwardLooking = true;
            Assert.False(settings.IsCurrent);
            settings.ForwardLooking = false;
            Assert.False(settings.IsCurrent);
            Assert.False(settings.IsHistorical);

            RunSchedules schedules = new RunSchedules();
            schedules.TimeIncrementFlag = true;
            // Each data-set order flag clears the one set before it: sequential clears time
            // increment, and random clears sequential.
            schedules.SequentialDataSetFlag = true;
            Assert.False(schedules.TimeIncrementFlag);
            schedules.RandomDataSetFlag = true;
            Assert.False(schedules.SequentialDataSetFlag);
        }

        [Fact]
        public void ReplacingASetTellsTheBoundList()
        {
            RunControlSets sets = new RunControlSets();
            RunControlSet first = sets.AddNew();
            ListChangedEventArgs seen = null;
            sets.ListChanged += (s, e) => seen = e;

            // Assigning the same instance to its own slot is expected to raise nothing.
            sets[0] = first;
            Assert.Null(seen);
            sets[0] = new RunControlSet();
            // Putting in a different instance is reported as ItemAdded at index 0 rather than as
            // ItemChanged.
            Assert.Equal(ListChangedType.ItemAdded, seen.ListChangedType);
            Assert.Equal(0, seen.NewIndex);
        }
    }
}
