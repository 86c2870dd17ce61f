/*
 * Defines the protobuf-net message types for a card battle, so that battle data can be written to
 * and read from the protobuf wire format. battleInfo sits at the top and holds two battlePlayer
 * messages. Each battlePlayer holds a battleHero, lists of battleCard, a heroCard and a battlePlay
 * message. battleCardChange and battleState are smaller messages keyed by accountID: one carries
 * four card lists, the other a hero. Each class keeps one private backing field per property plus
 * an extension object. The ProtoMember tag numbers, not the property names, decide how fields are
 * matched on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Battle
{
    /// <summary>
    /// The contract name given here is the message name protobuf-net uses for this type. The
    /// Serializable attribute also lets the .NET formatters handle the class.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"battleCard")]
  public class battleCard : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The backing fields start at zero. That equals every DefaultValue below, so a fresh card and
    /// a card read from a message with no fields hold the same values.
    /// </summary>
    private int _gid;
    private int _tid;
    private int _attack;
    private int _hp;
    private int _coin;
    /// <summary>
    /// protobuf-net keeps fields whose tag this class does not declare in this extension object.
    /// Because of that, rewriting a received message carries those unknown fields forward instead
    /// of dropping them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor when it deserializes,
    /// so it must stay public and free of arguments.
    /// </summary>
    public battleCard() {}
    
    /// <summary>
    /// With IsRequired false and a DefaultValue of 0, a gid of 0 is left out of the output, and a
    /// reader gets 0 either way. A sent 0 and a missing field therefore look the same.
    /// TwosComplement selects plain varint encoding, so small positive values are compact but
    /// negative ones take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    /// <summary>
    /// Worked example: tag 3 with varint wire type 0 gives key byte (3 &lt;&lt; 3) | 0 = 24, so an
    /// attack of 5 is written as the two bytes 24 and 5. Changing the tag number breaks any peer
    /// that still uses 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attack
    {
      get { return _attack; }
      set { _attack = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int coin
    {
      get { return _coin; }
      set { _coin = value; }
    }
    /// <summary>
    /// This implements IExtensible by handing the shared extensionObject field to protobuf-net.
    /// When createIfMissing is true, the object is created on first use; when it is false, the
    /// result can be null if no unknown fields were stored.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
    /// <summary>
    /// The hero message carries ten integer fields with tags 1 to 10. Every one of them is omitted
    /// on the wire when it is 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"battleHero")]
  public class battleHero : global::ProtoBuf.IExtensible
  {
    private int _heroID;
    private int _hp;
    private int _attack;
    private int _armor;
    private int _coin;
    /// <summary>
    /// weaponAttack and weaponDur are separate tags, 6 and 7, so a reader can receive one without
    /// the other. Any field that is left out reads back as 0.
    /// </summary>
    private int _weaponAttack;
    private int _weaponDur;
    private int _maxHP;
    private int _tempAttack;
    private int _exp;
    private global::ProtoBuf.IExtension extensionObject;
    
    public battleHero() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"heroID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroID
    {
      get { return _heroID; }
      set { _heroID = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attack
    {
      get { return _attack; }
      set { _attack = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"armor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int armor
    {
      get { return _armor; }
      set { _armor = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int coin
    {
      get { return _coin; }
      set { _coin = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"weaponAttack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int weaponAttack
    {
      get { return _weaponAttack; }
      set { _weaponAttack = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"weaponDur", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int weaponDur
    {
      get { return _weaponDur; }
      set { _weaponDur = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"maxHP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxHP
    {
      get { return _maxHP; }
      set { _maxHP = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"tempAttack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int tempAttack
    {
      get { return _tempAttack; }
      set { _tempAttack = value; }
    }
    /// <summary>
    /// exp uses tag 10, so its key byte is (10 &lt;&lt; 3) | 0 = 80. Any new field needs a tag that
    /// is not yet in use in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
    /// <summary>
    /// The player message nests other messages. Nested fields that are not set stay null after
    /// reading, and list fields come back as empty lists.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"battlePlayer")]
  public class battlePlayer : global::ProtoBuf.IExtensible
  {
    private int _accountID;
    /// <summary>
    /// The initializer matches the DefaultValue attribute on nickName. As a result, an instance
    /// built in code and one read from a message without tag 2 hold the same value.
    /// </summary>
    private string _nickName = "";
    /// <summary>
    /// hero, nodes and heroCard default to null. protobuf-net writes nothing for a null member, so
    /// code reading a received player must check these before using them.
    /// </summary>
    private battleHero _hero;
    private global::System.Collections.Generic.List<battleCard> _cards = new global::System.Collections.Generic.List<battleCard>();
    private battlePlay _nodes;
    private battleCard _heroCard;
    private global::System.Collections.Generic.List<battleCard> _selects = new global::System.Collections.Generic.List<battleCard>();
    private int _isReady;
    private int _libCnt;
    private int _skillId;
    private global::ProtoBuf.IExtension extensionObject;
    
    public battlePlayer() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accountID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int accountID
    {
      get { return _accountID; }
      set { _accountID = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string nickName
    {
      get { return _nickName; }
      set { _nickName = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public battleHero hero
    {
      get { return _hero; }
      set { _hero = value; }
    }
    /// <summary>
    /// The list has no setter. On deserialization, protobuf-net adds each incoming card to the
    /// existing list, so merging into an instance that already holds cards appends to them rather
    /// than replacing them. Card order follows the order on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"cards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<battleCard> cards
    {
      get { return _cards; }
    }
  
    /// <summary>
    /// nodes is a nested battlePlay message under tag 5. Whatever battlePlay declares is written
    /// length-prefixed inside this player.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"nodes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public battlePlay nodes
    {
      get { return _nodes; }
      set { _nodes = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"heroCard", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public battleCard heroCard
    {
      get { return _heroCard; }
      set { _heroCard = value; }
    }
    /// <summary>
    /// selects is a second repeated battleCard field, separate from cards under tag 4. Its own tag
    /// 7 keeps the two lists apart on the wire. An empty list produces no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"selects", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<battleCard> selects
    {
      get { return _selects; }
    }
  
    /// <summary>
    /// isReady is an int, not a bool, so any value is carried as sent. Only 0 is dropped from the
    /// output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"isReady", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isReady
    {
      get { return _isReady; }
      set { _isReady = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"libCnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int libCnt
    {
      get { return _libCnt; }
      set { _libCnt = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    /// <summary>
    /// As in the other messages, unknown fields read into a player are stored in its own
    /// extensionObject, not in the nested messages' objects.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
    /// <summary>
    /// This is the top-level battle message. It combines an error string, map and state numbers,
    /// and the two players.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"battleInfo")]
  public class battleInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// errInfo is omitted from the output while it equals its default. A reader that receives no
    /// tag 1 sees the initializer's value.
    /// </summary>
    private string _errInfo = "";
    private int _mapID;
    private battlePlayer _player1;
    private battlePlayer _player2;
    private int _hasDiscardState;
    private int _turnID;
    private int _stateID;
    private int _battleType;
    private global::ProtoBuf.IExtension extensionObject;
    
    public battleInfo() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string errInfo
    {
      get { return _errInfo; }
      set { _errInfo = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mapID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mapID
    {
      get { return _mapID; }
      set { _mapID = value; }
    }
    /// <summary>
    /// player1 and player2 share one type and differ only by tags 3 and 4. Swapping the tags
    /// between them swaps the two sides for any peer on the other numbering.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public battlePlayer player1
    {
      get { return _player1; }
      set { _player1 = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"player2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public battlePlayer player2
    {
      get { return _player2; }
      set { _player2 = value; }
    }
    /// <summary>
    /// hasDiscardState, turnID, stateID and battleType are plain integers. This class gives no
    /// meaning to their values, and a value of 0 is not transmitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"hasDiscardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hasDiscardState
    {
      get { return _hasDiscardState; }
      set { _hasDiscardState = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"turnID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int turnID
    {
      get { return _turnID; }
      set { _turnID = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stateID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stateID
    {
      get { return _stateID; }
      set { _stateID = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"battleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleType
    {
      get { return _battleType; }
      set { _battleType = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
    /// <summary>
    /// This message groups card movements for one account into four repeated fields, tags 2 to 5,
    /// each a list of battleCard.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"battleCardChange")]
  public class battleCardChange : global::ProtoBuf.IExtensible
  {
    private int _accountID;
    /// <summary>
    /// All four lists are created at construction and have no setters. They are therefore never
    /// null on a constructed instance, and callers fill them by adding items.
    /// </summary>
    private global::System.Collections.Generic.List<battleCard> _addCards = new global::System.Collections.Generic.List<battleCard>();
    private global::System.Collections.Generic.List<battleCard> _discardCards = new global::System.Collections.Generic.List<battleCard>();
    private global::System.Collections.Generic.List<battleCard> _addQueue = new global::System.Collections.Generic.List<battleCard>();
    private global::System.Collections.Generic.List<battleCard> _discardQueue = new global::System.Collections.Generic.List<battleCard>();
    private global::ProtoBuf.IExtension extensionObject;
    
    public battleCardChange() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accountID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int accountID
    {
      get { return _accountID; }
      set { _accountID = value; }
    }
    [global::ProtoBuf.ProtoMember(2, Name=@"addCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<battleCard> addCards
    {
      get { return _addCards; }
    }
  
    [global::ProtoBuf.ProtoMember(3, Name=@"discardCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<battleCard> discardCards
    {
      get { return _discardCards; }
    }
  
    /// <summary>
    /// addQueue and discardQueue are encoded exactly like addCards and discardCards. Only the tag
    /// numbers 4 and 5 tell them apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"addQueue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<battleCard> addQueue
    {
      get { return _addQueue; }
    }
  
    [global::ProtoBuf.ProtoMember(5, Name=@"discardQueue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<battleCard> discardQueue
    {
      get { return _discardQueue; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
    /// <summary>
    /// This message pairs an accountID with one battleHero under tags 1 and 2. No card lists are
    /// included.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"battleState")]
  public class battleState : global::ProtoBuf.IExtensible
  {
    private int _accountID;
    private battleHero _hero;
    private global::ProtoBuf.IExtension extensionObject;
    
    public battleState() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accountID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int accountID
    {
      get { return _accountID; }
      set { _accountID = value; }
    }
    /// <summary>
    /// hero stays null when tag 2 is absent, so a reader must check it before reading any hero
    /// field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public battleHero hero
    {
      get { return _hero; }
      set { _hero = value; }
    }
    /// <summary>
    /// The extension handling is the same as in the other messages: unknown tags sent to a
    /// battleState are kept in this instance's extensionObject.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
}
