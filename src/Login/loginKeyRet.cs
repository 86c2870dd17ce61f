using ProtoBuf;
namespace Login
{
    /// <summary>
    /// Reply to cmd_login_key. The client takes entries 8, 40, ... 232 (every 32nd from 8) as the 8
    /// bytes of its new RC4 key, so the list holds at least 233 entries.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"loginKeyRet")]
  public class loginKeyRet : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<int> _key = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    
    public loginKeyRet() {}
    
    [global::ProtoBuf.ProtoMember(1, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> key
    {
      get { return _key; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
}
