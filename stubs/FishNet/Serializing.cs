// Stand-in for FishNet serialization (FishNet.Serializing): byte writer/reader and the per-type hooks the generated code registers.
using System;
using System.IO;
using System.Text;

namespace FishNet.Serializing
{
    public class Writer
    {
        private readonly MemoryStream _stream = new MemoryStream();
        private readonly BinaryWriter _writer;

        public Writer()
        {
            _writer = new BinaryWriter(_stream, Encoding.UTF8);
        }

        public int Length => (int)_stream.Length;

        public void WriteString(string value)
        {
            if (value == null)
            {
                _writer.Write(-1);
                return;
            }

            var bytes = Encoding.UTF8.GetBytes(value);
            _writer.Write(bytes.Length);
            _writer.Write(bytes);
        }

        public void WriteSingle(float value) => _writer.Write(value);

        public void WriteBoolean(bool value) => _writer.Write(value);

        /// <summary>
        /// Returns a copy exactly Length bytes long, unlike FishNet, whose GetBuffer returns the
        /// writer's whole internal buffer even where not all of it is used.
        /// </summary>
        public byte[] GetBuffer()
        {
            _writer.Flush();
            return _stream.ToArray();
        }
    }

    public class Reader
    {
        private readonly BinaryReader _reader;

        public Reader(byte[] data)
        {
            _reader = new BinaryReader(new MemoryStream(data ?? Array.Empty<byte>()), Encoding.UTF8);
        }

        public string ReadString()
        {
            int length = _reader.ReadInt32();
            if (length < 0) return null;
            return Encoding.UTF8.GetString(_reader.ReadBytes(length));
        }

        public float ReadSingle() => _reader.ReadSingle();

        public bool ReadBoolean() => _reader.ReadBoolean();
    }

    public static class GenericWriter<T>
    {
        public static Action<Writer, T> Write { get; private set; }

        public static void SetWrite(Action<Writer, T> value) => Write = value;
    }

    public static class GenericReader<T>
    {
        public static Func<Reader, T> Read { get; private set; }

        public static void SetRead(Func<Reader, T> value) => Read = value;
    }
}
