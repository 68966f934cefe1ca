/*
 * Writes queued payloads as bytes to a caller-supplied stream and parses them back, with each Load
 * method reading fields in exactly the order its matching Save method wrote them. Proxy data,
 * flags and task properties use BinaryWriter: strings carry a length prefix and ints take four
 * little-endian bytes. The license is raw UTF-16 text with no prefix. Save methods build the whole
 * payload in a MemoryStream and write it in one call; Load methods copy the entire stream into a
 * buffer and parse from memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
using Velraren.Zalrivo.Management.Iface;
using log4net;

namespace Velraren.Zalrivo.Service.Core.EngineAdapters
{
    internal class QueueDataStore : IQueueDataStore
    {
        public void SaveProxyData(Stream stm, string oemId, int type, string address, int port,
                                  string login, string password, int useNtlm)
        {
            if (stm == null)
            {
                // Every method in this class rejects a null stream the same way.
                throw new ArgumentNullException("stm");
            }

            // Building the payload in memory first means nothing reaches stm if a Write throws,
            // for example on a null string.
            using (var memStream = new MemoryStream())
            using (var writer = new BinaryWriter(memStream))
            {
                // Layout is oemId, type, address, port, login, password, useNtlm; LoadProxyData
                // must read the same sequence.
                writer.Write(oemId);
                writer.Write(type);
                writer.Write(address);
                writer.Write(port);
                writer.Write(login);
                writer.Write(password);
                writer.Write(useNtlm);
                writer.Flush();

                var buffer = memStream.ToArray();
                stm.Write(buffer, 0, buffer.Length);
            }
        }

        public void SaveTaskFlags(Stream stm, int flags)
        {
            if (stm == null)
            {
                throw new ArgumentNullException("stm");
            }

            using (var memStream = new MemoryStream())
            using (var writer = new BinaryWriter(memStream))
            {
                // The payload is exactly four bytes.
                writer.Write(flags);
                writer.Flush();

                var buffer = memStream.ToArray();
                stm.Write(buffer, 0, buffer.Length);
                // Unlike the other Save methods, this one also flushes the target stream.
                stm.Flush();
            }
        }

        public void SaveLicenseFile(Stream stm, string license)
        {
            if (stm == null)
            {
                throw new ArgumentNullException("stm");
            }

            // Encoding.Unicode is UTF-16 little-endian and GetBytes adds no byte order mark, so
            // "AB" becomes four bytes.
            byte[] resultBuffer = Encoding.Unicode.GetBytes(license);
            stm.Write(resultBuffer, 0, resultBuffer.Length);
        }

        public void SaveTaskData(Stream stm, VelrarenProperties properties)
        {
            if (stm == null)
            {
                throw new ArgumentNullException("stm");
            }

            using (var memStream = new MemoryStream())
            using (var writer = new BinaryWriter(memStream))
            {
                // The count goes first as an Int32 so LoadTaskData knows how many key/value pairs
                // follow; a null properties throws NullReferenceException here.
                writer.Write(properties.Strings.Count);

                foreach (var s in properties.Strings)
                {
                    writer.Write(s.Key);
                    writer.Write(s.Value);
                }

                writer.Flush();

                var buffer = memStream.ToArray();
                stm.Write(buffer, 0, buffer.Length);
            }
        }

        public void LoadProxyData(Stream stm, ref string oemId, ref int typeInt, ref string address, ref int port,
                                  ref string login, ref string password, ref int useNtLm)
        {
            if (stm == null)
            {
                throw new ArgumentNullException("stm");
            }

            // The buffer is sized from the stream's total Length and filled from its current
            // position, so stm must support Length and is expected to be at position 0, as a
            // freshly opened FileStream is.
            var buffer = new byte[stm.Length];
            stm.Read(buffer, 0, buffer.Length);

            using (var memStream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(memStream))
            {
                // A file with fewer bytes than this layout needs makes one of these reads throw
                // EndOfStreamException.
                oemId = reader.ReadString();
                typeInt = reader.ReadInt32();
                address = reader.ReadString();
                port = reader.ReadInt32();
                login = reader.ReadString();
                password = reader.ReadString();
                useNtLm = reader.ReadInt32();
            }
        }
        
        public void LoadLicenseFile(Stream stm, ref string licenseFileContent)
        {
            if (stm == null)
            {
                throw new ArgumentNullException("stm");
            }

            var buffer = new byte[stm.Length];
            stm.Read(buffer, 0, buffer.Length);
            // Decodes with the same UTF-16 encoding that SaveLicenseFile used; an empty file gives
            // an empty string.
            licenseFileContent = Encoding.Unicode.GetString(buffer);
        }

        public void LoadTaskFlags(Stream stm, ref int flags)
        {
            if (stm == null)
            {
                throw new ArgumentNullException("stm");
            }

            var buffer = new byte[stm.Length];
            stm.Read(buffer, 0, buffer.Length);

            using (var memStream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(memStream))
            {
                // Only the first four bytes are used.
                flags = reader.ReadInt32();
            }
        }

        public void LoadTaskData(Stream stm, ref VelrarenProperties taskData)
        {
            if (stm == null)
            {
                throw new ArgumentNullException("stm");
            }

            var buffer = new byte[stm.Length];
            stm.Read(buffer, 0, buffer.Length);

            using (var memStream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(memStream))
            {
                var loadedCount = reader.ReadInt32();

                var loadedTaskData = new VelrarenProperties();

                for(int i = 0; i < loadedCount; i++)
                {
                    // Arguments are evaluated left to right, so the first ReadString is the key
                    // and the second the value, matching the write order in SaveTaskData.
                    loadedTaskData.Strings.Add(reader.ReadString(), reader.ReadString());
                }

                // Assigned only after every pair is read, so a read failure leaves the caller's
                // reference unchanged.
                taskData = loadedTaskData;
            }
        }
    }
}
