using RENRELIO.Business;
using RENRELIO.Business.Tasks;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace RENRELIO.Tests
{
    /// <summary>
    /// The parts of the PA640 flash that run without WPF.
    /// </summary>
    public class DeviceJobsTests
    {
        /// <summary>
        /// XMLControl.PA640XMLWrite looks a selected tone up by Id and sends
        /// App_Data\ToneFiles\FileName under the number before its '_': each tone's file is
        /// shipped and that number is its Id.
        /// </summary>
        [Fact]
        public void EveryToneFileIsShippedUnderItsId()
        {
            var tones = LazyInstance<SirenFunctionTask>.Instance.GetToneSelectionList().Where(x => !string.IsNullOrEmpty(x.FileName)).ToList();

            Assert.NotEmpty(tones);
            foreach (var tone in tones)
            {
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "ToneFiles", tone.FileName)), tone.FileName);
                Assert.Equal(tone.Id, Convert.ToInt32(tone.FileName.Split('_')[0]));
            }
        }
    }
}
