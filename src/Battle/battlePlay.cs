using ProtoBuf;
namespace Battle
{
    /// <summary>
    /// battlePlayer.nodes. No C# code reads its fields: Lua decodes battle messages from its own pb
    /// files, and fields received here are kept as extension data and sent on unchanged.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"battlePlay")]
  public class battlePlay : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    
    public battlePlay() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      
  }
  
}
