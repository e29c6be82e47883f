/*
 * Holds one unlockable item's settings, which are read through Setting attributes from the
 * dictionary passed to the base class, and tracks whether the item is unlocked. Initialize must
 * run before Check, because Check uses the unlockable and id fields that only Initialize sets. The
 * unlock state is stored in EncryptedPlayerPrefs under a key built from the owner's id and the
 * item's id. An auto-unlock also raises the badge count for the owning unlockable's name by one.
 */
using System.Collections.Generic;


using UnityEngine;


namespace Spine
{
    /// <summary>
    /// Unlockable item.
    /// </summary>
    public class UnlockableItem : SettingsBase
    {
        [Setting("turn")]
        public bool turn;
        
        [Setting("rotate-player")]
        public int rotatePlayer;
        
        [Setting("rotate-enemy")]
        public int rotateEnemy;
        
        [Setting("trail")]
        public bool trail;
        
        [Setting("name")]
        public string name;
        
        [Setting("unlocked")]
        public bool unlocked;
        
        [Setting("auto-unlock")]
        public bool autoUnlock;
        
        [Setting("requirements")]
        public UnlockableRequirement[] requirements;
        
        [Setting("images")]
        public string[] images;
        
        /// <summary>
        /// These two fields are not read from settings; only Initialize assigns them.
        /// </summary>
        public int id;
        public Unlockable unlockable;
        
        public UnlockableItem(Dictionary<string, object> source) : base(source)
        {
        }
        
        public void Initialize(int id, Unlockable unlockable)
        {
            this.id = id;
            this.unlockable = unlockable;
            
            // A true unlocked value from settings skips both the stored lookup and the requirement
            // check.
            if (!unlocked)
            {
                // For unlockable id 3 and item id 2, the key is "unlockable_3_2"; a missing key
                // reads as 0, which means the item is still locked.
                unlocked = EncryptedPlayerPrefs.GetInt("unlockable_" + unlockable.id + "_" + this.id, 0) == 1;
                
                if (!unlocked && autoUnlock)
                {
                    // Check if all requirements are fullfilled
                    var fullFilled = true;
                    
                    // An empty requirements array leaves fullFilled true, so an auto-unlock item
                    // with no requirements unlocks at once.
                    for (var a = 0; a < requirements.Length; a++)
                    {
                        if (!requirements[a].fullFilled)
                        {
                            fullFilled = false;
                            
                            break;
                        }
                    }
                    
                    if (fullFilled)
                    {
                        // The badge is raised only once per item, because unlocked becomes true
                        // right after and the guard above then blocks this branch.
                        Badge.Set("unlockable_" + this.unlockable.name, Badge.Get("unlockable_" + this.unlockable.name) + 1);
                        
                        unlocked = true;
                        EncryptedPlayerPrefs.SetInt("unlockable_" + unlockable.id + "_" + this.id, 1);
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs the same requirement test again later, after Initialize; it does nothing if the
        /// item is already unlocked or autoUnlock is off.
        /// </summary>
        public void Check()
        {
            if (!unlocked && autoUnlock)
            {
                // Check if all requirements are fullfilled
                var fullFilled = true;
                
                for (var a = 0; a < requirements.Length; a++)
                {
                    if (!requirements[a].fullFilled)
                    {
                        fullFilled = false;
                        
                        break;
                    }
                }
                
                if (fullFilled)
                {
                    Badge.Set("unlockable_" + unlockable.name, Badge.Get("unlockable_" + unlockable.name) + 1);
                    
                    unlocked = true;
                    EncryptedPlayerPrefs.SetInt("unlockable_" + unlockable.id + "_" + id, 1);
                }
            }
        }
    }
}
