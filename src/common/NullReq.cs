using ProtoBuf;
namespace common
{
    /// <summary>
    /// A request with no fields; its body is empty on the wire (the key request sends it).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NullReq")]
  public class NullReq : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    public NullReq() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
}
