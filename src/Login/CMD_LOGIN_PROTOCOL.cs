#pragma warning disable CS1591, CS0612, NS1591

namespace Login
{
    /// <summary>
    /// Unlike the game command enum, the index marker here is 0 and real commands start at 1.
    /// Numbers must match the login server and are never reused.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CMD_LOGIN_PROTOCOL")]
    public enum CMD_LOGIN_PROTOCOL
    {
        [global::ProtoBuf.ProtoEnum(Name = @"CMD_LOGIN_INDEX", Value = 0)]
        CMD_LOGIN_INDEX = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_key", Value = 1)]
        cmd_login_key = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_login", Value = 2)]
        cmd_login_login = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_enter_game", Value = 3)]
        cmd_login_enter_game = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_leave_game", Value = 4)]
        cmd_login_leave_game = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_register", Value = 5)]
        cmd_login_register = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_auto_register", Value = 6)]
        cmd_login_auto_register = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_out", Value = 7)]
        cmd_login_out = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_copy_msg", Value = 8)]
        cmd_login_copy_msg = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_game_ver", Value = 9)]
        cmd_login_game_ver = 9,
        /// <summary>
        /// Heartbeat shares this enum with login and game entry, so the same code space covers
        /// session upkeep.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_heartbeat", Value = 10)]
        cmd_login_heartbeat = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_create_role", Value = 11)]
        cmd_login_create_role = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_msg_err", Value = 12)]
        cmd_login_msg_err = 12,
        /// <summary>
        /// Last assigned code; new commands take 14 upward and stay below CMD_LOGIN_MAX.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_quit", Value = 13)]
        cmd_login_quit = 13,
        /// <summary>
        /// Bound rather than a command, keeping every login code within 0..255.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CMD_LOGIN_MAX", Value = 255)]
        CMD_LOGIN_MAX = 255
    }
}

#pragma warning restore CS1591, CS0612, NS1591
