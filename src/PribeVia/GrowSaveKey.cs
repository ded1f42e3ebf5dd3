/*
 * Holds the string keys under which the grow feature's state is stored through Tack.SaveWrapper,
 * grouped by use. GrowModel.reset deletes the saved value for every public static field here whose
 * name does not start with an underscore. That keeps _SOUND_MUTE_SETTING, _DEGREE_ID_ and
 * _SERVER_MESSAGE_ID_. Any new field is cleared by reset unless its name starts with an
 * underscore.
 */
using UnityEngine;

namespace PribeVia
{
    public class GrowSaveKey
    {
        //----------------
        // growmodel
        //----------------
        public static string NAME = "grow_name";
        /// <summary>
        /// The timestamp from which lifetime, days, size and scale are measured, stored as a
        /// DateUtil binary string.
        /// </summary>
        public static string START_TIME = "grow_start_time";
        public static string SIZE_VALUE = "grow_last_size_value";
        public static string SIZE_MODIFIED = "grow_last_size_modified";
        public static string FULLNESS_VALUE = "grow_last_fullness_value";
        /// <summary>
        /// Each _MODIFIED key records when its paired value was last saved, and decay is measured
        /// from it.
        /// </summary>
        public static string FULLNESS_MODIFIED = "grow_last_fullness_modified";
        public static string CLEANESS_VALUE = "grow_last_cleaness_value";
        public static string CLEANESS_MODIFIED = "grow_last_cleaness_modified";

        //----------------
        // foods
        //----------------
        public static string FOOD_COUNT = "grow_food_count";
        public static string CAPTURE_COUNT = "grow_capture_count";
        public static string CONTINUE_FOOD_DAYS_COUNT = "grow_continue_food_days_count";
        public static string LAST_FOOD_DAYS = "grow_last_food_days";

        //-----------------
        // settings
        //-----------------
        public static string _SOUND_MUTE_SETTING = "grow_sound_toggle";

        //-----------------
        // degree
        //-----------------
        public static string DEGREE_SETTING = "grow_degree";

        //------------------
        // tutorials
        //------------------
        public static string TUTO_FIRST_DESC = "grow_tuto_first_desc";
        /// <summary>
        /// These tutorial flags, like TUTO_FIRST_DESC above, are set true before their dialog is
        /// queued, so each dialog appears once until reset clears them.
        /// </summary>
        public static string TUTO_FIRST_FOOD = "grow_tuto_first_food";
        public static string TUTO_FIRST_FULL = "grow_tuto_first_full";
        public static string TUTO_FIRST_WATCH_MODE = "grow_tuto_first_watch_mode";
        public static string TUTO_FIRST_ADAPP = "grow_tutorial_first_adapp";

        //------------------
        // ticker
        //------------------
        public static string _DEGREE_ID_ = "grow_degree_id_";

        //-----------------
        // servermessage
        //----------------
        public static string _SERVER_MESSAGE_ID_ = "server_message_id_";

        //----------------
        // reward food
        //----------------
        public static string REWARD_FOOD = "grow_reward_food";

        //-------------
        // review
        //-------------
        public static string REVIEW = GrowSaveKey.REWARD_FOOD;

    }
}
