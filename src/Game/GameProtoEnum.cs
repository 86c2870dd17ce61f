#pragma warning disable CS1591, CS0612, NS1591

namespace Game
{
    /// <summary>
    /// The Value numbers go on the wire and must match the server; rename members freely, but never
    /// change or reuse a number.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CMD_GAME_PROTOCOL")]
    public enum CMD_GAME_PROTOCOL
    {
        /// <summary>
        /// Index marker below the first real command, which is 2.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CMD_GAME_INDEX", Value = 1)]
        CMD_GAME_INDEX = 1,
        /// <summary>
        /// Member names mirror the schema names exactly, lowercase included.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_userinfo", Value = 2)]
        cmd_game_userinfo = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_create_role", Value = 3)]
        cmd_game_create_role = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_match", Value = 4)]
        cmd_game_match = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_match_cancel", Value = 5)]
        cmd_game_match_cancel = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_enter_battle", Value = 6)]
        cmd_game_enter_battle = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_set_card_group", Value = 7)]
        cmd_game_set_card_group = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_card_group_info", Value = 8)]
        cmd_game_card_group_info = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_card_info", Value = 9)]
        cmd_game_card_info = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_card_pack_info", Value = 10)]
        cmd_game_card_pack_info = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_open_pack", Value = 11)]
        cmd_game_open_pack = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_del_card_group", Value = 12)]
        cmd_game_del_card_group = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_make_card", Value = 13)]
        cmd_game_make_card = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_remove_card", Value = 14)]
        cmd_game_remove_card = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_set_tutorial_state", Value = 15)]
        cmd_game_set_tutorial_state = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_set_tutorial_detail", Value = 16)]
        cmd_game_set_tutorial_detail = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_sign", Value = 17)]
        cmd_game_sign = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_hero_info", Value = 18)]
        cmd_game_hero_info = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_sign_info", Value = 19)]
        cmd_game_sign_info = 19,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_quest_info", Value = 20)]
        cmd_game_quest_info = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_quest_get_reward", Value = 21)]
        cmd_game_quest_get_reward = 21,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_quest_change", Value = 22)]
        cmd_game_quest_change = 22,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_quest_state_change", Value = 23)]
        cmd_game_quest_state_change = 23,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_item_info", Value = 24)]
        cmd_game_item_info = 24,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_campaign_info", Value = 25)]
        cmd_game_campaign_info = 25,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_campaign_reward", Value = 26)]
        cmd_game_campaign_reward = 26,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_sync_watch", Value = 27)]
        cmd_game_sync_watch = 27,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_train_info", Value = 28)]
        cmd_game_train_info = 28,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_new_card_info", Value = 29)]
        cmd_game_new_card_info = 29,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_new_card_del", Value = 30)]
        cmd_game_new_card_del = 30,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_remove_all_card", Value = 31)]
        cmd_game_remove_all_card = 31,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_info", Value = 32)]
        cmd_game_arena_info = 32,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_enter", Value = 33)]
        cmd_game_arena_enter = 33,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_select_hero", Value = 34)]
        cmd_game_arena_select_hero = 34,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_reward", Value = 35)]
        cmd_game_arena_reward = 35,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_arena_giveup", Value = 36)]
        cmd_game_arena_giveup = 36,
        /// <summary>
        /// Mail codes sit at 37 to 42; the later new-mail notice got 65 instead, since numbers are
        /// appended and existing ones never shift.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_info", Value = 37)]
        cmd_game_mail_info = 37,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_read", Value = 38)]
        cmd_game_mail_read = 38,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_take", Value = 39)]
        cmd_game_mail_take = 39,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_take_all", Value = 40)]
        cmd_game_mail_take_all = 40,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_delete", Value = 41)]
        cmd_game_mail_delete = 41,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_mail_delete_all", Value = 42)]
        cmd_game_mail_delete_all = 42,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_get_item", Value = 43)]
        cmd_game_get_item = 43,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_active_notice", Value = 44)]
        cmd_game_active_notice = 44,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dynamic_notice", Value = 45)]
        cmd_game_dynamic_notice = 45,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_shopping", Value = 46)]
        cmd_game_shopping = 46,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_rename", Value = 47)]
        cmd_game_rename = 47,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_chat", Value = 48)]
        cmd_game_chat = 48,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_add_friend", Value = 49)]
        cmd_game_add_friend = 49,
        /// <summary>
        /// Dungeon codes 50 to 58 form one block; their event kinds are listed in E_DG_EVENT_TYPE.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_info", Value = 50)]
        cmd_game_dungeon_info = 50,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_enter", Value = 51)]
        cmd_game_dungeon_enter = 51,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_event", Value = 52)]
        cmd_game_dungeon_event = 52,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_select_card", Value = 53)]
        cmd_game_dungeon_select_card = 53,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_select_buff", Value = 54)]
        cmd_game_dungeon_select_buff = 54,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_select_skill", Value = 55)]
        cmd_game_dungeon_select_skill = 55,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_remove_card", Value = 56)]
        cmd_game_dungeon_remove_card = 56,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_select_reward", Value = 57)]
        cmd_game_dungeon_select_reward = 57,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_dungeon_quit", Value = 58)]
        cmd_game_dungeon_quit = 58,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_set_icon", Value = 59)]
        cmd_game_set_icon = 59,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_main_quest_info", Value = 60)]
        cmd_game_main_quest_info = 60,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_daily_quest_info", Value = 61)]
        cmd_game_daily_quest_info = 61,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_cdkey_exchange", Value = 62)]
        cmd_game_cdkey_exchange = 62,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_activity_info", Value = 63)]
        cmd_game_activity_info = 63,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_activity_reward", Value = 64)]
        cmd_game_activity_reward = 64,
        /// <summary>
        /// Last assigned code. New commands take 66 upward and must stay below CMD_GAME_MAX.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_game_new_mail_notice", Value = 65)]
        cmd_game_new_mail_notice = 65,
        /// <summary>
        /// Upper bound rather than a command, so every code fits in 1..255 and one byte.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CMD_GAME_MAX", Value = 255)]
        CMD_GAME_MAX = 255
    }

    /// <summary>
    /// Numbering starts at 1, so default(E_CARD_QUALITY) is 0 and names no quality; check for that
    /// before using an unset value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_CARD_QUALITY")]
    public enum E_CARD_QUALITY
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_WHITE", Value = 1)]
        E_QUALITY_WHITE = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_GREEN", Value = 2)]
        E_QUALITY_GREEN = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_BLUE", Value = 3)]
        E_QUALITY_BLUE = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_RED", Value = 4)]
        E_QUALITY_RED = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_QUALITY_DIAMOND", Value = 5)]
        E_QUALITY_DIAMOND = 5
    }

    /// <summary>
    /// Zero is single chat, so a value that was never set reads as E_CHAT_SINGLE.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_CHAT_TYPE")]
    public enum E_CHAT_TYPE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_SINGLE", Value = 0)]
        E_CHAT_SINGLE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_GLOBAL", Value = 1)]
        E_CHAT_GLOBAL = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_CHAT_GROUP", Value = 2)]
        E_CHAT_GROUP = 2
    }

    /// <summary>
    /// Starts at 1; a zero value names no event and needs its own branch in any switch.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_DG_EVENT_TYPE")]
    public enum E_DG_EVENT_TYPE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_ADD_CARDS", Value = 1)]
        E_DG_ADD_CARDS = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_ADD_BUFF", Value = 2)]
        E_DG_ADD_BUFF = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_REMOVE_CARDS", Value = 3)]
        E_DG_REMOVE_CARDS = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_HERO_SKILL", Value = 4)]
        E_DG_HERO_SKILL = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_GAME_OVER", Value = 5)]
        E_DG_GAME_OVER = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_REWARD", Value = 6)]
        E_DG_REWARD = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_DG_BOSS", Value = 7)]
        E_DG_BOSS = 7
    }

    /// <summary>
    /// Only one member so far; code that switches on this still gets 0 as default(E_DUNGEON_TYPE).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_DUNGEON_TYPE")]
    public enum E_DUNGEON_TYPE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_DUNGEON_NORMAL", Value = 1)]
        E_DUNGEON_NORMAL = 1
    }

    /// <summary>
    /// Zero is E_MAIL_NEW, so a mail whose state was never set counts as new. The values run new,
    /// read, taken.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_MAIL_STATE")]
    public enum E_MAIL_STATE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_MAIL_NEW", Value = 0)]
        E_MAIL_NEW = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MAIL_READED", Value = 1)]
        E_MAIL_READED = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_MAIL_TAKED", Value = 2)]
        E_MAIL_TAKED = 2
    }

    /// <summary>
    /// Order follows the assigned numbers, not meaning: E_PROP_MAX_HP is 10, away from E_PROP_HP at
    /// 1. Attack has three separate entries (3, 4 and 1-style 2), each its own code.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_PROP_TYPE")]
    public enum E_PROP_TYPE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_HP", Value = 1)]
        E_PROP_HP = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_ATTACK", Value = 2)]
        E_PROP_ATTACK = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_TEMP_ATTACK", Value = 3)]
        E_PROP_TEMP_ATTACK = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_TOTAL_ATTACK", Value = 4)]
        E_PROP_TOTAL_ATTACK = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_WEAPONATTACK", Value = 5)]
        E_PROP_WEAPONATTACK = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_WEAPONDUR", Value = 6)]
        E_PROP_WEAPONDUR = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_ARMOR", Value = 7)]
        E_PROP_ARMOR = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_COIN", Value = 8)]
        E_PROP_COIN = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_CARD_NUM", Value = 9)]
        E_PROP_CARD_NUM = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"E_PROP_MAX_HP", Value = 10)]
        E_PROP_MAX_HP = 10
    }

    /// <summary>
    /// Zero is E_REWARD_GLOBAL, so an unset reward source reads as global rather than failing.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_REWARD_TYPE")]
    public enum E_REWARD_TYPE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_GLOBAL", Value = 0)]
        E_REWARD_GLOBAL = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_QUEST", Value = 1)]
        E_REWARD_QUEST = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_ACHIEVEMENT", Value = 2)]
        E_REWARD_ACHIEVEMENT = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_SHOP", Value = 3)]
        E_REWARD_SHOP = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_SIGN", Value = 4)]
        E_REWARD_SIGN = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_MAIL", Value = 5)]
        E_REWARD_MAIL = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_LEVELUP", Value = 6)]
        E_REWARD_LEVELUP = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_CAMPAIGN", Value = 7)]
        E_REWARD_CAMPAIGN = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_ARENA", Value = 8)]
        E_REWARD_ARENA = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_LADDER", Value = 9)]
        E_REWARD_LADDER = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_TITLE", Value = 10)]
        E_REWARD_TITLE = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_DUNGEON", Value = 11)]
        E_REWARD_DUNGEON = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_TRAIN", Value = 12)]
        E_REWARD_TRAIN = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"E_REWARD_ACTIVITY", Value = 13)]
        E_REWARD_ACTIVITY = 13
    }
}

#pragma warning restore CS1591, CS0612, NS1591
