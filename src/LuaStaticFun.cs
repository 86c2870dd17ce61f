using LuaInterface;

/// <summary>
/// What Lua's protobuf layer reads: the schema folder and the schema or data bytes.
/// </summary>
public class LuaStaticFun
{
    public static string GetPbPath()
    {
        return UtilityFun.GetPbPath();
    }

    public static LuaByteBuffer LoadPBBuffer(string path)
    {
        return ResourceManager.GetInstance().LoadLuaPBBufferImmediate(path);
    }

    public static LuaByteBuffer LoadByteBuffer(string file)
    {
        return ResourceManager.GetInstance().LoadLuaByteBufferImmediate(file);
    }
}
