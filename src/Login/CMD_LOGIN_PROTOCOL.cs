#pragma warning disable CS1591, CS0612, NS1591

namespace Login
{
    [global::ProtoBuf.ProtoContract(Name = @"CMD_LOGIN_PROTOCOL")]
    public enum CMD_LOGIN_PROTOCOL
    {
        /// <summary>
        /// Numbering starts at 0, so CMD_LOGIN_INDEX is this enum's C# default, and it runs without
        /// gaps to 13 before CMD_LOGIN_MAX at 255. CMD_GAME_PROTOCOL reuses the same integers: 3 is
        /// cmd_login_enter_game here and cmd_game_create_role there, so a bare number only has
        /// meaning together with its enum type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"CMD_LOGIN_INDEX")]
        CMD_LOGIN_INDEX = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_key")]
        cmd_login_key = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_login")]
        cmd_login_login = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_enter_game")]
        cmd_login_enter_game = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_leave_game")]
        cmd_login_leave_game = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_register")]
        cmd_login_register = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_auto_register")]
        cmd_login_auto_register = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_out")]
        cmd_login_out = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_copy_msg")]
        cmd_login_copy_msg = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_game_ver")]
        cmd_login_game_ver = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_heartbeat")]
        cmd_login_heartbeat = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_create_role")]
        cmd_login_create_role = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_msg_err")]
        cmd_login_msg_err = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"cmd_login_quit")]
        cmd_login_quit = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"CMD_LOGIN_MAX")]
        CMD_LOGIN_MAX = 255
    }
}

#pragma warning restore CS1591, CS0612, NS1591
