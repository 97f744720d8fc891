/*
 * Checks that every shipped default and blank JSON configuration for four panel heads deserializes
 * into a Feature whose InputList values number exactly Siren_St.FeatureCount. The feature at the
 * global-setting position must be bound to the siren initialization input. The features together
 * must cover every input that head's panel can open. PA640 files are checked against the PA640
 * list, and the other three heads against inputs 1 to 30.
 */
using Newtonsoft.Json;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace RENRELIO.Tests
{
    /// <summary>
    /// The shipped default and blank configurations, read as XMLControl.PA640JSONRead reads them.
    /// </summary>
    public class ConfigurationFileTests
    {
        /// <summary>
        /// The PA640 panel's controls (PA640View) open their SirenInputs Tag, except the dial's OFF.
        /// </summary>
        private static readonly SirenInputs[] PA640PanelInputs = new[]
        {
            SirenInputs.Button1, SirenInputs.Button2, SirenInputs.Button3, SirenInputs.Button4, SirenInputs.Button5,
            SirenInputs.Button6, SirenInputs.Button7, SirenInputs.Button8, SirenInputs.Button9, SirenInputs.Button10,
            SirenInputs.Tone1, SirenInputs.Tone2, SirenInputs.Tone3, SirenInputs.Off,
            SirenInputs.HF, SirenInputs.YELP, SirenInputs.WAIL, SirenInputs.MANUAL, SirenInputs.TWO, SirenInputs.TONE1, SirenInputs.TONE2,
            SirenInputs.Park, SirenInputs.Horn, SirenInputs.PTT, SirenInputs.Ignition, SirenInputs.Battery_V,
            SirenInputs.Input_1, SirenInputs.Input_2, SirenInputs.Input_3, SirenInputs.Input_4
        }.Concat(Enumerable.Range((int)SirenInputs.CAN_1, 16).Cast<SirenInputs>()).ToArray();

        /// <summary>
        /// The SSP3000-style panel (SSP3000View) opens the input numbered by each button's Tag, 1 to 30.
        /// </summary>
        private static readonly SirenInputs[] SSPPanelInputs = Enumerable.Range(1, 30).Cast<SirenInputs>().ToArray();

        /// <summary>
        /// Each head runs as its own case, and each case checks two files, so eight files are
        /// covered.
        /// </summary>
        [Theory]
        [InlineData("PA640")]
        [InlineData("SSP3000")]
        [InlineData("SSP2000")]
        [InlineData("PA300-CN")]
        public void ShippedConfigurationsHoldTheFeaturesAndPanelInputsTheReaderRestores(string head)
        {
            // Default and Blank files must pass the same checks, and the failure message names
            // whichever file fails.
            foreach (var name in new[] { "Default_" + head, "Blank_" + head })
            {
                // The files are read from a Documents folder under the test run's base directory,
                // so they must be copied to the output.
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documents", name + ".json");
                // The dictionary keys are dropped, and the assertions below index this list by
                // position in the Values enumeration.
                var features = JsonConvert.DeserializeObject<Feature>(File.ReadAllText(path)).InputList.Values.ToList();

                Assert.Equal(Siren_St.FeatureCount, features.Count);
                Assert.Equal(SirenInputs.SIREN_INITIALIZATION_INPUT, features[Constants.GlobalSettingFeature].property.Input);
                // Except returns the panel inputs that no feature is bound to; duplicates on
                // either side do not matter.
                var missing = (head == "PA640" ? PA640PanelInputs : SSPPanelInputs).Except(features.Select(x => x.property.Input)).ToList();
                // Missing inputs are listed as their numbers, for example "lacks the panel inputs
                // 3, 17".
                Assert.True(missing.Count == 0, name + " lacks the panel inputs " + string.Join(", ", missing.Select(x => (int)x)));
            }
        }
    }
}
