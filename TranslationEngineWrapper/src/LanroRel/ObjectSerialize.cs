using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;

namespace LanroRel
{
	public static class ObjectSerialize
	{
		/// <summary>
		/// Set object fields as a byte[] that can be serialized over a pipe.
		/// </summary>
		/// <param name="obj">Object to be serialized</param>
		/// <returns>Serialized array in byte[] format</returns>
		public static byte[] Serialize(this object obj)
		{
			// A null object yields null, not a compressed payload.
			if (obj == null)
			{
				return null;
			}

			using (var ms = new MemoryStream())
			{
				var bf = new BinaryFormatter();
				bf.Serialize(ms, obj);

				// The result is the BinaryFormatter stream compressed with gzip, so DeSerialize
				// must decompress it before reading.
				return Compress(ms.ToArray());
			}
		}

		/// <summary>
		/// Set field values from an byte[] array.
		/// </summary>
		/// <param name="arrBytes">Object byte array</param>
		/// <returns></returns>
		public static object DeSerialize(this byte[] arrBytes)
		{
			using (var memStream = new MemoryStream())
			{
				var binForm = new BinaryFormatter();

				// Input must be the gzip output of Serialize; uncompressed formatter bytes do not
				// decompress.
				byte[] decomp = Decompress(arrBytes);
				memStream.Write(decomp, 0, decomp.Length);
				// Rewind so the formatter reads from the start of the data just written.
				memStream.Seek(0, SeekOrigin.Begin);

				return binForm.Deserialize(memStream);
			}
		}

		public static byte[] Compress(byte[] input)
		{
			byte[] retval;
			using (MemoryStream outStream = new MemoryStream())
			{
				using (GZipStream gzip = new GZipStream(outStream, CompressionMode.Compress))
				{
					gzip.Write(input, 0, input.Length);
				}
				// The buffer is read only after the GZipStream is disposed, because disposing
				// flushes the last compressed block and the gzip footer.
				retval = outStream.ToArray();
			}
			return retval;
		}

		public static byte[] Decompress(byte[] input)
		{
			byte[] retval;
			using (MemoryStream outStream = new MemoryStream())
			{
				using (MemoryStream inStream = new MemoryStream(input))
				using (GZipStream gzip = new GZipStream(inStream, CompressionMode.Decompress))
				{
					gzip.CopyTo(outStream);
				}
				retval = outStream.ToArray();
			}
			return retval;
		}
	}
}
