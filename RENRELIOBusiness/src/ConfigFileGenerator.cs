/*
 * Plain data holders with no behavior: an observable collection of siren entries, each with an
 * enable flag and a priority, and an option record with id, name, description and status.
 */
using System.Collections.ObjectModel;
using System.Windows;
using RENRELIO.Business.Entities;

namespace RENRELIO.Business
{
    public class ConfigFileGenerator
    {
        public ObservableCollection<SirenCfg> MainConfig { get; set; }
    }


    public class SirenCfg
    {
        public bool IsEnable { get; set; }
        public int Priority { get; set; }

    }

    public class SystemOption
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Status { get; set; }
    }
}
