#pragma warning disable CS1591, CS0612, NS1591

namespace Game
{
    /// <summary>
    /// The contract name is the name protobuf-net gives this enum in its schema, and it is pinned
    /// in the attribute, so renaming the C# type alone leaves that schema name unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CMD_GAME_PROTOCOL")]
    public enum CMD_GAME_PROTOCOL
    {
        /// <summary>
        /// Members run without gaps from 1 to 65 and then jump to 255, and no two members share a
        /// value; numbers 66 to 254 are unused, so a new member can take 66 without moving
        /// CMD_GAME_MAX. Because the lowest value is 1, default(CMD_GAME_PROTOCOL) is 0, which
        /// names no member here.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CMD_GAME_INDEX")]
        CMD_GAME_INDEX = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_userinfo")]
        cmd_game_userinfo = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_create_role")]
        cmd_game_create_role = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_match")]
        cmd_game_match = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_match_cancel")]
        cmd_game_match_cancel = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_enter_battle")]
        cmd_game_enter_battle = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_set_card_group")]
        cmd_game_set_card_group = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_card_group_info")]
        cmd_game_card_group_info = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_card_info")]
        cmd_game_card_info = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_card_pack_info")]
        cmd_game_card_pack_info = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_open_pack")]
        cmd_game_open_pack = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_del_card_group")]
        cmd_game_del_card_group = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_make_card")]
        cmd_game_make_card = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_remove_card")]
        cmd_game_remove_card = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_set_tutorial_state")]
        cmd_game_set_tutorial_state = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_set_tutorial_detail")]
        cmd_game_set_tutorial_detail = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_sign")]
        cmd_game_sign = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_hero_info")]
        cmd_game_hero_info = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_sign_info")]
        cmd_game_sign_info = 19,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_quest_info")]
        cmd_game_quest_info = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_quest_get_reward")]
        cmd_game_quest_get_reward = 21,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_quest_change")]
        cmd_game_quest_change = 22,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_quest_state_change")]
        cmd_game_quest_state_change = 23,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_item_info")]
        cmd_game_item_info = 24,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_campaign_info")]
        cmd_game_campaign_info = 25,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_campaign_reward")]
        cmd_game_campaign_reward = 26,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_sync_watch")]
        cmd_game_sync_watch = 27,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_train_info")]
        cmd_game_train_info = 28,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_new_card_info")]
        cmd_game_new_card_info = 29,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_new_card_del")]
        cmd_game_new_card_del = 30,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_remove_all_card")]
        cmd_game_remove_all_card = 31,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_info")]
        cmd_game_arena_info = 32,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_enter")]
        cmd_game_arena_enter = 33,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_select_hero")]
        cmd_game_arena_select_hero = 34,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_reward")]
        cmd_game_arena_reward = 35,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_giveup")]
        cmd_game_arena_giveup = 36,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_info")]
        cmd_game_mail_info = 37,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_read")]
        cmd_game_mail_read = 38,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_take")]
        cmd_game_mail_take = 39,
        /// <summary>
        /// Protobuf writes enum values as varints, so any value up to 127 takes one byte; this
        /// member, 40, is written as the single byte 0x28.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_take_all")]
        cmd_game_mail_take_all = 40,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_delete")]
        cmd_game_mail_delete = 41,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_delete_all")]
        cmd_game_mail_delete_all = 42,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_get_item")]
        cmd_game_get_item = 43,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_active_notice")]
        cmd_game_active_notice = 44,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dynamic_notice")]
        cmd_game_dynamic_notice = 45,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_shopping")]
        cmd_game_shopping = 46,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_rename")]
        cmd_game_rename = 47,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_chat")]
        cmd_game_chat = 48,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_add_friend")]
        cmd_game_add_friend = 49,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_info")]
        cmd_game_dungeon_info = 50,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_enter")]
        cmd_game_dungeon_enter = 51,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_event")]
        cmd_game_dungeon_event = 52,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_select_card")]
        cmd_game_dungeon_select_card = 53,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_select_buff")]
        cmd_game_dungeon_select_buff = 54,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_select_skill")]
        cmd_game_dungeon_select_skill = 55,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_remove_card")]
        cmd_game_dungeon_remove_card = 56,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_select_reward")]
        cmd_game_dungeon_select_reward = 57,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_quit")]
        cmd_game_dungeon_quit = 58,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_set_icon")]
        cmd_game_set_icon = 59,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_main_quest_info")]
        cmd_game_main_quest_info = 60,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_daily_quest_info")]
        cmd_game_daily_quest_info = 61,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_cdkey_exchange")]
        cmd_game_cdkey_exchange = 62,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_activity_info")]
        cmd_game_activity_info = 63,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_activity_reward")]
        cmd_game_activity_reward = 64,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_new_mail_notice")]
        cmd_game_new_mail_notice = 65,
        /// <summary>
        /// 255 needs two varint bytes (0xFF 0x01), while every other member of this enum fits in
        /// one byte.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CMD_GAME_MAX")]
        CMD_GAME_MAX = 255
    }

    /// <summary>
    /// Qualities are numbered 1 to 5 in the listed order, so comparing the underlying integers
    /// ranks E_QUALITY_WHITE lowest and E_QUALITY_DIAMOND highest; 0, the C# default for this enum,
    /// is not a named quality.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_CARD_QUALITY")]
    public enum E_CARD_QUALITY
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_WHITE")]
        E_QUALITY_WHITE = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_GREEN")]
        E_QUALITY_GREEN = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_BLUE")]
        E_QUALITY_BLUE = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_RED")]
        E_QUALITY_RED = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_DIAMOND")]
        E_QUALITY_DIAMOND = 5
    }

    [global::ProtoBuf.ProtoContract(Name = @"E_CHAT_TYPE")]
    public enum E_CHAT_TYPE
    {
        /// <summary>
        /// Starting at 0 makes E_CHAT_SINGLE the C# default of this enum, so a field of this type
        /// that is never assigned reads as E_CHAT_SINGLE rather than as an unnamed value.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_SINGLE")]
        E_CHAT_SINGLE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_GLOBAL")]
        E_CHAT_GLOBAL = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_GROUP")]
        E_CHAT_GROUP = 2
    }

    [global::ProtoBuf.ProtoContract(Name = @"E_DG_EVENT_TYPE")]
    public enum E_DG_EVENT_TYPE
    {
        /// <summary>
        /// Event types are numbered 1 to 7 with no gaps; as with the other enums here that start at
        /// 1, an unassigned field of this type holds 0, which matches none of them.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_ADD_CARDS")]
        E_DG_ADD_CARDS = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_ADD_BUFF")]
        E_DG_ADD_BUFF = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_REMOVE_CARDS")]
        E_DG_REMOVE_CARDS = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_HERO_SKILL")]
        E_DG_HERO_SKILL = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_GAME_OVER")]
        E_DG_GAME_OVER = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_REWARD")]
        E_DG_REWARD = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_BOSS")]
        E_DG_BOSS = 7
    }

    /// <summary>
    /// Only one dungeon type is declared, at 1; any other integer cast to this enum is still a
    /// valid C# value but has no name, so Enum.IsDefined returns false for it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_DUNGEON_TYPE")]
    public enum E_DUNGEON_TYPE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_DUNGEON_NORMAL")]
        E_DUNGEON_NORMAL = 1
    }

    [global::ProtoBuf.ProtoContract(Name = @"E_MAIL_STATE")]
    public enum E_MAIL_STATE
    {
        /// <summary>
        /// E_MAIL_NEW at 0 is this enum's C# default, so an unassigned state field reads as
        /// E_MAIL_NEW; the three states are numbered 0, 1 and 2 in the listed order.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_MAIL_NEW")]
        E_MAIL_NEW = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MAIL_READED")]
        E_MAIL_READED = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MAIL_TAKED")]
        E_MAIL_TAKED = 2
    }

    [global::ProtoBuf.ProtoContract(Name = @"E_PROP_TYPE")]
    public enum E_PROP_TYPE
    {
        /// <summary>
        /// Property kinds run from 1 to 10 in list order with distinct values, so E_PROP_MAX_HP,
        /// listed last, is 10 even though E_PROP_HP is 1. A member added in the middle of the list
        /// would still need an unused number, such as 11, so that the existing values keep their
        /// meaning.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_HP")]
        E_PROP_HP = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_ATTACK")]
        E_PROP_ATTACK = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_TEMP_ATTACK")]
        E_PROP_TEMP_ATTACK = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_TOTAL_ATTACK")]
        E_PROP_TOTAL_ATTACK = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_WEAPONATTACK")]
        E_PROP_WEAPONATTACK = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_WEAPONDUR")]
        E_PROP_WEAPONDUR = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_ARMOR")]
        E_PROP_ARMOR = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_COIN")]
        E_PROP_COIN = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_CARD_NUM")]
        E_PROP_CARD_NUM = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_MAX_HP")]
        E_PROP_MAX_HP = 10
    }

    [global::ProtoBuf.ProtoContract(Name = @"E_REWARD_TYPE")]
    public enum E_REWARD_TYPE
    {
        /// <summary>
        /// Reward sources run from 0 to 13 without gaps; E_REWARD_GLOBAL at 0 is the C# default, so
        /// a reward type left unset reads as E_REWARD_GLOBAL.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_GLOBAL")]
        E_REWARD_GLOBAL = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_QUEST")]
        E_REWARD_QUEST = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_ACHIEVEMENT")]
        E_REWARD_ACHIEVEMENT = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_SHOP")]
        E_REWARD_SHOP = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_SIGN")]
        E_REWARD_SIGN = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_MAIL")]
        E_REWARD_MAIL = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_LEVELUP")]
        E_REWARD_LEVELUP = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_CAMPAIGN")]
        E_REWARD_CAMPAIGN = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_ARENA")]
        E_REWARD_ARENA = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_LADDER")]
        E_REWARD_LADDER = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_TITLE")]
        E_REWARD_TITLE = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_DUNGEON")]
        E_REWARD_DUNGEON = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_TRAIN")]
        E_REWARD_TRAIN = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_ACTIVITY")]
        E_REWARD_ACTIVITY = 13
    }
}

#pragma warning restore CS1591, CS0612, NS1591
