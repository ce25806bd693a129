/*
 * Tests the two static resolution tables and the saving and loading of DeviceSetup as XML. Each
 * table maps between list line, device index, display string and pixel size, returning -1, an
 * empty string or Size.Empty on a miss. CreateXml and ReadXml return "OK" or an error message, and
 * the setup tests write to temporary files that are deleted afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Teltavex;
using Xunit;

namespace VP728.Tests
{
    public class SetupTests
    {
        [Fact]
        public void ResolutionTables_MapBothWaysAndMissWithMinusOne()
        {
            var lines = new List<string>();
            ResolutionDictionary.GetListOfResolutions(ref lines);
            Assert.Equal(43, lines.Count);
            Assert.Equal(96, ResolutionDictionary.GetIndexFromLine(39));
            Assert.Equal("Custom 1", lines[39]);
            Assert.Equal(39, ResolutionDictionary.GetLineFromIndex(96));
            Assert.Equal("1280x720@60", ResolutionDictionary.GetStringFromIndex(11));
            Assert.Equal(11, ResolutionDictionary.GetIndexFromString("1280x720@60"));
            Assert.Equal(new Size(640, 480), ResolutionDictionary.GetSizeFromIndex(33));
            // Index 33 is 640x480 here but 1920x1080 in the 730 table, so the same index means
            // different things per table.
            Assert.Equal("480p@59.94", ResolutionDictionary.GetStringFromIndex(33));
            Assert.Equal("", ResolutionDictionary.GetStringFromIndex(50));
            Assert.Equal(Size.Empty, ResolutionDictionary.GetSizeFromIndex(50));
            Assert.Equal(0, ResolutionDictionary.GetIndexFromSize(new Size(1920, 1080)));
            Assert.Equal(26, ResolutionDictionary.GetIndexFromSize(new Size(720, 576)));
            Assert.Equal(-1, ResolutionDictionary.GetIndexFromLine(43));
            Assert.Equal(-1, ResolutionDictionary.GetLineFromIndex(39));
            Assert.Equal(-1, ResolutionDictionary.GetIndexFromString("720P@59.94"));
            Assert.Equal(-1, ResolutionDictionary.GetIndexFromSize(new Size(1, 1)));

            // The same list is reused and ends with 44 entries, not 87, so the call replaces its
            // contents rather than appending.
            ResolutionDictionary_730.GetListOfResolutions(ref lines);
            Assert.Equal(44, lines.Count);
            Assert.Equal(96, ResolutionDictionary_730.GetIndexFromLine(40));
            Assert.Equal("Custom 1", lines[40]);
            Assert.Equal(40, ResolutionDictionary_730.GetLineFromIndex(96));
            Assert.Equal("720P@59.94", ResolutionDictionary_730.GetStringFromIndex(35));
            Assert.Equal(35, ResolutionDictionary_730.GetIndexFromString("720P@59.94"));
            Assert.Equal(new Size(1920, 1080), ResolutionDictionary_730.GetSizeFromIndex(33));
            Assert.Equal(Size.Empty, ResolutionDictionary_730.GetSizeFromIndex(50));
            Assert.Equal("", ResolutionDictionary_730.GetStringFromIndex(50));
            // In the 730 table an empty size resolves to index 96, the "Custom 1" entry, rather
            // than -1.
            Assert.Equal(96, ResolutionDictionary_730.GetIndexFromSize(Size.Empty));
            Assert.Equal(-1, ResolutionDictionary_730.GetIndexFromLine(44));
            Assert.Equal(-1, ResolutionDictionary_730.GetLineFromIndex(50));
            Assert.Equal(-1, ResolutionDictionary_730.GetIndexFromString("408p@59.94"));
            Assert.Equal(-1, ResolutionDictionary_730.GetIndexFromSize(new Size(1, 1)));
        }

        [Fact]
        public void DeviceSetup_SavedFileReadsBackTheSameSetup()
        {
            var path = Path.GetTempFileName();
            try
            {
                // The constructor takes the window and input counts, shown by the 2 windows and 9
                // inputs read back below.
                var saved = new DeviceSetup(2, 9);
                saved.is730 = true;
                saved.OutputResolutionIndex = 23;
                saved.OutputResolution = new Size(1920, 1080);
                saved.PipType = PIPType.PicPlusPic;
                saved.Windows[1].Position = new Point(960, 270);
                saved.Windows[1].Size = new Size(320, 180);
                saved.Windows[1].Freeze = true;
                saved.Inputs[8].Info = "HDMI2";
                saved.ResolutionModeSet[2] = 7;
                saved.Image_Brightness = 42;
                Assert.Equal("OK", DeviceSetup.CreateXml(path, saved));

                // The target starts with 4 windows and 4 inputs, so the counts read back come from
                // the file, not from the object passed in.
                var read = new DeviceSetup(4, 4);
                Assert.Equal("OK", DeviceSetup.ReadXml(path, ref read));
                Assert.NotSame(saved, read);
                Assert.True(read.is730);
                Assert.Equal(23, read.OutputResolutionIndex);
                Assert.Equal(new Size(1920, 1080), read.OutputResolution);
                Assert.Equal(PIPType.PicPlusPic, read.PipType);
                Assert.Equal(2, read.Windows.Count);
                Assert.Equal(new Point(960, 270), read.Windows[1].Position);
                Assert.Equal(new Size(320, 180), read.Windows[1].Size);
                Assert.True(read.Windows[1].Freeze);
                Assert.False(read.Windows[0].Freeze);
                Assert.Equal(9, read.Inputs.Count);
                Assert.Equal("HDMI2", read.Inputs[8].Info);
                // Only the third mode entry was set, and the others read back as 0.
                Assert.Equal(new[] { 0, 0, 7 }, read.ResolutionModeSet);
                Assert.Equal(42, read.Image_Brightness);
                // Audio_Bass was never set, so -500 is the value a fresh setup carries through the
                // file.
                Assert.Equal(-500, read.Audio_Bass);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DeviceSetup_ReadOnlyFileOpenInAViewerStillLoads()
        {
            var path = Path.GetTempFileName();
            try
            {
                var saved = new DeviceSetup(2, 9);
                saved.OutputResolutionIndex = 23;
                Assert.Equal("OK", DeviceSetup.CreateXml(path, saved));
                File.SetAttributes(path, FileAttributes.ReadOnly);

                var read = new DeviceSetup(2, 9);
                // The stream grants others only read access. ReadXml succeeding here shows it
                // opens the file without asking for write access.
                using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)) // a viewer that lets others only read
                    Assert.Equal("OK", DeviceSetup.ReadXml(path, ref read));
                Assert.Equal(23, read.OutputResolutionIndex);
            }
            finally
            {
                // File.Delete throws on a read-only file, so the attribute is cleared first.
                File.SetAttributes(path, FileAttributes.Normal);
                File.Delete(path);
            }
        }

        [Fact]
        public void DeviceSetup_MissingFileOrFolderGivesTheErrorAndKeepsTheSetup()
        {
            // A random name in the temp folder that is never created.
            var missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var setup = new DeviceSetup(2, 9);
            // The original reference is kept to prove a failed read leaves the ref argument
            // unchanged.
            var kept = setup;

            var message = DeviceSetup.ReadXml(missing, ref setup);
            Assert.NotEqual("OK", message);
            Assert.Contains(missing, message);
            Assert.Same(kept, setup);

            // Writing into the missing folder fails and does not create it.
            Assert.NotEqual("OK", DeviceSetup.CreateXml(Path.Combine(missing, "setup.xml"), setup));
            Assert.False(Directory.Exists(missing));
        }
    }
}
