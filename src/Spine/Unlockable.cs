/*
 * Builds unlockable groups and their requirements from the parsed settings; after parsing,
 * BackBone calls Initialize with each group's array index, and the group passes itself and each
 * item's index to that item.
 */
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// A group of unlockable items, such as skins.
    /// </summary>
    public class Unlockable : SettingsBase
    {
        [Setting("name")]
        public string name;
        [Setting("items")]
        public UnlockableItem[] items;

        public int id;

        public Unlockable(Dictionary<string, object> source) : base(source) { }

        public void Initialize(int id)
        {
            this.id = id;
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Initialize(i, this);
            }
        }
    }

    /// <summary>
    /// Met when the var's current value reaches the requirement.
    /// </summary>
    public class UnlockableRequirement : SettingsBase
    {
        [Setting("var")]
        public string type;
        [Setting("requirement")]
        public int requirement;

        public bool fullFilled
        {
            get
            {
                // The var name must be a key in VarManager.lookup, which BackBone fills from the
                // settings vars; an unknown name throws. A current value of 5 meets a requirement
                // of 5.
                return VarManager.lookup[type].currentValue >= requirement;
            }
        }

        public UnlockableRequirement(Dictionary<string, object> source) : base(source) { }
    }
}
