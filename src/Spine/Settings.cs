using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// The game's settings, read from Resources/settings.json at start.
    /// </summary>
    public class Settings : SettingsBase
    {
        [Setting("vars")]
        public Var[] vars;
        [Setting("missions")]
        public Mission[] missions;
        [Setting("unlockables")]
        public Unlockable[] unlockables;

        public Settings(Dictionary<string, object> source) : base(source) { }
    }
}
