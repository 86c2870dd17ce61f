/*
 * Builds outgoing messages in pooled Protocol objects: GetProtocol reuses a freed instance or
 * allocates one with an 8192-byte buffer, MessageBytes writes a 4-byte header and then the payload
 * into it, and FreeProtocol returns the instance for reuse.
 */
using LuaInterface;
using System;
using System.Collections.Generic;

public class Protocol {
	// proto buf----------------------------
	byte[] s_buffer;
	static private Queue<Protocol> s_FreeReq = new Queue<Protocol>();

	const short HEAD_LENGTH = 4;  // type + id + length

	Protocol() {
		if(null == s_buffer) {
			s_buffer = new byte[8192];
		}
	}

	public byte[] Buffer {
		get { return s_buffer; }
	}

	public static Protocol GetProtocol() {
		if(s_FreeReq.Count > 0) {
			return s_FreeReq.Dequeue();
		}
		return new Protocol();
	}

	public static void FreeProtocol(Protocol pro) {
		s_FreeReq.Enqueue(pro);
	}

	public uint MessageBytes(byte[] buff, int msgID, ushort uiLenth) {
		// type and id
		s_buffer[0] = MsgID2Type(msgID);
		s_buffer[1] = MsgID2ID(msgID);

		// Length is stored low byte first at index 2 and high byte at index 3; for example, 300
		// gives byte 3 = 1 and byte 2 = 44.
		s_buffer[3] = (byte)(uiLenth >> 8);
		s_buffer[2] = (byte)(uiLenth << 8 >> 8);

		if(null != buff) {
			Array.Copy(buff, 0, s_buffer, 4, uiLenth);
		}
		return uiLenth;
	}

	public static byte MsgID2Type(int msgID) {
		return (byte)(msgID / 1000);
	}

	public static byte MsgID2ID(int msgID) {
		return (byte)(msgID % 1000);
	}

	public static int TypeID2MsgID(byte type, byte id) {
		return 1000 * type + id;
	}

	public uint MessageLua(LuaByteBuffer lb, int msgID, ushort uiLenth) {
		return MessageBytes(lb.buffer, msgID, uiLenth);
	}
}
