using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// A game value, such as the points of the last game, that the game sets and requirements read.
    /// </summary>
    public class Var : SettingsBase
    {
        [Setting("name")]
        public string name;

        public int currentValue;

        public Var(Dictionary<string, object> source) : base(source) { }
    }

    public static class VarManager
    {
        public static Dictionary<string, Var> lookup = new Dictionary<string, Var>();
    }
}
