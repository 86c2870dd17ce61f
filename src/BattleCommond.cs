/*
 * Parse returns a new, empty command list on every call; the stream argument is not read.
 */
using System.Collections.Generic;
using System.IO;

public class BattleCommond
{
    public static List<BattleCommond> Parse(MemoryStream steam)
    {
        List<BattleCommond> list = new List<BattleCommond>();
        return list;
    }
}
