/*
 * Defines the fixed-layout messages that two socket endpoints exchange to authenticate and to ping
 * each other, plus an exception type for failed authentication. Each message class has one
 * constructor that fills its fields from values and another that fills them from a received
 * buffer. Pack and Unpack walk the same fields in the same order through BinaryHelper, passing one
 * running offset so that each read or write starts where the previous one ended.
 */
namespace TELRELIN.Network
{
    using System;
    using System.Net.Sockets;

    [Serializable]
    internal class AuthenticationErrorException : Exception
    {
        public AuthenticationErrorException()
        {
        }
    }

    public class SOCKET_AUTH_STRUCT
    {
        public int localindex;
        public int localtype;
        public ulong RHA2Key;

        public SOCKET_AUTH_STRUCT(byte[] dst)
        {
            this.Unpack(dst);
        }

        public SOCKET_AUTH_STRUCT(EndPointType type, int index)
        {
            this.localtype = (int) type;
            this.localindex = index;
            this.RHA2Key = 2L;
        }

        /// <summary>
        /// Writes from offset 0 in the order type, index, key, and returns the final offset as the
        /// byte count. BinaryHelper receives dst by value, so it cannot replace the array, and the
        /// caller's buffer must already be large enough. Unpack must read the fields in this same
        /// order.
        /// </summary>
        public int Pack(ref byte[] dst)
        {
            int offset = 0;
            BinaryHelper.Pack(this.localtype, dst, ref offset);
            BinaryHelper.Pack(this.localindex, dst, ref offset);
            BinaryHelper.Pack(this.RHA2Key, dst, ref offset);
            return offset;
        }

        public void Unpack(byte[] dst)
        {
            int offset = 0;
            this.localtype = BinaryHelper.UnpackSint32(dst, ref offset);
            this.localindex = BinaryHelper.UnpackSint32(dst, ref offset);
            this.RHA2Key = BinaryHelper.UnpackUint64(dst, ref offset);
        }
    }

    public class SOCKET_AUTH_RESPONSE_STRUCT
    {
        public int authresult;
        public int remoteindex;
        public int remotetype;
        public int set_localindex;
        public int set_localtype;

        public SOCKET_AUTH_RESPONSE_STRUCT(byte[] dst)
        {
            this.Unpack(dst);
        }

        public SOCKET_AUTH_RESPONSE_STRUCT(int result, EndPointType type, int index, EndPointType localtype, int localindex)
        {
            this.authresult = result;
            this.remotetype = (int) type;
            this.remoteindex = index;
            this.set_localtype = (int) localtype;
            this.set_localindex = localindex;
        }

        /// <summary>
        /// The order on the wire is result, remote type, remote index, then the two set_ values.
        /// This follows the constructor's argument order rather than the order the fields are
        /// declared in, and Unpack must match it.
        /// </summary>
        public int Pack(ref byte[] dst)
        {
            int offset = 0;
            BinaryHelper.Pack(this.authresult, dst, ref offset);
            BinaryHelper.Pack(this.remotetype, dst, ref offset);
            BinaryHelper.Pack(this.remoteindex, dst, ref offset);
            BinaryHelper.Pack(this.set_localtype, dst, ref offset);
            BinaryHelper.Pack(this.set_localindex, dst, ref offset);
            return offset;
        }

        public void Unpack(byte[] dst)
        {
            int offset = 0;
            this.authresult = BinaryHelper.UnpackSint32(dst, ref offset);
            this.remotetype = BinaryHelper.UnpackSint32(dst, ref offset);
            this.remoteindex = BinaryHelper.UnpackSint32(dst, ref offset);
            this.set_localtype = BinaryHelper.UnpackSint32(dst, ref offset);
            this.set_localindex = BinaryHelper.UnpackSint32(dst, ref offset);
        }
    }

    public class SOCKET_PING_STRUCT
    {
        public long firetime;

        public SOCKET_PING_STRUCT()
        {
            // Ticks are 100-nanosecond intervals of local time.
            this.firetime = DateTime.Now.Ticks;
        }

        public SOCKET_PING_STRUCT(byte[] dst, int bindex)
        {
            this.Unpack(dst, bindex);
        }

        public int Pack(ref byte[] dst)
        {
            int offset = 0;
            BinaryHelper.Pack(this.firetime, dst, ref offset);
            return offset;
        }

        public void Unpack(byte[] dst)
        {
            int offset = 0;
            this.firetime = BinaryHelper.UnpackSint64(dst, ref offset);
        }

        /// <summary>
        /// Pack always writes at index 0, but this overload starts reading at baseindex, so a ping
        /// can be decoded from inside a larger received buffer. The other Unpack is the baseindex 0
        /// case.
        /// </summary>
        public void Unpack(byte[] dst, int baseindex)
        {
            int offset = baseindex;
            this.firetime = BinaryHelper.UnpackSint64(dst, ref offset);
        }
    }
}
