// Stand-in for Vcs.RcpPlus.RcpInputStream (the RCP+ client library is not served): reads the payload of
// a reply or message. Numbers are big-endian; strings end at a zero (one octet for ASCII, two for
// UTF-16BE) or at the end of the payload.
using System;
using System.Text;

namespace Vcs.RcpPlus
{
    public class RcpInputStream
    {
        private readonly byte[] data;
        private int position;

        public RcpInputStream(byte[] data)
        {
            this.data = data ?? new byte[0];
        }

        public int available()
        {
            return data.Length - position;
        }

        public int read(byte[] buffer, int index, int count)
        {
            count = Math.Min(count, available());
            Array.Copy(data, position, buffer, index, count);
            position += count;
            return count;
        }

        public int read(char[] buffer, int index, int count)
        {
            count = Math.Min(count, available());
            for (int i = 0; i < count; i++)
            {
                buffer[index + i] = (char)data[position++];
            }
            return count;
        }

        public bool readFlag()
        {
            return readOctet() != 0;
        }

        public byte readOctet()
        {
            if (available() < 1)
            {
                throw new System.IO.EndOfStreamException("RCP+ payload: no octet left.");
            }
            return data[position++];
        }

        public ushort readUShort()
        {
            return (ushort)ReadBigEndian(2);
        }

        public uint readULong()
        {
            return (uint)ReadBigEndian(4);
        }

        public int readInt()
        {
            return (int)ReadBigEndian(4);
        }

        public string readString()
        {
            var text = new StringBuilder();
            while (available() > 0)
            {
                byte b = data[position++];
                if (b == 0)
                {
                    break;
                }
                text.Append((char)b);
            }
            return text.ToString();
        }

        public string readWString()
        {
            var text = new StringBuilder();
            while (available() >= 2)
            {
                char c = (char)(data[position] << 8 | data[position + 1]);
                position += 2;
                if (c == 0)
                {
                    break;
                }
                text.Append(c);
            }
            return text.ToString();
        }

        private long ReadBigEndian(int size)
        {
            if (available() < size)
            {
                throw new System.IO.EndOfStreamException($"RCP+ payload: {size} bytes wanted, {available()} left.");
            }
            long value = 0;
            for (int i = 0; i < size; i++)
            {
                value = value << 8 | data[position++];
            }
            return value;
        }
    }
}
