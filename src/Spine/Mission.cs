/*
 * Missions come from the settings as an ordered list, and the stored mission_index points at the
 * current one; missions below it count as completed. The active flag, the index, each mission's
 * game count and each requirement's progress are read from EncryptedPlayerPrefs on first use and
 * written back whenever they are set. Initialize must run on a mission before its other members,
 * since it sets the id and links the requirements that form their storage keys. StartSession and
 * StartPlay reset per-session and per-game progress, and CheckRequirements adds each requirement's
 * current Var value; when all requirements hold, it marks the mission justCompleted and advances
 * the index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{

    [Serializable()]
    public class Mission : SettingsBase
    {

        public delegate MissionRequirement[] ParseDescriptionDelegate(string s);
        /// <summary>
        /// Used only for missions whose settings carry no requirements, to build them from the
        /// description text.
        /// </summary>
        public static ParseDescriptionDelegate parseDescription = null;

        /// <summary>
        /// Null until first read; the stored default of 1 means missions are active when nothing
        /// valid is saved.
        /// </summary>
        private static bool? _active = null;
        public static bool active
        {
            get
            {
                if (!_active.HasValue)
                {
                    _active = (EncryptedPlayerPrefs.GetInt("missions_active", 1) == 1);
                }
                return _active.Value;
            }
            set
            {
                EncryptedPlayerPrefs.SetInt("missions_active", value ? 1 : 0);
                _active = value;
            }
        }

        [Setting("description")]
        public string description;
        [Setting("requirements")]
        public MissionRequirement[] requirements;

        /// <summary>
        /// Set by CheckRequirements when its call completes a mission, and reset to null at the
        /// start of each call.
        /// </summary>
        public static Mission justCompleted = null;
      

        public static Mission[] list
        {
            get
            {
                return BackBone.settings.missions;
            }
        }

        public int id;
        public bool completed;

        /// <summary>
        /// -1 means not loaded yet; the first get reads the stored index, defaulting to 0.
        /// </summary>
        public static int _index = -1;
        public static int index
        {
            get
            {
                if (_index == -1)
                {
                    _index = EncryptedPlayerPrefs.GetInt("mission_index", 0);
                }
                return _index;
            }
            set
            {
                // The comparison goes through the getter, so the stored value is loaded first, and
                // writing an unchanged index is skipped.
                if (index != value)
                {
                    EncryptedPlayerPrefs.SetInt("mission_index", value);
                    _index = value;
                }
            }
        }

        public static Mission current
        {
            get
            {
                // An index past the end means every mission is done, so there is no current
                // mission.
                if (index >= list.Length)
                {
                    return null;
                }
                return list[index];
            }
        }

        private int _games = -1;
        public int games
        {
            get
            {
                // Loaded once per mission; the storage key uses id, so Initialize must run before
                // the first read.
                if (_games == -1)
				{
					_games = EncryptedPlayerPrefs.GetInt("mission_games_" + id, 0);
				}
				return _games;
            }
            set
            {
				EncryptedPlayerPrefs.SetInt("mission_games_" + id, value);
				_games = value;
            }
        }

        public Mission(Dictionary<string, object> source) : base(source) { }

        public void Initialize(int id)
        {
            this.id = id;

            // Completed when the stored mission index has already passed this mission.
            completed = EncryptedPlayerPrefs.GetInt("mission_index", 0) > id;

            // Requirements must exist after this step, from the settings or from parseDescription,
            // or the loop below fails on null.
            if (requirements == null && parseDescription != null)
            {
                requirements = parseDescription(description);
            }

            for (int i = 0; i < requirements.Length; i++)
            {
                // The position i, together with the mission id, forms the requirement's progress
                // key.
                requirements[i].Init(this, i);
            }

        }

        public void CheckRequirements(bool endGame = true)
        {
            justCompleted = null;
            if (!active) return;

            // With endGame false, requirements are checked without counting a game.
            if (endGame)
            {
                games++;
            }

            bool requirementsFullFilled = true;
            // No early exit, so every requirement runs Check and accumulates progress even after
            // one has failed.
            for (int i = 0; i < requirements.Length; i++)
            {
                if (!requirements[i].Check())
                {
                    requirementsFullFilled = false;
                }
            }

            if (requirementsFullFilled)
            {
                justCompleted = this;
                // Goes through the index setter and is stored; from index 2 the current mission
                // becomes list[3], or null if there are only three.
                index++;
            }

        }

        public void StartPlay()
        {
            // StartSession has no such guard and resets session progress even while missions are
            // inactive.
            if (!active) return;
            for (int i = 0; i < requirements.Length; i++)
            {
                if (requirements[i].singleGame)
                {
                    requirements[i].progress = 0;
                }
            }
        }

        public void StartSession()
        {
            for (int i = 0; i < requirements.Length; i++)
            {
                if (requirements[i].singleSession)
                {
                    requirements[i].progress = 0;
                }
            }
        }

    }

    [Serializable()]
    public class MissionRequirement : SettingsBase
    {

        [Setting("var")]
        public string type;
        [Setting("sign")]
        public string sign;
        [Setting("requirement")]
        public int requirement;
        [Setting("single-game")]
        public bool singleGame;
        [Setting("single-session")]
        public bool singleSession;

        public Mission mission;
        public int id;

        public Var var
        {
            get
            {
                // Looks up the Var named by the type string from the settings.
                return VarManager.lookup[type];
            }
        }

        public bool fullFilled
        {
            get
            {
                // Compares the cached _progress; an unknown sign, or progress never loaded, gives
                // false. Check loads it before reading this.
                if (sign == ">=")
                {
                    return (_progress.HasValue && _progress >= requirement);
                }
                if (sign == "==")
                {
                    return (_progress.HasValue && _progress == requirement);
                }
                if (sign == ">")
                {
                    return (_progress.HasValue && _progress > requirement);
                }
                if (sign == "<")
                {
                    return (_progress.HasValue && _progress < requirement);
                }
                if (sign == "<=")
                {
                    return (_progress.HasValue && _progress <= requirement);
                }
                else
                {
                    return false;
                }
            }
        }

        private int? _progress = null;
        public int progress
        {
            get
            {
                if (!_progress.HasValue)
                {
                    // For mission 3, requirement 1 the key is mission_progress_3_1; Init must have
                    // set mission and id first.
                    _progress = EncryptedPlayerPrefs.GetInt("mission_progress_" + mission.id + "_" + id, 0);
                }
                return _progress.Value;
            }
            set
            {
                // Reading progress here loads the stored value first, so an unchanged value is not
                // rewritten.
                if (value != progress)
                {
                    _progress = value;
                    EncryptedPlayerPrefs.SetInt("mission_progress_" + mission.id + "_" + id, value);
                }
            }
        }

        public MissionRequirement(Dictionary<string, object> source) : base(source) { }
        public MissionRequirement() { }

        public void Init(Mission mission, int id)
        {
            this.mission = mission;
            this.id = id;
        }

        public bool Check()
        {
            // Progress 7 with a currentValue of 3 becomes 10, which fulfils a ">=" requirement of
            // 10.
            progress += var.currentValue;
            return fullFilled;
        }

    }
}
