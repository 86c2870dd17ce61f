/*
 * Assigns protobuf-net enum numbers 1 to 3 to the item IDs declared below, leaving 0, the C#
 * default for this enum, without a name.
 */
#pragma warning disable CS1591, CS0612, NS1591

namespace common
{
    [global::ProtoBuf.ProtoContract(Name = @"E_ITEM_ID")]
    public enum E_ITEM_ID
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_ITEM_COIN")]
        E_ITEM_COIN = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_ITEM_DIAMOND")]
        E_ITEM_DIAMOND = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_ITEM_POWDER")]
        E_ITEM_POWDER = 3
    }
}

#pragma warning restore CS1591, CS0612, NS1591
