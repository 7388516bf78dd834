/*
 * Turns a stream that starts with a short header into a byte array, optionally DES-decrypting and
 * then Deflate-decompressing what follows. The first header byte is bitwise inverted to give
 * flags: value 2 selects decryption and value 8 selects decompression, and the next two bytes are
 * skipped. Decryption writes into a shared static MemoryStream that decompression then reads from,
 * and decompression writes into a second shared stream. Whichever stage ran last supplies the
 * result, and the raw remainder is returned when neither ran.
 */
namespace A
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Resources;

    internal sealed class ZQ
    {
        /// <summary>
        /// Guards strmEngine and strmString, which every call reuses.
        /// </summary>
        static readonly object synchObject = new object();

        static int initialCapacity = int.MaxValue;
        static int initialStringCapacity = int.MinValue;
        static MemoryStream strmEngine = null;
        static MemoryStream strmString = null;

        static ZQ()
        {
            strmEngine = new MemoryStream(0);
            strmString = new MemoryStream(0);
        }

        /// <summary>
        /// Takes the 16 hex digits after "PublicKeyToken=" in the assembly's full name and returns
        /// them as 8 bytes in written order; on a little-endian machine "0102030405060708" yields
        /// bytes 01 through 08. Returns null for an unsigned assembly or any parse failure.
        /// </summary>
        static byte[] GetCurrentAssemblyPublicKeyToken()
        {
            try
            {
                string name = typeof(ZQ).Assembly.FullName;
                int i = name.IndexOf("PublicKeyToken=");
                if(i < 0)
                    i = name.IndexOf("publickeytoken=");
                if(i < 0)
                    return null;
                // 15 is the length of "PublicKeyToken=", so i now points at the first token
                // character.
                i += 15;
                // An unsigned assembly shows its token as "null".
                if(name[i] == 'n' || name[i] == 'N')
                    return null;
                string pubKeyToken = name.Substring(i, 16);
                long temp = long.Parse(pubKeyToken, NumberStyles.HexNumber);
                byte[] ret = BitConverter.GetBytes(temp);
                Array.Reverse (ret);
                return ret;
            }
            catch(Exception) { }
            return null;
        }

		/// <summary>
		/// The lock serializes use of the shared static buffers.
		/// </summary>
		internal static byte[] ReadAllBytes(Stream input)
		{
			lock (synchObject)
			{
				return ReadAllBytesSimple(97, input);
			}
		}

		internal static byte[] ReadAllBytes(long fileSize, Stream input)
		{
			try
			{
				return ReadAllBytes(input);
			}
			catch (System.Security.HostProtectionException)
			{
				// do unprotected memory processing
				return ReadAllBytesSimple(97, input);
			}
		}

		internal static byte[] ReadAllBytesSimple(long fileSizeHint, Stream input)
		{
            Stream ms = input;
            MemoryStream msTemp = null;

            // The stored byte is the complement of the flags. Example: stored 0xF5 becomes 0xFF0A,
            // which has both the 2 and the 8 bits set.
            ushort flags = (ushort) input.ReadByte();
            flags = (ushort) ~flags;
            
            // Skips the rest of the three-byte header.
            for(int i = 1; i < 3; ++i)
            {
                input.ReadByte();
            }
            if((flags & 2) != 0)
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] IV = new byte[8];
                // The header is followed by an 8-byte IV and then an 8-byte key.
                input.Read(IV, 0, 8);
                des.IV = IV;
                byte[] key = new byte[8];
                input.Read(key, 0, 8);
                bool zeroLength = true;
                foreach(byte check in key)
                {
                    if(check != 0)
                    {
                        zeroLength = false;
                        break;
                    }
                }
                if(zeroLength)
                {
                    // Use version-specific key
                    key = GetCurrentAssemblyPublicKeyToken();
                }
                des.Key = key;
                if(strmEngine == null)
                {
                    if(initialCapacity == int.MaxValue)
                        strmEngine.Capacity = (int) input.Length;
                    else
                        strmEngine.Capacity = initialCapacity;
                }
                // Output overwrites the shared buffer from its start.
                strmEngine.Position = 0L;
                ICryptoTransform transform = des.CreateDecryptor();
                int blockSize = transform.InputBlockSize;
                int blockSizeOut = transform.OutputBlockSize;
                byte[] blockOut = new byte[transform.OutputBlockSize];
                byte[] blockIn = new byte[transform.InputBlockSize];
                // Tracks how far the input has been consumed. The loop decrypts whole blocks while
                // more than one block remains, so the final block, which carries padding, always
                // goes through TransformFinalBlock. Example: with 8-byte blocks, a 43-byte input
                // and 19 bytes consumed, the loop handles bytes 19 to 34 and the final call gets
                // the last 8.
                int bytesUntilLast = (int) input.Position;
                while(bytesUntilLast + blockSize < input.Length)
                {
                    input.Read(blockIn, 0, blockSize);
                    int len = transform.TransformBlock(blockIn, 0, blockSize, blockOut, 0);
                    strmEngine.Write(blockOut, 0, len);
                    bytesUntilLast += blockSize;
                }
                input.Read(blockIn, 0, (int) (input.Length - bytesUntilLast));
                byte[] final = transform.TransformFinalBlock(blockIn, 0, (int) (input.Length - bytesUntilLast));
                strmEngine.Write(final, 0, final.Length);
                // The decrypted bytes become both the decompression source and the fallback
                // result.
                ms = strmEngine;
                ms.Position = 0;
                msTemp = strmEngine;
            }
			if((flags & 8) != 0)
			{
	            try
	            {
	                if(strmString == null)
	                {
	                    if(initialStringCapacity == int.MinValue)
	                        strmString.Capacity = (int) ms.Length * 2;     // initial guess at decompression ratio
	                    else
	                        strmString.Capacity = initialStringCapacity;
	                }
	                strmString.Position = 0;
	                // ms is either the decrypted buffer or the raw input positioned just past the
	                // header.
	                DeflateStream ds = new DeflateStream(ms, CompressionMode.Decompress);
                    const int readSize = 1000;
                    byte[] uncompressedBytes = new byte[readSize];
                    int bytesRead;
                    do
                    {
                        bytesRead = ds.Read(uncompressedBytes, 0, readSize);
                        if(bytesRead > 0)
                            strmString.Write(uncompressedBytes, 0, bytesRead);
                    } while (bytesRead >= readSize);
                    msTemp = strmString;
	            }
	            catch(Exception) { }
	        }
	        if(msTemp != null)
	            return msTemp.ToArray();
	        else
	        {
                // Computing the size from Length and Position requires a seekable input stream.
                byte[] uncompressedBytes = new byte[input.Length - input.Position];
                input.Read(uncompressedBytes, 0, uncompressedBytes.Length);
                return uncompressedBytes;
	        }
		}
    }
}
