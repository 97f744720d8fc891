using Newtonsoft.Json;
using RENRELIO.Business;
using RENRELIO.Business.Entities;
using System;
using System.IO;
using System.Linq;
using Xunit;
using static RENRELIO.Business.Enums;

namespace RENRELIO.Tests
{
    /// <summary>
    /// The shipped default and blank configurations, read as XMLControl.PA640JSONRead reads them.
    /// </summary>
    public class ConfigurationFileTests
    {
        [Fact]
        public void ShippedConfigurationsHoldWhatTheReaderRestores()
        {
            var names = new[] { "PA640", "SSP3000", "SSP2000", "PA300-CN" }.SelectMany(x => new[] { "Default_" + x, "Blank_" + x });
            foreach (var name in names)
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Documents", name + ".json");
                var feature = JsonConvert.DeserializeObject<Feature>(File.ReadAllText(path));

                // The buttons are rebuilt in the order of the values; the global feature is entry 59.
                Assert.Equal(Enumerable.Range(0, Siren_St.FeatureCount).Select(i => "Feature " + i), feature.InputList.Keys);
                var features = feature.InputList.Values.ToList();
                Assert.Equal(SirenInputs.SIREN_INITIALIZATION_INPUT, features[Constants.GlobalSettingFeature].property.Input);
                // An input met twice would be replaced by its Id in AddConfiguration.
                var inputs = features.Select(x => x.property.Input).Where(x => x != SirenInputs.INPUT_COUNT).ToList();
                Assert.Equal(inputs.Count, inputs.Distinct().Count());
                foreach (var siren in features)
                {
                    Assert.Equal(6, siren.dependencyList.Length);
                    Assert.All(siren.dependencyList, x => Assert.Equal(SirenInputs.UNDEFINED, x.Input));
                    // 30 free ON slots, then 30 free OFF slots (Id and Step of the state).
                    Assert.Equal(60, siren.function.Length);
                    Assert.All(siren.function.Take(30), x => Assert.True(x.ButtonState == PA640ButtonStatus.ON && x.Id == 1 && x.Step == "ON"));
                    Assert.All(siren.function.Skip(30), x => Assert.True(x.ButtonState == PA640ButtonStatus.OFF && x.Id == 2 && x.Step == "OFF"));
                    Assert.All(siren.function, x => Assert.True(x.MID == 0 && x.PID == 0 && x.Data == 0 && string.IsNullOrEmpty(x.Title)));
                }
                if (name.StartsWith("Blank_"))
                {
                    Assert.All(features, x => Assert.Equal(0u, x.isEnabled));
                }
                else if (name == "Default_PA640")
                {
                    Assert.Equal("B1", features.Single(x => x.property.Input == SirenInputs.Button1).property.ButtonName);
                    Assert.Equal(1u, features.Single(x => x.property.Input == SirenInputs.Button1).isEnabled);
                }
                // The file as PA640XMLWrite writes it back reads the same.
                var again = JsonConvert.DeserializeObject<Feature>(JsonConvert.SerializeObject(feature));
                Assert.Equal(JsonConvert.SerializeObject(feature), JsonConvert.SerializeObject(again));
            }
        }
    }
}
