/*
 * Converts between byte arrays and blittable structs by marshalling through a temporary unmanaged
 * block, which is freed on every path.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class ObjectBytesTrans
{
    private const int nBuffLen = 0x2000;

    private static byte[] m_buffer = null;


    public static object BytesToStruct(byte[] bytes, Type obj_type)
    {
        int length = Marshal.SizeOf(obj_type);
        IntPtr buffer = Marshal.AllocHGlobal(length);
        try
        {
            Marshal.Copy(bytes, 0, buffer, length);
            return Marshal.PtrToStructure(buffer, obj_type);
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }

    /// <summary>
    /// Returns a shared static 8192-byte buffer with only the first o_size bytes valid, so copy the
    /// result before the next call; for MessageHeader.Header o_size is 4. Structs of 8192 bytes or
    /// more give null.
    /// </summary>
    public static byte[] StructToBytes(object obj, out int o_size)
    {
        if (m_buffer == null)
            m_buffer = new byte[nBuffLen];
        int length = Marshal.SizeOf(obj);
        o_size = length;
        IntPtr buffer = Marshal.AllocHGlobal(length);
        try
        {
            Marshal.StructureToPtr(obj, buffer, false);
            if (length >= nBuffLen)
            {
                UnityEngine.Debug.LogError("StructToBytes size more than 8192 byte");
                return null;
            }
            Marshal.Copy(buffer, m_buffer, 0, length);
            return m_buffer;
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }
}
